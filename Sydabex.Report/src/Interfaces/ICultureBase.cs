/*
 * Declares an internal contract exposing a readable and writable culture name.
 */
namespace Sydabex.Report.Interfaces
{
    internal interface ICultureBase
    {
        string CultureName { get; set; }
    }
}
