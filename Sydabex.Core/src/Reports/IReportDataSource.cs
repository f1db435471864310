/*
 * Declares a settable named data source whose value is a non-generic enumerable.
 */
using System.Collections.Generic;

namespace Sydabex.Core.Reports
{
    public interface IReportDataSource
    {
        string Name { get; set; }

        System.Collections.IEnumerable Value { get; set; }

    }
}
