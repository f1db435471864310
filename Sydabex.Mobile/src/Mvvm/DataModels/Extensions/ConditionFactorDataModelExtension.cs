/*
 * Extension helpers over sequences of ConditionFactorDataModel. Two of them return the first entry
 * carrying a given EnvironmentFactors id, or null when no entry has it, so on duplicate ids the
 * earliest one wins. The third converts each entry into the core library's ConditionFactorModel.
 */
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Mobile.Mvvm.DataModels.Measurements;

namespace Sydabex.Mobile.Mvvm.DataModels.Extensions
{
    public static class ConditionFactorDataModelExtension
    {
        public static ConditionFactorDataModel GetAirBuoyancyFactor(this IEnumerable<ConditionFactorDataModel> models)
        {
            return models.FirstOrDefault(item => item.FactorId == Sydabex.Core.Lib.Enums.EnvironmentFactors.AirBuoyancy);
        }
        
        public static ConditionFactorDataModel GetZFactorFactor(this IEnumerable<ConditionFactorDataModel> models)
        {
            return models.FirstOrDefault(item => item.FactorId == Sydabex.Core.Lib.Enums.EnvironmentFactors.ZFactor);
        }

        public static List<Sydabex.Core.Lib.Measurements.Conditions.Models.ConditionFactorModel> ToConditionFactorModels(this IEnumerable<ConditionFactorDataModel> models)
        {
            // FactorValue is unwrapped through its Value member, and ToList builds the list at
            // once, so later changes to the source sequence do not reach the returned list.
            return models.Select(item => new Sydabex.Core.Lib.Measurements.Conditions.Models.ConditionFactorModel(){FactorId = item.FactorId, FactorUom  = item.FactorUom, FactorValue = item.FactorValue.Value}).ToList();
        }
    }
}
