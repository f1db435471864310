using System.Collections.Generic;

namespace Sydabex.Core.Lib.Models.Measurements
{
    /// <summary>
    /// Errors collected while work on a batch is commenced; the steps after a failed one still run.
    /// </summary>
    public class CommenceWorkResult
    {
        public List<string> Errors { get; } = new List<string>();

        public void AddError(SelectSpecificationResult result)
        {
            if (result != null && !result.IsValid)
            {
                Errors.Add(result.Error);
            }
        }
    }
}
