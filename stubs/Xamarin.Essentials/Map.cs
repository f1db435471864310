// Stand-in for Xamarin.Essentials.Map: there is no maps app here, so OpenAsync writes the place it
// would open to the console.
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class Placemark
    {
        public string CountryName { get; set; }

        public string AdminArea { get; set; }

        public string Thoroughfare { get; set; }

        public string SubThoroughfare { get; set; }

        public string Locality { get; set; }

        public string PostalCode { get; set; }
    }

    public class MapLaunchOptions
    {
        public string Name { get; set; }
    }

    public static class Map
    {
        public static Task OpenAsync(Placemark placemark, MapLaunchOptions options)
        {
            if (placemark == null)
            {
                throw new ArgumentNullException(nameof(placemark));
            }

            var parts = new[]
            {
                placemark.Thoroughfare, placemark.SubThoroughfare, placemark.Locality,
                placemark.AdminArea, placemark.PostalCode, placemark.CountryName
            };
            var address = string.Join(", ", parts.Where(item => !string.IsNullOrWhiteSpace(item)));
            // Null options are accepted here; Xamarin.Essentials throws ArgumentNullException for
            // them.
            Console.WriteLine("[Map] Open: " + (string.IsNullOrWhiteSpace(options?.Name) ? address : options.Name + " - " + address));
            return Task.CompletedTask;
        }
    }
}
