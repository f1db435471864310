// Stand-in for Xamarin.Essentials.Clipboard: the text is kept in memory for this process.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Clipboard
    {
        internal static string Text { get; private set; }

        public static Task SetTextAsync(string text)
        {
            Text = text;
            return Task.CompletedTask;
        }
    }
}
