namespace Sydabex.Core.Lib.Models.Measurements
{
    /// <summary>
    /// Outcome of applying a specification; Error is null when it was applied.
    /// </summary>
    public class SelectSpecificationResult
    {
        public string Error { get; private set; }

        public bool IsValid => Error == null;

        public static SelectSpecificationResult CreateValid()
        {
            return new SelectSpecificationResult();
        }

        public static SelectSpecificationResult CreateInvalid(string error)
        {
            return new SelectSpecificationResult { Error = error };
        }
    }
}
