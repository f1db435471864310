/*
 * Registers the AutoMapper maps that turn the mobile storage view types into report dataset types,
 * through the ISydabexMapper Register method, which receives a profile expression. Most pairs rely
 * on members that share a name on both sides. A few pairs link renamed or computed members
 * explicitly with the Map and ForMember calls. Two further pairs pass a destination member to the
 * Obsolete and Ignore extensions.
 */
using System;
using AutoMapper;
using Sydabex.Core.Extensions;
using Sydabex.Core.Infrastructure.Mapper;
using Sydabex.Core.Lib.Models.Attributes.AssetAttributes;
using Sydabex.Core.Lib.Models.Attributes.ToolAttributes;
using Sydabex.Core.Lib.Utils;
using Sydabex.Mobile.Reporting.Storage.Views;
using Sydabex.Report.Datasets;
using Sydabex.Report.Views;

// ReSharper disable once InconsistentNaming
namespace Sydabex.Mobile.Infrastructure
{
    public sealed class RegisterReports : ISydabexMapper
    {
        public void Register(IProfileExpression cfg)
        {
            // The document's UpdatedOn fills RevisionDateTime, and the full name returned by
            // GetFullName on the view fills RevisionOriginator.
            cfg.CreateMap<DocumentView, DocumentReport>()
                .Map(item => item.UpdatedOn, item => item.RevisionDateTime)
                .Map(src => src.GetFullName(), dest => dest.RevisionOriginator);

            // No single source member holds CommencedBy, so it is composed from the separate first
            // and last name columns.
            cfg.CreateMap<MeasurementView, MeasurementReport>()
                .ForMember(d => d.CommencedBy,
                    mo => mo.MapFrom(item => StringUtils.ComposeFullName(item.CommencedFirstName, item.CommencedLastName)));

            cfg.CreateMap<MeasurementConditionFactorView, MeasurementConditionFactorReport>();
            cfg.CreateMap<OrderSummaryView, ServiceOrderItemReport>();
            cfg.CreateMap<CompanyCertificationReportView, CompanyCertificationReport>();
            cfg.CreateMap<ServiceOrderItemFieldView, ServiceOrderItemFieldReport>();

            cfg.CreateMap<AssetAttributeReportView, AssetAttributeReport>();
            cfg.CreateMap<ServiceOrderAssigneeView, ServiceOrderAssigneeReport>();
            // AssetAttributeReport has two source types: the report view, whose names match, and
            // this view, whose Name and Value feed AttributeName and AttributeValue.
            cfg.CreateMap<AssetAttributeView, AssetAttributeReport>()
                .Map(item => item.Name, item => item.AttributeName)
                .Map(item => item.Value, item => item.AttributeValue);

            cfg.CreateMap<ToolAttributeView, ToolAttributeReport>()
                .Map(item => item.Name, item => item.AttributeName)
                .Map(item => item.Value, item => item.AttributeValue)
                .Obsolete(item => item.ServiceOrderItemId);

            cfg.CreateMap<ServiceOrderItemTaskReportView, ServiceOrderItemTaskReport>()
                .Ignore(item => item.Override);

            cfg.CreateMap<ServiceOrderItemStatusHistoryView, ServiceOrderItemStatusHistoryReport>();

        }
    }
}
