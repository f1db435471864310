/*
 * Validates and collects the readings typed into the station measurement form, which shows one
 * ReadingEntry per reading configuration in collectionView. CheckValidValues counts entries that
 * are satisfied, and calls UserTypeValidation for entries whose label carries neither the AEM nor
 * the RDL marker. It then sets IsAllComplete, HasChanges and the help label text. CheckChanges
 * compares the entries against the saved ClientFillResults to set HasChanges, and
 * GetClientFillResultValues turns the entries back into ClientFillResult objects. ResetData and
 * ResetUI return the help label, grid and completion flag to their starting state.
 */
using Microsoft.AppCenter.Analytics;
using Sydabex.Core.Lib.Entities.Measurements;
using Sydabex.Mobile.Measurements;
using Sydabex.Mobile.Measurements.Methods;
using Sydabex.Mobile.UserControl;
using Sydabex.Mobile.UserControl.Measurement;
using Sydabex.Mobile.UserControl.ReadingEntries;
using ServiceOrder.Api.MeasurementCommon.Domain;
using ServiceOrder.Api.MeasurementCommon.Domain.ApiBindingModels;
using ServiceOrder.Api.MeasurementCommon.Domain.ApiViewModels.ReadingConfigurations;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sydabex.Mobile.Mvvm.Views.Measurements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MeasurementFormView : ContentView
    {
        bool hasChanges;

        public MeasurementFormView()
        {
            // InitializeComponent must run first, because it assigns lblHelp, gdColumns and
            // collectionView, which the next line and every other method use.
            this.InitializeComponent();

            // The help text is built from PTIStationName as it is at construction; ResetData
            // rebuilds the same string later so it picks up the current station name.
            lblHelp.Text = $"{MobileApp.Language.CheckStationNotReadingHelpText} {PTIStationName} {MobileApp.Language.CheckStationNotReadingHelpText2}";

            // Binding the view to itself lets the XAML bindings resolve against this class's own
            // properties instead of a separate view model.
            BindingContext = this;
        }

        DataTemplate CreateReadingEntryTemplate()
        {
            // The factory runs once per item, so each row gets its own ReadingEntry instead of
            // sharing one control.
            return new DataTemplate(() =>
            {
                var readingEntry = new ReadingEntry();
                // ParentContext follows the BindingContext of MeasurementDoubleNumberEntry through
                // a binding, so it also picks up later changes to that context.
                readingEntry.SetBinding(ReadingEntry.ParentContextProperty, new Binding("BindingContext", source: MeasurementDoubleNumberEntry));
                return readingEntry;
            });
        }

        public void ResetUI()
        {
            // Hides the help label and shows the column grid.
            lblHelp.IsVisible = false;
            gdColumns.IsVisible = true;

        }

        public void LoadData()
        {

        }

        /// <summary>
        /// Rebinds the ReadingEntry at child position 5 of collectionView for known averaged
        /// labels, using the first ClientFillResult of the configuration. Single throws unless
        /// exactly one active reading has the configuration's ReadingId, and ElementAt(0) throws
        /// when ClientFillResults is empty. The null-conditional call skips the rebind when there
        /// is no such child, and a label matching no branch does nothing.
        /// </summary>
        public void CalculateValuesFromPTIValues(List<CalibrationResultDataSend> readings, ReadingConfigurationViewModel readingConfiguration)
        {
            //Do additional caculations
            var rd = readings.Single(x => x.ReadingId == readingConfiguration.ReadingId && x.IsActive);

            if (rd.Label == "TP1 Input Temperature, Avg")
            {
                // Index = 0 is an assignment expression: it sets this view's Index property and
                // passes the same value. Labels numbered 1 (TP1, TBD1, TWB1) use 0, labels
                // numbered 2 use 1.
                collectionView.GetChildAt<ReadingEntry>(5)?.GenerateBindingContext(readingConfiguration.ClientFillResults.ElementAt(0).ReadingEntry, readingConfiguration, Index = 0);
            }
            else if (rd.Label == "TP2 Input Temperature, Avg")
            {
                collectionView.GetChildAt<ReadingEntry>(5)?.GenerateBindingContext(readingConfiguration.ClientFillResults.ElementAt(0).ReadingEntry, readingConfiguration, Index = 1);
            }
            else if (rd.Label == "TP1 Input Humidity, Avg")
            {
                collectionView.GetChildAt<ReadingEntry>(5)?.GenerateBindingContext(readingConfiguration.ClientFillResults.ElementAt(0).ReadingEntry, readingConfiguration, Index = 0);
            }
            else if (rd.Label == "TP2 Input Humidity, Avg")
            {
                collectionView.GetChildAt<ReadingEntry>(5)?.GenerateBindingContext(readingConfiguration.ClientFillResults.ElementAt(0).ReadingEntry, readingConfiguration, Index = 1);
            }
            else if (rd.Label == "TBD1 Output Temperature, Avg")
            {
                //======== TBD1 Calculation  =========
                collectionView.GetChildAt<ReadingEntry>(5)?.GenerateBindingContext(readingConfiguration.ClientFillResults.ElementAt(0).ReadingEntry, readingConfiguration, Index = 0);
            }
            else if (rd.Label == "TBD2 Output Temperature, Avg")
            {
                //======== TBD2 Calculation  =========
                collectionView.GetChildAt<ReadingEntry>(5)?.GenerateBindingContext(readingConfiguration.ClientFillResults.ElementAt(0).ReadingEntry, readingConfiguration, Index = 1);
            }
            else if (rd.Label == "TWB1 Output Temperature, Avg")
            {
                //======== TWB1 Calculation  =========
                collectionView.GetChildAt<ReadingEntry>(5)?.GenerateBindingContext(readingConfiguration.ClientFillResults.ElementAt(0).ReadingEntry, readingConfiguration, Index = 0);
            }
            else if (rd.Label == "TWB2 Output Temperature, Avg")
            {
                //======== TWB2 Calculation  =========
                collectionView.GetChildAt<ReadingEntry>(5)?.GenerateBindingContext(readingConfiguration.ClientFillResults.ElementAt(0).ReadingEntry, readingConfiguration, Index = 1);
            }
            else if (rd.Label == "Tsetpoint, CTg")
            {
                //======== Tsetpoint, CTg Calculation  =========
                collectionView.GetChildAt<ReadingEntry>(5)?.GenerateBindingContext(readingConfiguration.ClientFillResults.ElementAt(0).ReadingEntry, readingConfiguration);
            }
            else if (rd.Label == "EWT, Avg")
            {
                //======== EWT, Avg Calculation  =========
                collectionView.GetChildAt<ReadingEntry>(5)?.GenerateBindingContext(readingConfiguration.ClientFillResults.ElementAt(0).ReadingEntry, readingConfiguration);
            }
            else if (rd.Label == "LWT, Avg")
            {
                //======== LWT, Avg Calculation  =========
                collectionView.GetChildAt<ReadingEntry>(5)?.GenerateBindingContext(readingConfiguration.ClientFillResults.ElementAt(0).ReadingEntry, readingConfiguration);
            }
            else if (rd.Label == "Discharge temperature 1, Avg")
            {
                //======== Discharge temperature 1, Avg Calculation  =========
                collectionView.GetChildAt<ReadingEntry>(5)?.GenerateBindingContext(readingConfiguration.ClientFillResults.ElementAt(0).ReadingEntry, readingConfiguration);
            }
            else if (rd.Label == "Discharge temperature 2, Avg")
            {
                //======== Discharge temperature 2, Avg Calculation  =========
                collectionView.GetChildAt<ReadingEntry>(5)?.GenerateBindingContext(readingConfiguration.ClientFillResults.ElementAt(0).ReadingEntry, readingConfiguration);
            }
        }

        /// <summary>
        /// HasChanges keeps its previous value when there is no configuration source, the source is
        /// empty, or the list holds no ReadingEntry children.
        /// </summary>
        public void CheckChanges()
        {
            if (ReadingConfigurationSource != null && ReadingConfigurationSource.Count > 0)
            {
                var readingEntryChildrens = collectionView.ChildrenWithType<ReadingEntry>();

                if (readingEntryChildrens.Count > 0)
                {
                    // Each entry is compared with the ClientFillResult at its own position across
                    // all configurations, so HasChanges is true as soon as any entry differs from
                    // its saved value.
                    var clientFillResultChanges = ReadingConfigurationSource.SelectMany(x => x.ClientFillResults).ToList();

                    // ElementAtOrDefault yields null past the end of the flattened list. For
                    // example, with three configurations holding one result each and four entries,
                    // the fourth entry is compared with null, so it counts as changed whenever its
                    // NumberResult is non-null.
                    var readingEntryVal = readingEntryChildrens.Where((y, i) => y.NumberResult != clientFillResultChanges.ElementAtOrDefault(i)?.ReadingEntry).Any();

                    if (readingEntryVal)
                    {
                        HasChanges = true;
                    }
                    else
                    {
                        HasChanges = false;
                    }
                }
            }
        }

        public void ResetData()
        {
            lblHelp.Text = $"{MobileApp.Language.CheckStationNotReadingHelpText} {PTIStationName} {MobileApp.Language.CheckStationNotReadingHelpText2}";

            // Unsubscribes collectionView before the form is reused; completion is then cleared so
            // the next CheckValidValues starts from false.
            collectionView.Unsubscribe();

            IsAllComplete = false;
        }

        /// <summary>
        /// Returns null when collectionView is missing or when building the list throws. In the
        /// exception case the message is first sent to App Center Analytics.
        /// </summary>
        public List<ClientFillResult> GetClientFillResultValues()
        {
            try
            {
                if (collectionView != null)
                {
                    // The filter simplifies to excluding Generated and FieldTechInput entries,
                    // since SelectableDropdown already differs from FieldTechInput. Option entries
                    // become Option results and all the rest become Number results.
                    return collectionView.ChildrenWithType<ReadingEntry>()
                        .Where(d => d.ReadingEntryType != ReadingEntryTypeEnum.Generated && (d.ReadingEntryType != ReadingEntryTypeEnum.FieldTechInput ||
                        d.ReadingEntryType == ReadingEntryTypeEnum.SelectableDropdown))
                        .Select(d => new ClientFillResult()
                        {
                            ReadingEntry = d.NumberResult,
                            ClientFillResultTypeId = d.ReadingEntryType == ReadingEntryTypeEnum.Option ? ClientFillResultType.Option : ClientFillResultType.Number,
                        }).ToList();
                }
                else
                {
                    return null;
                }
            }
            catch (Exception exc)
            {
                Analytics.TrackEvent("MeasurementFormView GetClientFillResultValues()", new Dictionary<string, string>() {
                    { "Exception", exc.Message }
                });
            }
            return null;
        }

        /// <summary>
        /// Returns IsAllComplete after the count below. With no ReadingEntry children the count is
        /// 0, which equals the entry count of 0, so the form counts as complete.
        /// </summary>
        public bool CheckValidValues()
        {
            var readingEntries = collectionView.ChildrenWithType<ReadingEntry>();
            int readingCompleted = 0;

            readingEntries.ForEach(reading =>
            {
                // A set DashRdl or IsNA counts every entry as done without looking at its value.
                if (DashRdl != null || IsNA)
                {
                    readingCompleted++;
                }
                else
                {
                    // Entries whose label contains the AEM abbreviation or "/Edit" need a value.
                    // For a nullable NumberResult, default is the same as null.
                    if (reading.ValueTypeLabel.Contains(MobileApp.Language.AEMAbbreviation) || reading.ValueTypeLabel.Contains("/Edit"))
                    {
                        if (reading.NumberResult == default || reading.NumberResult == null)
                        {
                            // The label is cut at its first '(': "Flow (AEM)" gives "Reading Flow
                            // is required!" with a double space. The last missing entry in the
                            // loop wins the text.
                            lblHelp.Text = $"Reading {reading.ValueTypeLabel.Split('(')?.First()} is required!";
                            IsAllComplete = false;
                        }
                        else
                        {
                            readingCompleted++;
                        }
                    }
                    else if (reading.ValueTypeLabel.Contains(MobileApp.Language.RDLAbbreviation))
                    {
                        // RDL entries only count while DashRdl is null; otherwise they are neither
                        // counted nor reported as required, which lowers the total below N.
                        if (DashRdl == null)
                        {
                            readingCompleted++;
                        }
                    }
                    else
                    {
                        // UserTypeValidation walks every entry again on each call, so its result
                        // is the same for each entry that reaches this branch.
                        bool noReadingComplete = UserTypeValidation();

                        if (noReadingComplete)
                        {
                            // 7777 is a marker, not a count, and the check after the loop treats
                            // it as complete. It is set when UserTypeValidation reports that every
                            // entry is satisfied.
                            readingCompleted = 7777;
                        }
                        else
                        {
                            readingCompleted++;
                        }
                    }
                }
            });

            // The marker path marks the form complete and sets HasChanges without checking
            // NaReason or DashRdl, unlike the count path below.
            if (readingCompleted == 7777)
            {
                IsAllComplete = true;

                lblHelp.IsVisible = false;

                if (lblHelp.Text == $"{MobileApp.Language.CheckStationNotReadingHelpText} {PTIStationName} {MobileApp.Language.CheckStationNotReadingHelpText2}")
                {
                    lblHelp.IsVisible = false;
                }

                lblHelp.Text = MobileApp.Language.CheckStationReadingHelpText;

                HasChanges = true;
            }
            else
            {
                // Completion is reached when every entry was counted.
                if (readingCompleted == readingEntries.Count)
                {
                    IsAllComplete = true;

                    // Even with every entry counted, a set NaReason or a set DashRdl sends a debug
                    // message and clears HasChanges, while IsAllComplete stays true.
                    if (!NaReason)
                    {
                        if (DashRdl == null)
                        {
                            GetClientFillResultValues();

                            lblHelp.IsVisible = false;

                            if (lblHelp.Text == $"{MobileApp.Language.CheckStationNotReadingHelpText} {PTIStationName} {MobileApp.Language.CheckStationNotReadingHelpText2}")
                            {
                                lblHelp.IsVisible = false;
                            }

                            lblHelp.Text = MobileApp.Language.CheckStationReadingHelpText;

                            HasChanges = true;
                        }
                        else
                        {
                            MobileApp.AzureDebugService.SendMessage("CheckValidValues() EXCEPTION :", "MeasurementFormView");
                            HasChanges = false;
                        }
                    }
                    else
                    {
                        MobileApp.AzureDebugService.SendMessage("CheckValidValues() EXCEPTION :", "MeasurementFormView");
                        HasChanges = false;
                    }
                }
                else
                {
                    // Any entry left uncounted clears both flags. The help label keeps whatever
                    // "is required" text the loop last wrote.
                    IsAllComplete = false;

                    HasChanges = false;
                }
            }

            return IsAllComplete;
        }

        /// <summary>
        /// Checks only configurations whose PermissionMode is 1. Such an entry counts only when its
        /// BindingContext is set and it holds a value, so a mode-1 entry with a null BindingContext
        /// makes the method return false. Entries under other permission modes always count.
        /// </summary>
        bool UserTypeValidation()
        {
            var readingEntries = collectionView.ChildrenWithType<ReadingEntry>();
            int readingCompleted = 0;

            readingEntries.ForEach(reading =>
            {
                // First throws when no item in ItemsSource has the entry's ReadingId, and the cast
                // throws if ItemsSource holds a different type.
                if (collectionView.ItemsSource.Cast<ReadingConfigurationViewModel>().First(x => x.ReadingId == reading.ReadingId).PermissionMode == 1)
                {
                    if (reading.BindingContext != null)
                    {
                        if (reading.NumberResult == default || reading.NumberResult == null)
                        {
                            // Only sets the help text; unlike CheckValidValues it leaves
                            // IsAllComplete untouched.
                            lblHelp.Text = $"Reading {reading.ValueTypeLabel.Split('(')?.First()} is required!";
                        }
                        else
                        {
                            readingCompleted++;
                        }
                    }
                }
                else
                {
                    readingCompleted++;
                }
            });

            // Same rule as CheckValidValues: every entry must be counted for the check to
            // return true.
            if (readingCompleted == readingEntries.Count)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
