/*
 * Declares combining a list of byte arrays into one PDF byte array.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Core.Reports
{
    public interface IPdfGenerator
    {
        Task<byte[]> RenderListToPdf(List<byte[]> files);
    }
}
