/*
 * Holds three flags that choose what to copy when cloning: the data, the specifications and the
 * custom fields.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Services.Descriptors.Measurements;
using Sydabex.Services.Services.Assets.Interfaces;

namespace Sydabex.Mobile.Mvvm.Models.Measurements
{
    internal sealed class CloneAsFoundModel
    {
        public bool CopyData { get; set; }

        public bool CopySpecifications { get; set; }

        public bool CopyCustomFields { get; set; }
    }
}
