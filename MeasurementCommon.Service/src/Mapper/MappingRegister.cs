/*
 * Registers the AutoMapper conversions the measurement service uses between request descriptors,
 * views, search models, filters and domain entities. Every rule is set up in the constructor of
 * this Profile subclass, and AutoMapper applies the rules once the profile is added to a mapper
 * configuration. Members whose names match are copied by convention. ForMember and the Map and
 * Ignore helpers from the Mapper.Extensions namespace handle renamed, computed or excluded
 * members. The using aliases fix which of several same-named types each map refers to, such as the
 * domain MeasurementPoint rather than a library one.
 */
using AutoMapper;
using MeasurementCommon.Service.Descriptors;
using MeasurementCommon.Service.Descriptors.Base;
using MeasurementCommon.Service.Descriptors.MeasurementForm;
using MeasurementCommon.Service.Mapper.Extensions;
using MeasurementCommon.Storage.Repositories.Measurements.Filters;
using Sydabex.Core.Lib.Authorize.Models;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Measurements.Conditions.Models;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Shared.Models.Measurements;
using Sydabex.Core.Shared.Views;
using EnvironmentFactor = MeasurementCommon.Domain.Models.EnvironmentFactor;
using MeasurementConditionFactor = MeasurementCommon.Domain.Models.Measurements.MeasurementConditionFactor;
using MeasurementPoint = MeasurementCommon.Domain.Models.Measurements.MeasurementPoint;
using MeasurementPointToolRange = MeasurementCommon.Domain.Models.Measurements.MeasurementPointToolRange;
using MeasurementTool = MeasurementCommon.Domain.Models.Measurements.MeasurementTool;
using ToleranceType = Sydabex.Core.Lib.Enums.ToleranceType;
using UpdateMeasurementPointDescriptor = MeasurementCommon.Service.Descriptors.MeasurementForm.UpdateMeasurementPointDescriptor;
using Tolerance = Sydabex.Core.Lib.ValueObjects.Tolerance;
using Tool = MeasurementCommon.Domain.Models.Tools.Tool;
using ServiceOrderItem = MeasurementCommon.Domain.Models.Orders.ServiceOrderItem;
using ChangeToolDescriptor = MeasurementCommon.Service.Descriptors.ChangeToolDescriptor;
using ToolSelectionScope = Sydabex.Core.Lib.Enums.ToolSelectionScope;

namespace MeasurementCommon.Service.Mapper
{
    /// <summary>
    /// Extensión de perfil para la clase <see cref="AutoMapper"/>
    /// <remarks>Esta clase permite configurar las reglas mapeo de objetos (ViewModel-Entidad)</remarks>
    /// </summary>
    public class MappingRegister : Profile
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public MappingRegister()
        {
            // Lists the four shared members explicitly. The four members marked with Ignore get
            // nothing from UpsertToolSelectionDescriptor, so after mapping they hold whatever the
            // destination type gives them by default.
            CreateMap<UpsertToolSelectionDescriptor, UpsertEmployeeToolSelectionDescriptor>()
                .Map(item => item.ToolType, item => item.ToolType)
                .Map(item => item.RuleSelectionScope, item => item.RuleSelectionScope)
                .Map(item => item.NewToolId, item => item.NewToolId)
                .Map(item => item.SessionToken, item => item.SessionToken)
                .Ignore(item => item.AdditionalToolIds)
                .Ignore(item => item.ServiceOrderItemId)
                .Ignore(item => item.ParameterId)
                .Ignore(item => item.AdditionalTool);

            // These two maps have no member rules, so they depend entirely on matching member
            // names; renaming a member on either side silently drops that value.
            CreateMap<AddAuxiliaryToolsDescriptor, UpsertAuxiliaryToolSelectionsDescriptor>();
            CreateMap<ConditionFactorDescriptor, ConditionFactorToOverrideView>();

            // This map and the next give the view the same three excluded members, so these
            // descriptors carry no tool id, tool type or site.
            CreateMap<UpsertAuxiliaryMeasurementToolsDescriptor, MeasurementToolView>()
                .Ignore(d => d.MeasurementToolId)
                .Ignore(d => d.MeasurementToolType)
                .Ignore(d => d.ToolSite);

            CreateMap<ReferenceStandardDescriptorBase, MeasurementToolView>()
                .Ignore(d => d.MeasurementToolId)
                .Ignore(d => d.MeasurementToolType)
                .Ignore(d => d.ToolSite);

            // ErrorMessage has no counterpart in the view and is excluded.
            CreateMap<MeasurementToolView, MeasurementToolSearchModel>()
                .Ignore(d => d.ErrorMessage);

            // The authorization model is filled purely by name from the order status view.
            CreateMap<OrderStatusView, ServiceOrderAuthorizeModel>();

            // Renames ToolId to NewToolId; every other member that is not copied by name is
            // excluded, including the selection scopes and session token.
            CreateMap<MeasurementToolView, ChangeToolDescriptor>()
                .ForMember(d => d.MeasurementPointId, mo => { mo.Ignore(); }) // the id is not known here
                .ForMember(d => d.NewToolId, mo => { mo.MapFrom(vm => vm.ToolId); })
                .Ignore(d => d.MeasurementToolType)
                .Ignore(d => d.AdditionalTool)
                .Ignore(d => d.AdditionalToolIds)
                .Ignore(d => d.ToolTypeId)
                .Ignore(d => d.IsPrimaryTool)
                .Ignore(d => d.SessionToken)
                .Ignore(d => d.RuleSelectionScope)
                .Ignore(d => d.ToolSelectionScope);

            // Excludes identity, audit, navigation and tracking members. When this map is applied
            // onto an existing entity through AutoMapper's source-and-destination Map overload,
            // those excluded members keep their current values and only the editable fields
            // change.
            CreateMap<MeasurementToolUpdateDescriptor, MeasurementTool>()
                .Ignore(d => d.CreatedOnUtc)
                .Ignore(d => d.DataVersion)
                .Ignore(d => d.UpdatedOnUtc)
                .Ignore(d => d.ServiceOrderItemId)
                .Ignore(d => d.ServiceOrderItem)
                .Ignore(d => d.Tool)
                .Ignore(d => d.ToolStation)
                .Ignore(d => d.ToolLocation)
                .Ignore(d => d.ToolRoom)
                .Ignore(d => d.ToolSite)
                .Ignore(d => d.Id)
                .Ignore(d => d.IsAuxiliary)
                .Ignore(d => d.Measurements)
                .Ignore(d => d.UniqueId)
                .Ignore(d => d.IsDirty)
                .Ignore(d => d.IsLocallyAdded)
                .Ignore(d => d.MainMeasurementToolId)
                .Ignore(d => d.MainMeasurementTool);

            // Pairs UpdatedOnUtc with LastModifiedOnUtc, since the two sides name that timestamp
            // differently. The factor's own Id, its limits and its audit fields are excluded, so
            // they remain at the destination's values.
            CreateMap<EnvironmentFactor, MeasurementConditionFactor>()
                .Map(s => s.UpdatedOnUtc, d => d.LastModifiedOnUtc)
                .Ignore(d => d.Id)
                .Ignore(d => d.MeasurementCondition)
                .Ignore(d => d.MeasurementConditionId)
                .Ignore(d => d.Min)
                .Ignore(d => d.Max)
                .Ignore(d => d.Fluctuation)
                .Ignore(d => d.DataVersion)
                .Ignore(d => d.UpdatedOnUtc)
                .Ignore(d => d.CreatedOnUtc)
                .Ignore(d => d.IsLocallyAdded);
                
            // Converts the point edit form into the domain MeasurementPoint. Besides name
            // matching, it fills three string members from numeric inputs, routes Nominal,
            // ExpectedValue and the tolerance bounds into their raw and original members, and
            // builds the Tolerance value object. Tool range data, formulas, navigation links and
            // tracking flags are all excluded, so those stay as the destination already holds
            // them.
            CreateMap<UpdateMeasurementPointDescriptor, MeasurementPoint>()
                .ForMember(d => d.Id, s => s.Ignore())
                .Ignore(d => d.IsForeign)
                .Ignore(d => d.MeasurementSetId)
                .Ignore(d => d.MeasurementSet)
                .Ignore(d => d.UncertaintyBudgetId)
                .Ignore(d => d.MuParameters)
                .Ignore(d => d.ParameterId)
                .Ignore(d => d.Parameter)
                .ForMember(d => d.RangeMinString, mo =>
                {
                    // The text form comes from RangeMin's own ToString; if RangeMin is a numeric
                    // type, ToString without a format provider uses the current culture, so the
                    // decimal separator depends on the running thread.
                    mo.MapFrom(item => item.RangeMin.ToString());
                })
                .ForMember(d => d.RangeMaxString, mo =>
                {
                    // Formatted the same way as RangeMinString above, so both range strings follow
                    // one convention.
                    mo.MapFrom(item => item.RangeMax.ToString());
                })
                .Ignore(d => d.Readings)
                .Ignore(d => d.ChannelsType)
                .Ignore(d => d.ChannelCount)
                .Ignore(d => d.ParameterName)
                .Ignore(d => d.DisplayFormat)
                .Map(s => s.ExpectedValue, d => d.OriginalExpectedValue)
                .Ignore(d => d.ExpectedValueDecimalPlaces)
                .Map(s => s.Nominal, d => d.NominalRaw)
                .Ignore(d => d.NominalErrors)
                .ForMember(d => d.NominalString, mo =>
                {
                    // NominalString is built from the same Nominal value that is also copied into
                    // NominalRaw, so the two stay consistent after mapping.
                    mo.MapFrom(item => item.Nominal.ToString());
                })
                .Ignore(d => d.DecimalPlaces)
                .Ignore(d => d.ToolRangeSelected)
                .Ignore(d => d.ToolSecondaryRangeSelected)
                .Ignore(d => d.IsToolRangesAvailable)
                .Ignore(d => d.IsSecondaryToolRangesAvailable)
                .Ignore(d => d.ToolTolerance)
                .Ignore(d => d.ToolRangeId)
                .Ignore(d => d.ToolRange)
                .Ignore(d => d.ToolResolution)
                .Ignore(d => d.ToolRangeMin)
                .Ignore(d => d.ToolRangeMax)
                .Ignore(d => d.ToolUncertainty)
                .Ignore(d => d.ToolToleranceType)
                .Ignore(d => d.ToolToleranceMode)
                .Ignore(d => d.ToolToleranceUnit)
                .Ignore(d => d.UseErrorCorrection)
                .Ignore(d => d.TransformationType)
                .Ignore(d => d.ToolPrecisionFormula)
                .Ignore(d => d.IsMultiTolerance)
                .Ignore(d => d.DisplayOrder)
                .Ignore(d => d.ConversionMultiplier)
                .Ignore(d => d.CreatedOnUtc)
                .Ignore(d => d.UpdatedOnUtc)
                .Ignore(d => d.DataVersion)
                .Map(s => s.ToleranceMinimum, d => d.ToleranceMinimumRaw)
                .Map(s => s.ToleranceMaximum, d => d.ToleranceMaximumRaw)
                .Ignore(d => d.ToleranceErrors)
                .Ignore(d => d.ToleranceDecimalPlaces)
                .ForMember(d => d.Tolerance, s =>
                {
                    // The Tolerance value object is built from four source members in one call
                    // instead of being copied member by member. Changing the argument order would
                    // change what Tolerance.Create receives.
                    s.MapFrom(item => Tolerance.Create(item.ToleranceMinimum, item.ToleranceMaximum, item.Precision, item.ResolutionCount));
                })
                .Ignore(d => d.MeasurementPointType)
                .Ignore(d => d.MeasurementPointTolerances)
                .Ignore(d => d.UniqueId)
                .Ignore(d => d.IsDirty)
                .Ignore(d => d.IsLocallyAdded)
                .Ignore(d => d.Measurements)
                .Ignore(d => d.AssetRangeId)
                .Ignore(d => d.RangeMinFormula)
                .Ignore(d => d.RangeMaxFormula)
                .Ignore(d => d.ToleranceRangeMinimum)
                .Ignore(d => d.ToleranceRangeMaximum)
                .Ignore(d => d.PrecisionFormula)
                .Ignore(d => d.ToleranceMaximumFormula)
                .Ignore(d => d.ToleranceMinimumFormula)
                .Ignore(d => d.ToleranceFormulaError)
                .Ignore(d => d.LinkedMeasurementPoint)
                .Ignore(d => d.ToolApplicationMode)
                .Ignore(d => d.MeasurementTool)
                .Ignore(d => d.MeasurementAdditionalTool)
                .Ignore(d => d.IsSecondaryToolRangesAvailable)
                .Ignore(d => d.MeasurementPointToolRanges);

            // The storage filter takes its criteria from the record descriptor purely by matching
            // names.
            CreateMap<MeasurementRecordDescriptor, MeasurementRecordFilter>();
        }
    }
}
