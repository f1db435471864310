/*
 * Exercises report generation, item labels and sharing of the error log through view models
 * resolved straight from the container. StartAsync ensures the synced seed and replaces
 * Device.PlatformServices with a DispatchProxy over MainThread, so main-thread work runs at once.
 * It also installs a fresh App with no popups left open. Each test then works inside an
 * AsyncScopedLifestyle scope. Generated PDFs are read back through PdfText, and opened files and
 * folders show up as text on Console.Out, which the tests redirect and restore in finally blocks.
 */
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
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Logging;
using Sydabex.Data.Persistence.Context;
using Sydabex.Database.Interfaces;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Levels;
using Sydabex.Entities.Orders;
using Sydabex.Mobile;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Alerts;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements.PartialViews;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Sydabex.Mobile.Mvvm.ViewModels.Reports;
using Sydabex.Services.Services.Orders.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;
using static Sydabex.Tests.ProgramUi;

namespace Sydabex.Tests.Jobs
{
    [Collection(SyncedSeed.Users)]
    public class ReportJobTests
    {
        /// <summary>
        /// Generates every report SO-1001 offers and checks each file's content. Then it opens,
        /// regenerates and removes the summary.
        /// </summary>
        [Fact]
        public async Task Every_report_the_order_offers_is_written_to_its_folder_listed_opened_regenerated_and_removed()
        {
            var container = await StartAsync();
            var console = Console.Out;
            var launched = new StringWriter();
            using (AsyncScopedLifestyle.BeginScope(container))
            {
                // SO-1001: the order page and its report buttons.
                var page = container.GetInstance<OrderItemsListViewModel>();
                // The view model is initialized directly with order 1, without going through
                // navigation.
                await page.InitializeAsync(new OrderItemsListViewNavigationData { ServiceOrderId = 1 });
                // The offered reports are copied first, so the loop does not depend on the list
                // while reports are being generated.
                var reports = page.Model.AvailableReportsList.ToList();
                // The detail template also names the As Found results, which the report is given apart from the combined results.
                using (var context = new DatabaseContext(container.GetInstance<ISqLite>()))
                {
                    // The template of report definition 2 is stored as UTF-8 bytes. When it lacks
                    // the As Found data set, a declaration is put before SydabexResultAll and the
                    // name is added to the list of data sets. The Contains check keeps a second
                    // run on the same database from adding it twice.
                    var variant = context.Set<ReportVariant>().Single(row => row.ReportDefinitionId == 2);
                    var rdlc = Encoding.UTF8.GetString(variant.RdlcTemplate);
                    if (!rdlc.Contains("SydabexResultAsFound"))
                    {
                        variant.RdlcTemplate = Encoding.UTF8.GetBytes(rdlc.Replace("<DataSet Name=\"SydabexResultAll\">",
                            "<DataSet Name=\"SydabexResultAsFound\"><Fields><Field Name=\"PrimaryToolToolName\"/></Fields></DataSet><DataSet Name=\"SydabexResultAll\">")
                            .Replace("SydabexResultAll;", "SydabexResultAll;SydabexResultAsFound;"));
                        context.SaveChanges();
                    }
                }
                // Exactly these five report types are offered, compared in enum order.
                Assert.Equal(new[] { ReportType.ServiceOrderSummary, ReportType.ServiceOrderDetail, ReportType.SerialsReport, ReportType.Certificate, ReportType.PackagingLabel },
                    reports.Select(report => report.ReportType).OrderBy(type => type));
                foreach (var report in reports)
                {
                    // The list's count before each generation lets the wait below see exactly one
                    // new entry.
                    var count = page.Model.ReportsList.Count;
                    // The command runs without being awaited; for labels it first opens the
                    // start-cell popup handled below.
                    page.GenerateOrderReportCommand.Execute(report);
                    if (report.ReportType == ReportType.PackagingLabel)
                    {
                        // A sheet of 3 x 10 labels asks for the start cell first: one of 10 rows and 3 columns.
                        var settings = await TopAsync<LabelSettingsPopupViewModel>();
                        await UntilAsync(() => settings.Model != null);
                        // The sheet in the definition offers 10 rows and 3 columns.
                        Assert.Equal((10, 3), (settings.Model.AvailableRowCount, settings.Model.AvailableColumnCount));
                        // Row 0 is off the sheet: the popup stays with the range it offers, and no labels are generated until a cell is given.
                        settings.Model.StartRow.Value = 0;
                        settings.SetStartingPositionCommand.Execute(null);
                        Assert.Equal("Should be between 1 and 10", settings.Model.StartRow.ErrorMessage);
                        // The top popup is still the settings one and no report was added, so an
                        // out-of-range row stops generation.
                        Assert.Same(settings, PopupNavigation.Instance.PopupStack.Last().BindingContext);
                        Assert.Equal(count, page.Model.ReportsList.Count);
                        // Empty, the row and then the column are refused with the sheet's own range.
                        settings.Model.StartRow.Value = null;
                        settings.SetStartingPositionCommand.Execute(null);
                        Assert.Equal("Enter a value from 1 to 10.", settings.Model.StartRow.ErrorMessage);
                        // Row 2 is set before the column is cleared, so the error below comes from
                        // the empty column alone.
                        settings.Model.StartRow.Value = 2;
                        settings.Model.StartColumn.Value = null;
                        settings.SetStartingPositionCommand.Execute(null);
                        Assert.Equal("Enter a value from 1 to 3.", settings.Model.StartColumn.ErrorMessage);
                        settings.Model.StartColumn.Value = 1;
                        // Row 2 and column 1 both lie in range, so this time the labels are
                        // generated.
                        settings.SetStartingPositionCommand.Execute(null);
                    }
                    // Done once the list gained one entry and the page is no longer busy.
                    await UntilAsync(() => page.Model.ReportsList.Count == count + 1 && !page.IsBusy);
                }

                // Reports for order 1 are written under the app data folder in Reports,
                // ServiceOrder, 1.
                var folder = Path.Combine(FileSystem.AppDataDirectory, "Reports", "ServiceOrder", "1");
                var summary = page.Model.ReportsList.Single(item => item.FileName == "Order Summary SO-1001.pdf");
                // PdfText yields the report fields as "name: value" text, so fields are checked by
                // substring.
                Assert.Contains("SiteName: Main Laboratory", PdfText(Path.Combine(folder, summary.FileName)));
                Assert.Contains("ServiceOrderNumberText: SO-1001", PdfText(Path.Combine(folder, summary.FileName)));
                // Requires the As Found data set's name followed by a parenthesis and a digit from
                // 1 to 9, so the data set the template declares reached the report.
                Assert.Matches("SydabexResultAsFound \\([1-9]", PdfText(Path.Combine(folder, "Order Detail SO-1001.pdf")));
                // Each label lists its own item only.
                foreach (var labels in new[] { "Packaging Labels SO-1001.pdf", "Serial Numbers SO-1001.pdf" })
                {
                    // Both files name exactly these two serials, one per label, after sorting; a
                    // repeated or foreign serial fails.
                    Assert.Equal(new[] { "SerialNumber: APG-20002", "SerialNumber: DPG-10001" },
                        Regex.Matches(PdfText(Path.Combine(folder, labels)), "SerialNumber: \\S+").Select(match => match.Value).OrderBy(text => text));
                }

                Console.SetOut(launched);
                try
                {
                    page.ReportFileSelectedCommand.Execute(summary);
                    // Opening is seen as "open file: " plus the file's full path on the redirected
                    // output.
                    await UntilAsync(() => launched.ToString().Contains("open file: " + Path.Combine(folder, summary.FileName)));
                }
                finally
                {
                    Console.SetOut(console);
                }

                // The write time before regenerating; a later time after the accepted confirmation
                // shows the file was written again.
                var written = File.GetLastWriteTimeUtc(Path.Combine(folder, summary.FileName));
                page.RegenerateOrderReportCommand.Execute(summary);
                (await TopAsync<AlertViewModel>()).AcceptCommand.Execute(null);
                await UntilAsync(() => File.GetLastWriteTimeUtc(Path.Combine(folder, summary.FileName)) > written && !page.IsBusy);

                page.RemoveOrderReportCommand.Execute(summary);
                (await TopAsync<AlertViewModel>()).AcceptCommand.Execute(null);
                // Removal also waits for a confirmation; the entry leaves the list and the file
                // leaves the folder.
                await UntilAsync(() => page.Model.ReportsList.All(item => item.FileName != summary.FileName));
                Assert.False(File.Exists(Path.Combine(folder, summary.FileName)));
                page.Cleanup();
            }
        }

        /// <summary>
        /// Saves the label page's fields of item 3 and sets its next service, from the schedule
        /// segment and from a typed date. It then generates, regenerates and removes item 1's
        /// label.
        /// </summary>
        [Fact]
        public async Task The_item_label_page_saves_its_fields_and_next_service_and_generates_the_item_labels()
        {
            var container = await StartAsync();
            using (AsyncScopedLifestyle.BeginScope(container))
            {
                // Item 3 (SO-1002): the fields as the user types them, each saved with its button.
                var page = container.GetInstance<LabelsReportsViewModel>();
                // Item 3, SO-1002, whose asset serial is DPG-10003.
                await page.InitializeAsync(new LabelsReportsViewNavigationModel { ServiceOrderItemId = 3 });
                Assert.Equal("DPG-10003", page.LabelReport.AssetSerialNumber);
                page.LabelReport.DocumentNumber = "DOC-19001";
                page.LabelReport.ReceivedDate = new DateTime(2025, 6, 10);
                page.LabelReport.SerialNumberChange = "SN-19001";
                page.LabelReport.CertificateNumber = "CERT-19001";
                page.LabelReport.AssetTagChange = "TAG-19001";
                page.LabelReport.AssetUserChange = "User 19001";
                // Each field has its own save command, and each save finishes before the next
                // starts, so saves do not overlap.
                foreach (var save in new[] { page.UpdateDocumentNumberCommand, page.UpdateReceivedDateCommand, page.UpdateSerialNumberChangeCommand,
                    page.UpdateCertificateNumberCommand, page.UpdateAssetTagChangeCommand, page.UpdateAssetUserChangeCommand })
                {
                    save.Execute(null);
                    await UntilAsync(() => !page.IsBusy);
                }

                // Reopened, the page shows the document saved on the item, and item 2 its seeded document and section.
                var reopened = container.GetInstance<LabelsReportsViewModel>();
                await reopened.InitializeAsync(new LabelsReportsViewNavigationModel { ServiceOrderItemId = 3 });
                Assert.Equal("DOC-19001", reopened.LabelReport.DocumentNumber);
                var item2 = container.GetInstance<LabelsReportsViewModel>();
                await item2.InitializeAsync(new LabelsReportsViewNavigationModel { ServiceOrderItemId = 2 });
                // Item 2 keeps its seeded document number and section.
                Assert.Equal(("SOP-17", "4.2"), (item2.LabelReport.DocumentNumber, item2.LabelReport.DocumentSection));

                // The ASR segment: the asset's one schedule offers its segment; saving it reaches the item's record and,
                // from the service date the item has once completed, gives the next service a year on.
                DateTime createdOnUtc;
                // Creation time is read first, so that it can be checked unchanged after the
                // edits.
                using (var context = new DatabaseContext(container.GetInstance<ISqLite>()))
                    createdOnUtc = context.Set<ServiceOrderItem>().Single(row => row.Id == 3).CreatedOnUtc;
                // Gives the item a completed time, from which the next service date is counted.
                await container.GetInstance<IOrderItemService>().UpdateCompletedOnAsync(3, new DateTime(2025, 6, 20, 14, 30, 0));
                var segment = page.LabelReport.ServiceScheduleSegmentList.Single();
                // The asset's one schedule offers one segment, with value 19500.
                Assert.Equal(("Annual check", 19500), (segment.Text, segment.Value));
                page.UpdateServiceScheduleSegmentCommand.Execute(segment);
                await UntilAsync(() => page.LabelReport.ServiceScheduleSegmentId == 19500);
                // The next service falls one year after the completed day, with the time of day
                // dropped, and takes the segment's name as its level.
                Assert.Equal((new DateTime(2026, 6, 20), "Annual check"), (page.LabelReport.NextServiceDate, page.LabelReport.NextServiceLevel));
                using (var context = new DatabaseContext(container.GetInstance<ISqLite>()))
                {
                    Assert.Equal(new DateTime(2026, 6, 20), context.Set<ServiceOrderItem>().Single(row => row.Id == 3).NextServiceDate);
                    // The edits leave the item's creation time as it was.
                    Assert.Equal(createdOnUtc, context.Set<ServiceOrderItem>().Single(row => row.Id == 3).CreatedOnUtc);
                    // The item's service record gets the same next service date.
                    Assert.Equal(new DateTime(2026, 6, 20), context.Set<AssetServiceRecord>().Single(row => row.Id == 3).NextServiceDate);
                }

                // The next service as a date of one's own, through the change popup.
                page.ChangeNextServiceCommand.Execute(null);
                var change = await TopAsync<ChangeNextServicePopupViewModel>();
                // The popup's model loads after it opens, so it is polled before use.
                await UntilAsync(() => change.DataModel != null);
                change.EnterCustomDateTaskCommand.Execute(null);
                // Typed into the popup's entry as a user does: a non-date is refused with its message, Update is disabled.
                var popup = PopupNavigation.Instance.PopupStack.Last();
                // Depth-first search of the logical tree by AutomationId; returns the first match,
                // or null when no element has the id.
                Element Named(Element element, string id) => element.AutomationId == id ? element
                    : ((IElementController)element).LogicalChildren.Select(child => Named(child, id)).FirstOrDefault(found => found != null);
                var entry = (Entry)Named(popup, "NextServiceDateEntry");
                var update = (Button)Named(popup, "UpdateNextServiceButton");
                // IsFocused is read-only, so focus is set through its key; the focus, type,
                // unfocus sequence copies a user's edit of the entry.
                void Type(string text)
                {
                    entry.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
                    entry.Text = text;
                    entry.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
                }
                // Not a date: the error message is set and Update is disabled.
                Type("45/99/2026");
                Assert.Equal((false, "Please input valid date"), (update.IsEnabled, change.DataModel.NextServiceDate.ErrorMessage));
                // A valid date in the current culture's short pattern; SendClicked raises the
                // button's Clicked as a tap would.
                Type(new DateTime(2026, 6, 10).ToString("d"));
                update.SendClicked();
                await UntilAsync(() => page.LabelReport.NextServiceDate == new DateTime(2026, 6, 10));

                using (var context = new DatabaseContext(container.GetInstance<ISqLite>()))
                {
                    // The item keeps the document number and received date; its service record
                    // keeps the four changed fields and the typed next service date.
                    var item = context.Set<ServiceOrderItem>().Single(row => row.Id == 3);
                    Assert.Equal(("DOC-19001", new DateTime(2025, 6, 10)), (item.DocumentNumber, item.ReceivedOn));
                    var record = context.Set<AssetServiceRecord>().Single(row => row.Id == 3);
                    Assert.Equal(("SN-19001", "CERT-19001", "TAG-19001", "User 19001", new DateTime(2026, 6, 10)),
                        (record.SerialNumberChange, record.CertificateNumber, record.AssetTagChange, record.AssetUserChange, record.NextServiceDate));
                    // The record also keeps the chosen segment's id and name.
                    Assert.Equal((19500, "Annual check"), (record.ServiceScheduleSegmentId, record.SegmentName));
                }

                // Item 1 (SO-1001) offers its certificate and label: the label is generated into the item's folder.
                var labels = container.GetInstance<LabelsReportsViewModel>();
                await labels.InitializeAsync(new LabelsReportsViewNavigationModel { ServiceOrderItemId = 1 });
                var label = labels.Reports.AvailableReportsList.Single(report => report.ReportType == ReportType.ItemLabel);
                Assert.Equal("Asset Label", label.ReportDefinitionName);
                labels.GenerateOrderReportCommand.Execute(label);
                await UntilAsync(() => labels.Reports.GeneratedDocumentsPresent);
                // Item labels are written under Reports, ServiceOrderItem, 1, named as the single
                // generated entry.
                var file = Path.Combine(FileSystem.AppDataDirectory, "Reports", "ServiceOrderItem", "1", labels.Reports.Reports.Single().FileName);
                Assert.Contains("DPG-10001", PdfText(file));

                // The label is regenerated once the user confirms, then removed.
                var written = File.GetLastWriteTimeUtc(file);
                labels.RegenerateOrderReportCommand.Execute(labels.Reports.Reports.Single());
                (await TopAsync<AlertViewModel>()).AcceptCommand.Execute(null);
                await UntilAsync(() => File.GetLastWriteTimeUtc(file) > written && !labels.IsBusy);
                // No confirmation is accepted here before the file is gone.
                labels.RemoveOrderReportCommand.Execute(labels.Reports.Reports.Single());
                await UntilAsync(() => !labels.Reports.GeneratedDocumentsPresent);
                Assert.False(File.Exists(file));
            }
        }

        /// <summary>
        /// Shares the log file from the unexpected-error alert and then from contact support, and
        /// checks that the error reached the log.
        /// </summary>
        [Fact]
        public async Task An_unexpected_error_and_contact_support_share_the_log_file()
        {
            var container = await StartAsync();
            var log = container.GetInstance<ILoggingUtils>();
            // As the loading page starts the log.
            log.Init();
            var console = Console.Out;
            var launched = new StringWriter();
            using (AsyncScopedLifestyle.BeginScope(container))
            {
                var page = container.GetInstance<LabelsReportsViewModel>();
                Console.SetOut(launched);
                try
                {
                    // The error alert's "send report", then the page's contact support button.
                    await page.HandleUnexpectedErrorAsync(new InvalidOperationException("Report failed"));
                    (await TopAsync<AlertViewModel>()).AcceptCommand.Execute(null);
                    // The first shared folder comes from the accepted alert; the second from the
                    // contact support command.
                    await UntilAsync(() => launched.ToString().Contains("open folder"));
                    page.ContactSupportCommand.Execute(null);
                    await UntilAsync(() => Regex.Matches(launched.ToString(), "open folder").Count == 2);
                }
                finally
                {
                    Console.SetOut(console);
                }
            }
            // Both openings must name the log's folder and select its file; the path is escaped
            // because it is matched as a regex.
            var shared = "open folder: " + Path.GetDirectoryName(log.LogFilePath()) + " selecting " + Path.GetFileName(log.LogFilePath());
            Assert.Equal(2, Regex.Matches(launched.ToString(), Regex.Escape(shared)).Count);
            // The exception's message was written to the log file.
            Assert.Contains("Report failed", File.ReadAllText(log.LogFilePath()));
        }

        /// <summary>The program's platform, whose main thread runs what it is given at once (popups wait for it).</summary>
        internal class MainThread : ProgramContainer.Uwp
        {
            /// <summary>
            /// DispatchProxy routes every IPlatformServices call here. BeginInvokeOnMainThread runs
            /// its action at once on the calling thread and returns null; every other call goes to
            /// the base platform.
            /// </summary>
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
            // The synced seed must exist before the container's services read it.
            await SyncedSeed.EnsureAsync();
            var container = ProgramContainer.Container;
            // From here on, main-thread work runs inline through MainThread.
            Device.PlatformServices = DispatchProxy.Create<IPlatformServices, MainThread>();
            Application.Current = ProgramUi.NewApp(new NavigationPage(new ContentPage()));
            // Popups left by an earlier test are closed, so TopAsync sees only this test's ones.
            await PopupNavigation.Instance.PopAllAsync();
            return container;
        }

        /// <summary>The PDF's text, its glyphs read back through the fonts' ToUnicode maps.</summary>
        private static string PdfText(string path)
        {
            // Opened read-only, without changing the file.
            using (var document = PdfReader.Open(path, PdfDocumentOpenMode.ReadOnly))
            {
                // Every object with a stream is decoded from its unfiltered bytes as Latin-1, one
                // character per byte, so hex text survives unchanged.
                var streams = document.Internals.GetAllObjects().OfType<PdfDictionary>().Where(item => item.Stream != null)
                    .Select(item => Encoding.Latin1.GetString(item.Stream.UnfilteredValue)).ToList();
                // Triples of four-digit hex codes, as written in ToUnicode range entries, map the
                // first code to the character of the third. GroupBy keeps the first mapping when
                // several fonts repeat a code.
                var glyphs = streams.SelectMany(stream => Regex.Matches(stream, "<([0-9A-F]{4})><[0-9A-F]{4}><([0-9A-F]{4})>"))
                    .GroupBy(match => match.Groups[1].Value).ToDictionary(group => group.Key, group => (char)int.Parse(group.First().Groups[2].Value, NumberStyles.HexNumber));
                // Each hex string shown with Tj has its whitespace removed and is split into
                // four-digit glyph codes, each looked up in the map. A code with no mapping
                // throws, and the strings are joined one per line.
                return string.Join("\n", streams.SelectMany(stream => Regex.Matches(stream, @"<([0-9A-F\s]+)> Tj"))
                    .Select(match => string.Concat(Regex.Matches(Regex.Replace(match.Groups[1].Value, @"\s", string.Empty), "....").Select(glyph => glyphs[glyph.Value]))));
            }
        }
    }
}
