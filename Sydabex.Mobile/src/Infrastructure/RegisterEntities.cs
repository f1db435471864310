/*
 * Configures AutoMapper type maps for measurement data in the mobile app. Register adds two groups
 * of maps to the profile it is given. The first maps measurement entities to their models, plus
 * site environment factors to condition factors. The second maps form view types onto the
 * measurement entities. Each map renames members whose names differ between the two types and
 * marks others as ignored, so the mapper leaves them at their defaults for other code to fill. The
 * class holds no state of its own.
 */
using AutoMapper;
using Sydabex.Core.Extensions;
using Sydabex.Core.Infrastructure.Mapper;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Data.Views.Measurements;
using Sydabex.Core.Shared.Models.Measurements;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Measurements;

namespace Sydabex.Mobile.Infrastructure
{
    using Measurement = Sydabex.Entities.Measurements.Measurement;

    /// <summary>
    /// Implements ISydabexMapper so that its Register method can add these maps to an AutoMapper
    /// profile expression; the class only issues CreateMap calls and keeps no fields.
    /// </summary>
    internal sealed class RegisterEntities : ISydabexMapper
    {
        #region Public Methods

        /// <summary>
        /// Adds both groups of maps to cfg: the entity-to-model maps first, then the
        /// form-view-to-entity maps.
        /// </summary>
        public void Register(IProfileExpression cfg)
        {
            Measurements(cfg);
            FulfilmentViews(cfg);
        }

        #endregion
        
        #region Private Methods
        
        private static void Measurements(IProfileExpression cfg)
        {
            // MeasurementPoints and MeasurementFields are ignored, so child collections are not
            // filled through this map and must be mapped separately. ReceivedOn, ClientLocalTime
            // and the other ignored members keep whatever value a new model starts with.
            cfg.CreateMap<MeasurementSet, MeasurementSetModel>()
                .ForMember(dest => dest.MeasurementPoints,
                    mo => { mo.Ignore(); })
                .ForMember(dest => dest.MeasurementFields,
                    mo => { mo.Ignore(); })
                .ForMember(dest => dest.ExcelFormName,
                    mo => { mo.Ignore(); })
                .ForMember(dest => dest.IsAmbiguousPassFailEnabled,
                    mo => { mo.Ignore(); })
                .ForMember(dest => dest.ReceivedOn,
                    mo => { mo.Ignore(); })
                .ForMember(dest => dest.ClientLocalTime,
                    mo => { mo.Ignore(); })
                .ForMember(dest => dest.MeanConversionLogic,
                    mo => { mo.Ignore(); });
                
            // The destination is fully qualified so that the mobile MVVM model is used rather than
            // any same-named type from the imported namespaces. Source Id becomes
            // MeasurementFieldId, and the typed value members, IsValueChanged and IsError are
            // ignored, so they start at their defaults after mapping.
            cfg.CreateMap<MeasurementField, Sydabex.Mobile.Mvvm.Models.Measurements.MeasurementFieldModel>()
                .ForMember(dest => dest.MeasurementFieldId, mo => mo.MapFrom(source => source.Id))
                .ForMember(dest => dest.BooleanValue,
                    mo => { mo.Ignore(); })
                .ForMember(dest => dest.DropdownValues,
                    mo => { mo.Ignore(); })
                .ForMember(dest => dest.DoubleValue,
                    mo => { mo.Ignore(); })
                .ForMember(dest => dest.DateValue,
                    mo => { mo.Ignore(); })
                .ForMember(dest => dest.TextAreaValue,
                    mo => { mo.Ignore(); })
                .ForMember(dest => dest.IsValueChanged,
                    mo => { mo.Ignore(); })
                .ForMember(dest => dest.IsError,
                    mo => { mo.Ignore(); });
            
            // NotTakenResult and NotTakenReason are read from the source's
            // MeasurementNotTakenResult and MeasurementNotTakenReason. The nested measurements,
            // condition, tools and error lists are ignored and are left for other code to
            // populate.
            cfg.CreateMap<MeasurementPoint, MeasurementPointModel>()
                .ForMember(dest => dest.Measurements,
                    mo => { mo.Ignore(); })
                .ForMember(dest => dest.MeasurementCondition,
                    mo => { mo.Ignore(); })
                .ForMember(dest => dest.MeasurementTools,
                    mo => { mo.Ignore(); })
                .ForMember(dest => dest.NotTakenResult,
                    mo => { mo.MapFrom(source => source.MeasurementNotTakenResult); })
                .ForMember(dest => dest.NotTakenReason,
                    mo => { mo.MapFrom(source => source.MeasurementNotTakenReason); })
                .ForMember(dest => dest.MeasurementAdditionalTools,
                    mo => { mo.Ignore(); })
                .ForMember(dest => dest.NominalErrors,
                    mo => { mo.Ignore(); })
                .ForMember(dest => dest.ToleranceErrors,
                    mo => { mo.Ignore(); });

            // Measurement is the entity type through the alias at the top of the namespace. The
            // decimal-place, error and calculated expected value members are marked ignored, so a
            // mapped model carries only the members the two types share by name.
            cfg.CreateMap<Measurement, MeasurementModel>()
               .Ignore(item => item.ValuesDecimalPlaces)
               .Ignore(item => item.ValuesErrors)
               .Ignore(item => item.MeanDecimalPlaces)
               .Ignore(item => item.MeanErrors)
               .Ignore(item => item.TURErrors)
               .Ignore(item => item.TURDecimalPlaces)
               .Ignore(item => item.TARErrors)
               .Ignore(item => item.TARDecimalPlaces)
               .Ignore(item => item.SDErrors)
               .Ignore(item => item.SDDecimalPlaces)
               .Ignore(item => item.CVErrors)
               .Ignore(item => item.CVDecimalPlaces)
               .Ignore(item => item.TOLErrors)
               .Ignore(item => item.TOLDecimalPlaces)
               .Ignore(item => item.CalculatedExpectedValue)
               .Ignore(item => item.CalculatedExpectedValueRaw);

            // Model members carry a Tolerance prefix, so Id and each bound are mapped explicitly.
            // For example, a source Maximum of 10.5 lands in ToleranceMaximum, and MaximumRaw
            // lands in ToleranceMaximumRaw.
            cfg.CreateMap<MeasurementPointTolerance, MeasurementPointToleranceModel>()
                .ForMember(d => d.MeasurementPointToleranceId, s => s.MapFrom(a => a.Id))
                .ForMember(d => d.ToleranceMaximum, s => s.MapFrom(a => a.Maximum))
                .ForMember(d => d.ToleranceMinimum, s => s.MapFrom(a => a.Minimum))
                .ForMember(d => d.ToleranceMaximumRaw, s => s.MapFrom(a => a.MaximumRaw))
                .ForMember(d => d.ToleranceMinimumRaw, s => s.MapFrom(a => a.MinimumRaw));

            // RequiredSecurityVerification and ItemCompletionDate are not on the mapping path and
            // keep their defaults.
            cfg.CreateMap<MeasurementTool, MeasurementToolModel>()
                .ForMember(dest => dest.RequiredSecurityVerification, mo => { mo.Ignore(); })
                .ForMember(dest => dest.ItemCompletionDate, mo => { mo.Ignore(); });

            // IsSandbox feeds Sandbox. MeasurementConditionFactors is ignored, so the factors have
            // to be mapped one by one with the factor map below.
            cfg.CreateMap<MeasurementCondition, MeasurementConditionModel>()
                .ForMember(dest => dest.MeasurementConditionFactors, mo => { mo.Ignore(); })
                .ForMember(dest => dest.Sandbox, mo => { mo.MapFrom(source => source.IsSandbox); });

            // FactorValue becomes Value and FactorUom becomes UnitOfMeasurement; all other members
            // match by name.
            cfg.CreateMap<MeasurementConditionFactor, MeasurementConditionFactorModel>()
                .ForMember(dest => dest.Value, mo => { mo.MapFrom(source => source.FactorValue); })
                .ForMember(dest => dest.UnitOfMeasurement, mo => { mo.MapFrom(source => source.FactorUom); });

            // Copies a site environment factor into a new measurement condition factor. Keys, the
            // parent link, tracking flags and DataVersion are ignored, so the caller must assign
            // them. In the LastModifiedOnUtc rule the lambda parameter named d is the source
            // factor, so LastModifiedOnUtc takes the source's UpdatedOnUtc, while the
            // destination's own UpdatedOnUtc is ignored.
            cfg.CreateMap<Sydabex.Entities.Sites.EnvironmentFactor, MeasurementConditionFactor>()
                .ForMember(d => d.MeasurementCondition, mo => { mo.Ignore(); })
                .ForMember(d => d.Id, mo => { mo.Ignore(); })
                .ForMember(d => d.IsDirty, mo => { mo.Ignore(); })
                .ForMember(d => d.UniqueId, mo => { mo.Ignore(); })
                .ForMember(d => d.IsLocallyAdded, mo => { mo.Ignore(); })
                .ForMember(d => d.MeasurementConditionId, mo => { mo.Ignore(); })
                .ForMember(d => d.DataVersion, mo => { mo.Ignore(); })
                .ForMember(d => d.LastModifiedOnUtc, mo => { mo.MapFrom(d => d.UpdatedOnUtc); })
                .ForMember(d => d.UpdatedOnUtc, mo => { mo.Ignore(); });
        }

        /// <summary>
        /// Every map here ignores Id, DataVersion, CreatedOnUtc, UpdatedOnUtc and the parent
        /// foreign key and navigation property. Only the matching descriptive members of a view are
        /// copied, so identity, versioning and parent links must be set by the caller.
        /// </summary>
        private void FulfilmentViews(IProfileExpression cfg)
        {
            // Besides the common members, the batch result, child collections, commencement
            // details and first and last entry times are ignored, so a batch built from a form
            // starts with these at their defaults.
            cfg.CreateMap<MeasurementBatchFormView, Sydabex.Entities.Measurements.MeasurementBatch>()
                .Ignore(d => d.Id)
                .Ignore(d => d.BatchResult)
                .Ignore(d => d.ServiceOrderItem)
                .Ignore(d => d.ServiceOrderItemId)
                .Ignore(d => d.Measurements)
                .Ignore(d => d.MeasurementSets)
                .Ignore(d => d.CommencedBy)
                .Ignore(d => d.CommencedById)
                .Ignore(d => d.CommencedOn)
                .Ignore(d => d.FirstEntryOn)
                .Ignore(d => d.LastEntryOn)
                .Ignore(d => d.DataVersion)
                .Ignore(d => d.CreatedOnUtc)
                .Ignore(d => d.UpdatedOnUtc);

            // Child collections, the custom field result, default parameter, tool type, technique,
            // file container and SetExpectedValueFromTool are also left unset by this map.
            cfg.CreateMap<MeasurementSetFormView, Sydabex.Entities.Measurements.MeasurementSet>()
                .Ignore(d => d.Id)
                .Ignore(d => d.DataVersion)
                .Ignore(d => d.CreatedOnUtc)
                .Ignore(d => d.UpdatedOnUtc)
                .Ignore(d => d.MeasurementBatchId)
                .Ignore(d => d.MeasurementBatch)
                .Ignore(d => d.MeasurementFields)
                .Ignore(d => d.CustomFieldResult)
                .Ignore(d => d.DefaultParameter)
                .Ignore(d => d.MeasurementPoints)
                .Ignore(d => d.ToolType)
                .Ignore(d => d.Technique)
                .Ignore(d => d.FileContainerId)
                .Ignore(d => d.SetExpectedValueFromTool);

            // ExpectedValueRaw, NominalString, RangeMinString, RangeMaxString and DecimalPlaces
            // are ignored along with the point type, parameter, tool range and child collections,
            // so none of them are taken from the view.
            cfg.CreateMap<MeasurementPointFormView, Sydabex.Entities.Measurements.MeasurementPoint>()
                .Ignore(d => d.Id)
                .Ignore(d => d.DataVersion)
                .Ignore(d => d.CreatedOnUtc)
                .Ignore(d => d.UpdatedOnUtc)
                .Ignore(d => d.MeasurementPointType)
                .Ignore(d => d.MeasurementSetId)
                .Ignore(d => d.Parameter)
                .Ignore(d => d.ExpectedValueRaw)
                .Ignore(d => d.MeasurementSet)
                .Ignore(d => d.ToolRange)
                .Ignore(d => d.Measurements)
                .Ignore(d => d.MeasurementPointTolerances)
                .Ignore(d => d.NominalString)
                .Ignore(d => d.RangeMinString)
                .Ignore(d => d.RangeMaxString)
                .Ignore(d => d.DecimalPlaces);

            // Value and OriginalValue are ignored, so a field created from a form view carries no
            // entered value.
            cfg.CreateMap<MeasurementFieldFormView, Sydabex.Entities.Measurements.MeasurementField>()
                .Ignore(d => d.Id)
                .Ignore(d => d.DataVersion)
                .Ignore(d => d.CreatedOnUtc)
                .Ignore(d => d.UpdatedOnUtc)
                .Ignore(d => d.MeasurementSetId)
                .Ignore(d => d.MeasurementSet)
                .Ignore(d => d.Value)
                .Ignore(d => d.OriginalValue);

            // Only the members shared by name with the view are copied; MeasurementPointId and
            // MeasurementPoint must be linked by the caller.
            cfg.CreateMap<MeasurementPointToleranceFormView, Sydabex.Entities.Measurements.MeasurementPointTolerance>()
                .Ignore(d => d.Id)
                .Ignore(d => d.DataVersion)
                .Ignore(d => d.CreatedOnUtc)
                .Ignore(d => d.UpdatedOnUtc)
                .Ignore(d => d.MeasurementPointId)
                .Ignore(d => d.MeasurementPoint);
            
            // The service order item link, the Tool navigation and the Measurements collection are
            // ignored and must be set separately.
            cfg.CreateMap<MeasurementToolFormView, Sydabex.Entities.Measurements.MeasurementTool>()
                .Ignore(d => d.Id)
                .Ignore(d => d.DataVersion)
                .Ignore(d => d.CreatedOnUtc)
                .Ignore(d => d.UpdatedOnUtc)
                .Ignore(d => d.ServiceOrderItemId)
                .Ignore(d => d.ServiceOrderItem)
                .Ignore(d => d.Tool)
                .Ignore(d => d.Measurements);
        }
        
        #endregion
    }
}
