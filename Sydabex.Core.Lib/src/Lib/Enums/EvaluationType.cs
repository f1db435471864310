namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// How an uncertainty component is evaluated.
    /// </summary>
    public enum EvaluationType
    {
        TypeB = 1,
        DirectNumericEntry = TypeB
    }
}
