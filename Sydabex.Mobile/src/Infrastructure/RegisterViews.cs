/*
 * Registers the AutoMapper maps the mobile app uses between data views, entities, view models,
 * data models and update descriptors. Register receives the profile expression and adds each map
 * to it. It then passes the same expression to ItemMeasurementForm, which adds the maps that turn
 * measurement entities into form views. The maps only record rules; nothing is converted here. Any
 * destination member not named in a map is left to AutoMapper's match by member name.
 */
using AutoMapper;
using Sydabex.Core.Extensions;
using Sydabex.Core.Infrastructure.Mapper;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Sydabex.Data.Views.Agreements;
using Sydabex.Data.Views.Measurements;
using Sydabex.Core.Shared.Models.Measurements;
using Sydabex.Data.Views.Orders;
using Sydabex.Data.Views.Orders.ItemParts;
using Sydabex.Data.Views.QueryViews.Orders;
using Sydabex.Entities.Measurements;
using Sydabex.Entities.Orders;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Mvvm.DataModels;
using Sydabex.Mobile.Mvvm.DataModels.Measurements;
using Sydabex.Mobile.Mvvm.DataModels.OrderItems;
using Sydabex.Mobile.Mvvm.DataModels.OrderParts;
using Sydabex.Mobile.Mvvm.Models.Measurements;
using Sydabex.Mobile.Mvvm.Models.OrderItems;
using Sydabex.Mobile.Mvvm.Models.Orders;
using Sydabex.Mobile.Mvvm.ViewModels.Specifications;
using Sydabex.Services.Descriptors.OrderItemPart;
using System.Linq;
using AssetInfoBlockDataModel = Sydabex.Mobile.Mvvm.DataModels.Measurements.AssetInfoBlockDataModel;
using ClientOrderModel = Sydabex.Mobile.Mvvm.Models.Orders.ClientOrderModel;
using InternalOrderModel = Sydabex.Mobile.Mvvm.Models.Orders.InternalOrderModel;
using MeasurementOverlayDataModel = Sydabex.Mobile.Mvvm.DataModels.Measurements.MeasurementOverlayDataModel;
using OrderBaseModel = Sydabex.Mobile.Mvvm.Models.Orders.OrderBaseModel;
using ServiceOrderItemPartView = Sydabex.Data.Views.Orders.ItemParts.ServiceOrderItemPartView;

namespace Sydabex.Mobile.Infrastructure
{
    public sealed class RegisterViews : ISydabexMapper
    {
        /// <summary>
        /// Adds every map to the given cfg and returns nothing, so building and checking the
        /// finished configuration is left to whoever calls Register.
        /// </summary>
        public void Register(IProfileExpression cfg)
        {
            // Flattens the view model into a measurement point view. The set id comes from the
            // nested MeasurementSet. ParameterName is the name of the first parameter whose
            // UnitOfMeasure equals the point's own: with parameters (V, "Voltage") and (A,
            // "Current") and unit A, the name is "Current", and with no match FirstOrDefault gives
            // null. The five members at the end are taken out of the map through the Ignore and
            // TemporaryIgnored extensions.
            cfg.CreateMap<SpecificationMeasurementPointViewModel, MeasurementPointView>()
                .ForMember(mo => mo.MeasurementSetId, mo => mo.MapFrom(src => src.MeasurementSet.MeasurementSetId))
                .ForMember(mo => mo.ParameterName, mo => mo.MapFrom(src => src.Parameters.Where(item => item.UnitOfMeasure == src.UnitOfMeasure).Select(item => item.ParameterName).FirstOrDefault()))
                .ForMember(mo => mo.MeasurementPointToleranceViews, mo => mo.MapFrom(src => src.MeasurementPointTolerances))                
                .Ignore(item => item.DefinedAsPercentOfRange)
                .TemporaryIgnored(item => item.HasMeasurement)
                .Ignore(item => item.UseExpectedValue)
                .TemporaryIgnored(dest => dest.MeasurementAdditionalToolId)
                .TemporaryIgnored(dest => dest.MeasurementToolId);

            // The data model drops the Tolerance prefix, so each of the four limits, plain and
            // raw, is named here by hand; a match by name alone would not fill them from Maximum,
            // Minimum, MaximumRaw and MinimumRaw.
            cfg.CreateMap<MeasurementPointToleranceDataModel, MeasurementPointToleranceView>()
                .ForMember(dest => dest.ToleranceMaximum, mo => mo.MapFrom(src => src.Maximum))
                .ForMember(dest => dest.ToleranceMinimum, mo => mo.MapFrom(src => src.Minimum))
                .ForMember(dest => dest.ToleranceMaximumRaw, mo => mo.MapFrom(src => src.MaximumRaw))
                .ForMember(dest => dest.ToleranceMinimumRaw, mo => mo.MapFrom(src => src.MinimumRaw))
                .IgnoreAllVirtual();

            // From the entity, Id becomes MeasurementPointToleranceId and the two limits lose
            // their prefix; Precision and ResolutionCount are named explicitly even though their
            // names match on both sides.
            cfg.CreateMap<MeasurementPointTolerance, MeasurementPointToleranceView>()
                .ForMember(dest => dest.MeasurementPointToleranceId, mo => mo.MapFrom(src => src.Id))
                .ForMember(dest => dest.ToleranceMaximum, mo => mo.MapFrom(src => src.Maximum))
                .ForMember(dest => dest.ToleranceMinimum, mo => mo.MapFrom(src => src.Minimum))
                .ForMember(dest => dest.Precision, mo => mo.MapFrom(src => src.Precision))
                .ForMember(dest => dest.ResolutionCount, mo => mo.MapFrom(src => src.ResolutionCount))
                .IgnoreAllVirtual();

            // The five ignored members are not written by this map; without these rules
            // AutoMapper's configuration check would report them as unmapped.
            cfg.CreateMap<ServiceOrderItemFieldView, ServiceOrderItemFieldModel>()
                .ForMember(dest => dest.IsError, mo => mo.Ignore())
                .ForMember(dest => dest.BooleanValue, mo => mo.Ignore())
                .ForMember(dest => dest.DropdownValues, mo => mo.Ignore())
                .ForMember(dest => dest.DateValue, mo => mo.Ignore())
                .ForMember(dest => dest.DateTimeValue, mo => mo.Ignore());

            // The audit members CreatedById, UpdatedBy and UpdatedById are not written when a part
            // data model is turned into a view.
            cfg.CreateMap<ServiceOrderItemPartDataModel, ServiceOrderItemPartView>()
                .ForMember(dest => dest.CreatedById, mo => mo.Ignore())
                .ForMember(dest => dest.UpdatedBy, mo => mo.Ignore())
                .ForMember(dest => dest.UpdatedById, mo => mo.Ignore());

            // Both types share their member names, so the map needs no member rules.
            cfg.CreateMap<ItemNavigationView, OrderItemNavigationDataModel>();

            // The order part's view and update descriptor name its key ServiceOrderItemPartId, the
            // data models Id; by name alone the key would be lost and an edit would add a part.
            cfg.CreateMap<Sydabex.Data.Views.Orders.OrderParts.ServiceOrderPartView, OrderPartDataModel>()
                .ForMember(dest => dest.Id, mo => mo.MapFrom(src => src.ServiceOrderItemPartId));
            cfg.CreateMap<OrderPartEditDataModel, UpdateOrderItemPartDescriptor>()
                .ForMember(dest => dest.ServiceOrderItemPartId, mo => mo.MapFrom(src => src.Id));

            // An item's report view names the report ReportName; its button shows ReportDefinitionName.
            cfg.CreateMap<Sydabex.Data.Views.Reports.ServiceOrderItemReportsView, ReportDefinitionDataModel>()
                .ForMember(dest => dest.ReportDefinitionName, mo => mo.MapFrom(src => src.ReportName));

            // IsSelected is not written by this map.
            cfg.CreateMap<AgreementItemServicePlanView, AgreementItemServicePlanModel>()
                .ForMember(dest => dest.IsSelected, mo => mo.Ignore());

            // The base, client and internal fulfilment views each get their own map to the
            // matching order model, and all three match members by name alone.
            cfg.CreateMap<FulfilmentOrderBaseView, OrderBaseModel>();

            cfg.CreateMap<FulfilmentClientOrderView, ClientOrderModel>();

            cfg.CreateMap<FulfilmentInternalOrderView, InternalOrderModel>();

            // These pairs map by member name only; note that two sources, a batch view and a batch
            // model, both feed MeasurementBatchDataModel.
            cfg.CreateMap<Data.Views.Assets.AssetInfoBlock, AssetInfoBlockDataModel>();

            cfg.CreateMap<Data.Views.Tools.AuxilityToolView, AuxilityToolDataModel>();
            cfg.CreateMap<Data.Views.Measurements.MeasurementBatchView, MeasurementBatchDataModel>();
            cfg.CreateMap<Sydabex.Core.Lib.Models.Measurements.MeasurementBatchModel, MeasurementBatchDataModel>();
            cfg.CreateMap<MeasurementCommon.Storage.Repositories.Measurements.Views.SelectSpecificationView, SelectSpecificationDataModel>();
            // Both condition-factor maps write the inner Value of FactorValue rather than
            // FactorValue itself, once into the service descriptor and once into the
            // last-environment-condition model.
            cfg.CreateMap<ConditionFactorDataModel, MeasurementCommon.Service.Descriptors.ConditionFactorDescriptor>()
                .ForMember(d => d.FactorValue, o => o.MapFrom(s => s.FactorValue.Value));
            cfg.CreateMap<ConditionFactorDataModel, Sydabex.Core.Models.LastEnvironmentConditionModel>()
                .ForMember(d => d.FactorValue, o => o.MapFrom(s => s.FactorValue.Value));

            // Adds the form-view maps to the same cfg as the maps above.
            ItemMeasurementForm(cfg);
        }

        /// <summary>
        /// Maps measurement entities into form views. In the Map extension used here, the first
        /// lambda reads the source entity and the second names the form-view member, which is the
        /// reverse of ForMember's order.
        /// </summary>
        private static void ItemMeasurementForm(IProfileExpression cfg)
        {
            // The item's Id becomes ServiceOrderItemId, and its asset id is read through
            // AssetServiceRecord.
            cfg.CreateMap<ServiceOrderItem, ServiceOrderItemFormView>().Map(s => s.Id, d => d.ServiceOrderItemId)
                .Map(s => s.AssetServiceRecord.AssetId, d => d.AssetId);

            // Batch, set and point each rename Id to their own key name in the form view; the
            // measurement, field, overlay and tolerance maps below rely on names alone.
            cfg.CreateMap<MeasurementBatch, MeasurementBatchFormView>().Map(s => s.Id, d => d.MeasurementBatchId);

            cfg.CreateMap<MeasurementSet, MeasurementSetFormView>().Map(s => s.Id, d => d.MeasurementSetId);

            cfg.CreateMap<MeasurementPoint, MeasurementPointFormView>().Map(s => s.Id, d => d.MeasurementPointId);

            cfg.CreateMap<Entities.Measurements.Measurement, MeasurementFormView>();

            cfg.CreateMap<MeasurementField, MeasurementFieldFormView>();

            cfg.CreateMap<Sydabex.Core.Lib.Models.Measurements.MeasurementOverlayModel, MeasurementOverlayDataModel>();

            cfg.CreateMap<MeasurementPointTolerance, MeasurementPointToleranceFormView>();

            // Each tool field prefers the value on the linked Tool or its Asset, and falls back
            // through ?? to the copy held on the measurement tool record when that value is null.
            // For example, with Tool.Name null and ToolName "Gauge" the form shows "Gauge"; with
            // Tool.Name "Caliper" it shows "Caliper" whatever ToolName holds.
            cfg.CreateMap<MeasurementTool, MeasurementToolFormView>()
                .Map(s => s.Id, d => d.MeasurementToolId)
                .Map(s => (s.Tool.Name ?? s.ToolName), d => d.ToolName)
                .Map(s => (s.Tool.Asset.Site.SiteName?? s.ToolSite), d => d.ToolSite)
                .Map(s => (s.Tool.Asset.Environment.RoomNumber ?? s.ToolRoom), d => d.ToolRoom)
                .Map(s => (s.Tool.Asset.Station.StationName ?? s.ToolStation), d => d.ToolStation)
                .Map(s => (s.Tool.Asset.Location ?? s.ToolLocation), d => d.ToolLocation)
                .Map(s => (s.Tool.ToolType.ToolTypeName ?? s.ToolTypeName), d => d.ToolTypeName)
                .Map(s => (s.Tool.Description ?? s.ToolDescription), d => d.ToolDescription)
                .Map(s => (s.Tool.Asset.Product.Manufacturer.Name ?? s.Manufacturer), d => d.Manufacturer)
                .Map(s => (s.Tool.Asset.Product.ManufacturerPartNumber ?? s.ManufacturerPartNumber), d => d.ManufacturerPartNumber)
                .Map(s => (s.Tool.Asset.SerialNumber ?? s.SerialNumber), d => d.SerialNumber)
                .Map(s => (s.Tool.Asset.AssetTag ?? s.AssetTag), d => d.AssetTag)
                .Map(s => (s.Tool.Asset.EquipmentId ?? s.EquipmentId), d => d.EquipmentId)
                .Map(s => (s.Tool.Asset.AssetUser ?? s.AssetUser), d => d.AssetUser)
                .Map(s => (s.Tool.LastServiceDate ?? s.LastServiceDate), d => d.LastServiceDate)
                .Map(s => (s.Tool.NextServiceDate ?? s.NextServiceDate), d => d.NextServiceDate)
                .Map(s => (s.Tool.CalibratedBy ?? s.CalibratedBy), d => d.CalibratedBy)
                .Map(s => (s.Tool.CertificateNumber ?? s.CertificateNumber), d => d.CertificateNumber);
        }
    }
}
