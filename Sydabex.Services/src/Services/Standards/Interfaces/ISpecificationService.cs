/*
 * Declares one awaitable call that returns the MeasurementStandardView for a given standard id.
 */
using System.Threading.Tasks;
using Sydabex.Core.Lib.Models.Measurements.Init;

namespace Sydabex.Services.Services.Standards.Interfaces
{
	public interface ISpecificationService
    {
		Task<MeasurementStandardView> GetMeasurementStandardViewAsync(int standardId);
	}
}
