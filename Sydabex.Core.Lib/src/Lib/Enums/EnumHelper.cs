using System;
using System.Collections.Generic;
using System.Linq;

namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Lists the values of an enum type.
    /// </summary>
    public static class EnumHelper
    {
        public static List<T> AsList<T>() where T : Enum => Enum.GetValues(typeof(T)).Cast<T>().ToList();
    }
}
