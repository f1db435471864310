/*
 * Builds the relative path Reports/{container}/{id}, using the platform's path separator.
 */
using System.IO;

namespace Sydabex.Core.Utils
{
    public sealed class FilePathUtils
    {
        public static string GetReportFolderPath(string fileContainer, int id) => Path.Combine("Reports", fileContainer, id.ToString());
    }
}
