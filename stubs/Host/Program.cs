// The host that plays the UWP platform for the app (Sydabex.Mobile.App): it sets up Xamarin.Forms'
// platform services on one UI thread, creates the app and starts it as Forms does, then lets a
// person use the screens through typed commands.
// Start: dotnet run --project stubs/Host -- <data folder>
// The data folder keeps the database, settings, logs and files of a run (SYDABEX_DATA).
using System;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Sydabex.Host
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length > 0)
            {
                Environment.SetEnvironmentVariable("SYDABEX_DATA", Path.GetFullPath(args[0]));
            }

            Console.WriteLine("Data folder: " + Xamarin.Essentials.FileSystem.AppDataDirectory);
            // As in the UWP package, the app's own assemblies are all loaded from the start (the
            // mapper setup looks for its maps in the loaded assemblies).
            foreach (var dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                var name = Path.GetFileNameWithoutExtension(dll);
                if ((name.StartsWith("Sydabex.") || name.StartsWith("Measurement") || name.StartsWith("ServiceOrder")) && !name.EndsWith(".Tests"))
                    System.Reflection.Assembly.Load(new System.Reflection.AssemblyName(name));
            }
            var loop = new UiLoop();
            Screen screen = null;
            var start = loop.Invoke(() =>
            {
                Device.PlatformServices = new PlatformServices(loop);
                Device.Info = new DesktopDeviceInfo();
                Device.SetIdiom(TargetIdiom.Desktop);
                DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
                screen = new Screen();
                loop.Settled = screen.Settle;

                Application.Current = new Sydabex.Mobile.App();
                Application.Current.SendStart();
            });
            try
            {
                start.Wait();
            }
            catch (AggregateException e)
            {
                Console.WriteLine("[Host] the app did not start: " + e.InnerException);
                return 1;
            }

            Console.WriteLine("Commands: page | tap NAME | type NAME TEXT | pick NAME INDEX | row LIST INDEX | draw PAD X,Y X,Y ... | back | quit (a NAME with spaces in double quotes)");
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                try
                {
                    loop.Invoke(() => screen.Execute(line)).Wait();
                }
                catch (AggregateException e)
                {
                    Console.WriteLine("[Host] " + e.InnerException);
                }
            }

            loop.Invoke(() => Application.Current.SendSleep()).Wait();
            return 0;
        }
    }
}
