using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.IO;
using Rg.Plugins.Popup.Services;
using SimpleInjector;
using SimpleInjector.Lifestyles;
using Sydabex.Mobile;
using Sydabex.Core.Lib.Enums;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Alerts;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Sydabex.Mobile.Mvvm.ViewModels.Reports;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace Sydabex.Tests.Jobs
{
    public class ReportJobTests
    {
        [Fact]
        public async Task Every_report_the_order_offers_is_written_to_its_folder_listed_opened_regenerated_and_removed()
        {
            var container = await StartAsync();
            var console = Console.Out;
            var launched = new StringWriter();
            using (AsyncScopedLifestyle.BeginScope(container))
            {
                // J16 on SO-1001: the order page and its report buttons.
                var page = container.GetInstance<OrderItemsListViewModel>();
                await page.InitializeAsync(new OrderItemsListViewNavigationData { ServiceOrderId = 1 });
                var reports = page.Model.AvailableReportsList.ToList();
                Assert.Equal(new[] { ReportType.ServiceOrderSummary, ReportType.ServiceOrderDetail, ReportType.SerialsReport, ReportType.Certificate, ReportType.PackagingLabel },
                    reports.Select(report => report.ReportType).OrderBy(type => type));
                foreach (var report in reports)
                {
                    var count = page.Model.ReportsList.Count;
                    page.GenerateOrderReportCommand.Execute(report);
                    if (report.ReportType == ReportType.PackagingLabel)
                    {
                        // A sheet of 3 x 10 labels asks for the start cell first.
                        var settings = await TopAsync<LabelSettingsPopupViewModel>();
                        await UntilAsync(() => settings.Model != null);
                        settings.Model.StartRow.Value = 2;
                        settings.SetStartingPositionCommand.Execute(null);
                    }
                    await UntilAsync(() => page.Model.ReportsList.Count == count + 1);
                }

                var folder = Path.Combine(FileSystem.AppDataDirectory, "Reports", "ServiceOrder", "1");
                var summary = page.Model.ReportsList.Single(item => item.FileName == "Order Summary SO-1001.pdf");
                Assert.Contains("SiteName: Main Laboratory", PdfText(Path.Combine(folder, summary.FileName)));
                Assert.Contains("SerialNumber: DPG-10001", PdfText(Path.Combine(folder, "Packaging Labels SO-1001.pdf")));

                Console.SetOut(launched);
                try
                {
                    page.ReportFileSelectedCommand.Execute(summary);
                    await UntilAsync(() => launched.ToString().Contains("open file: " + Path.Combine(folder, summary.FileName)));
                }
                finally
                {
                    Console.SetOut(console);
                }

                var written = File.GetLastWriteTimeUtc(Path.Combine(folder, summary.FileName));
                page.RegenerateOrderReportCommand.Execute(summary);
                (await TopAsync<AlertViewModel>()).AcceptCommand.Execute(null);
                await UntilAsync(() => File.GetLastWriteTimeUtc(Path.Combine(folder, summary.FileName)) > written);

                page.RemoveOrderReportCommand.Execute(summary);
                (await TopAsync<AlertViewModel>()).AcceptCommand.Execute(null);
                await UntilAsync(() => page.Model.ReportsList.All(item => item.FileName != summary.FileName));
                Assert.False(File.Exists(Path.Combine(folder, summary.FileName)));
            }
        }

        /// <summary>The program's platform, whose main thread runs what it is given at once (popups wait for it).</summary>
        internal class MainThread : ProgramContainer.Uwp
        {
            protected override object Invoke(MethodInfo method, object[] args)
            {
                if (method.Name != nameof(IPlatformServices.BeginInvokeOnMainThread)) return base.Invoke(method, args);
                ((Action)args[0])();
                return null;
            }
        }

        /// <summary>The synchronized seed, logged in, with the app's resources for its popups.</summary>
        private static async Task<Container> StartAsync()
        {
            await SyncedSeed.EnsureAsync();
            var container = ProgramContainer.Container;
            if (!(Application.Current is App))
            {
                Device.PlatformServices = DispatchProxy.Create<IPlatformServices, MainThread>();
                Application.Current = new App { MainPage = new NavigationPage(new ContentPage()) };
            }
            return container;
        }

        /// <summary>The view model of the popup on top, once it is pushed.</summary>
        private static async Task<T> TopAsync<T>() where T : class
        {
            await UntilAsync(() => PopupNavigation.Instance.PopupStack.LastOrDefault()?.BindingContext is T);
            return (T)PopupNavigation.Instance.PopupStack.Last().BindingContext;
        }

        private static async Task UntilAsync(Func<bool> condition)
        {
            for (var wait = 0; !condition(); wait += 100)
            {
                var top = PopupNavigation.Instance.PopupStack.LastOrDefault()?.BindingContext as AlertViewModel;
                Assert.True(wait < 20000, "Timed out" + (top == null ? string.Empty : ": " + top.Message));
                await Task.Delay(100);
            }
        }

        /// <summary>The PDF's text, its glyphs read back through the fonts' ToUnicode maps.</summary>
        private static string PdfText(string path)
        {
            using (var document = PdfReader.Open(path, PdfDocumentOpenMode.ReadOnly))
            {
                var streams = document.Internals.GetAllObjects().OfType<PdfDictionary>().Where(item => item.Stream != null)
                    .Select(item => Encoding.Latin1.GetString(item.Stream.UnfilteredValue)).ToList();
                var glyphs = streams.SelectMany(stream => Regex.Matches(stream, "<([0-9A-F]{4})><[0-9A-F]{4}><([0-9A-F]{4})>"))
                    .GroupBy(match => match.Groups[1].Value).ToDictionary(group => group.Key, group => (char)int.Parse(group.First().Groups[2].Value, NumberStyles.HexNumber));
                return string.Join("\n", streams.SelectMany(stream => Regex.Matches(stream, @"<([0-9A-F\s]+)> Tj"))
                    .Select(match => string.Concat(Regex.Matches(Regex.Replace(match.Groups[1].Value, @"\s", string.Empty), "....").Select(glyph => glyphs[glyph.Value]))));
            }
        }
    }
}
