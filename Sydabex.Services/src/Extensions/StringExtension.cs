/*
 * Joins strings with ';' between them and no trailing separator; an empty sequence gives an empty
 * string.
 */
using System.Collections.Generic;

namespace Sydabex.Services.Extensions
{
    public static class StringExtension
    {
        public static string JoinBySemicolon(this IEnumerable<string> list)
        {
            return string.Join(";", list);
        }
    }
}
