using System.Threading.Tasks;

namespace Sydabex.Core.Interfaces
{
    /// <summary>
    /// Platform service that hands a log file (or a bug screenshot) to the user for sending to
    /// support.
    /// </summary>
    public interface ILogShare
    {
        Task Share(string filePath);

        Task ShareBugInfo(string screnshotPath);
    }
}
