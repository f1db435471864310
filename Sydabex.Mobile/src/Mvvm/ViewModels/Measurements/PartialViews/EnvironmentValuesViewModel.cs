/*
 * Turns a measurement's environmental condition factors into a bindable list of rows and opens the
 * condition page for them. InitializeAsync copies every value from an
 * EnvironmentValuesViewNavigationModel into properties. When the condition carries a factor list,
 * it then calls LoadMeasurementConditionFactors, which reads MeasurementSetEnvironmentFactors and
 * SandboxCondition from those properties. Later, OpenConditionPageCommand reads the stored ids,
 * batch type and DisplayAssetPriorityModel to build the navigation model it passes to
 * ConditionViewModel. Cleanup releases the held models.
 */
using Sydabex.Core.Interfaces;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.Utils;
using Sydabex.Mobile.Mvvm.DataModels.Measurements;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Mobile.Synchronization.Services;
using Rg.Plugins.Popup.Services;
using SimpleInjector;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Extensions;
using GalaSoft.MvvmLight.Command;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements.Conditions;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements.PartialViews
{
    /// <summary>
    /// Shows the environmental readings recorded for a measurement and marks each factor that is
    /// missing or, before work starts, stale. All state comes from the navigation model in
    /// InitializeAsync.
    /// </summary>
    public class EnvironmentValuesViewModel : BaseViewModel
    {
        private SydabexCommand _openConditionPageCommand;
        private bool? _sandboxConditionsExpired;
        /// <summary>
        /// Holds the flag of the row being built inside LoadMeasurementConditionFactors, which
        /// passes it straight into that row's data model.
        /// </summary>
        private bool _dangerClass;
        private bool _measurementConditionExist;
        private bool _measurementConditionBlockVisible;
        private bool _measurementConditionBlockEnabled;
        private MeasurementConditionModel _measurementCondition;
        /// <summary>
        /// Bound list of rows, one per condition factor that belongs to the measurement set, in the
        /// order the condition lists them.
        /// </summary>
        private ObservableCollection<MeasurementConditionFactorDataModel> _measurementConditionFactors;
        private OrderItemInfoViewModel _orderItemInfoViewModel;
        private bool _isEvironmentLess;
        /// <summary>
        /// Factors of the measurement set. A condition factor whose FactorId is not in this list
        /// gets no row.
        /// </summary>
        private List<Sydabex.Core.Lib.Enums.EnvironmentFactors> _measurementSetEnvironmentFactors;
        private DisplayAssetPriorityDataModel _displayAssetPriorityModel;
        private int _serviceOrderItemId;
        private int _measurementBatchId;
        private Sydabex.Core.Lib.Enums.MeasurementBatchType _batchType;
        /// <summary>
        /// Whether this has a value decides which navigation model OpenConditionPageCommand builds.
        /// </summary>
        private int? _measurementConditionId;
        private int _sandboxConditionId;
        private MeasurementConditionModel _sandboxCondition;
        private string _specificationName;

        /// <summary>
        /// Base cleanup runs first. The nested view model is cleaned before its reference is
        /// dropped. Each assignment goes through a setter, so bound views are notified only for
        /// properties that were not already null.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();

            OrderItemInfoViewModel?.Cleanup();
            OrderItemInfoViewModel = null;
            MeasurementCondition = null;
            MeasurementConditionFactors = null;
            MeasurementSetEnvironmentFactors = null;
            DisplayAssetPriorityModel = null;
            SandboxCondition = null;
        }

        public int ServiceOrderItemId
        {
            get => _serviceOrderItemId;
            set
            {
                // Each setter returns early on an unchanged value, so rebinding the same value
                // raises no change notification.
                if(value == _serviceOrderItemId)
                    return;

                _serviceOrderItemId = value;
                RaisePropertyChanged();
            }
        }

        public int MeasurementBatchId
        {
            get => _measurementBatchId;
            set
            {
                if(value == _measurementBatchId)
                    return;

                _measurementBatchId = value;
                RaisePropertyChanged();
            }
        }

        public Sydabex.Core.Lib.Enums.MeasurementBatchType BatchType
        {
            get => _batchType;
            set
            {
                if(value == _batchType)
                    return;

                _batchType = value;
                RaisePropertyChanged();
            }
        }

        public int? MeasurementConditionId
        {
            get => _measurementConditionId;
            set
            {
                // Comparing two nullable ints with == treats null as equal to null and unequal to
                // any number, so a change from 5 to null still notifies.
                if(value == _measurementConditionId)
                    return;
                
                _measurementConditionId = value;
                RaisePropertyChanged();
            }
        }

        public int SandboxConditionId
        {
            get => _sandboxConditionId;
            set
            {
                if(value == _sandboxConditionId)
                    return;

                _sandboxConditionId = value;
                RaisePropertyChanged();
            }
        }

        public MeasurementConditionModel SandboxCondition
        {
            get => _sandboxCondition;
            set
            {
                // The static Equals accepts null on either side. For a class that does not
                // override Equals, it falls back to reference comparison.
                if(Equals(value, _sandboxCondition))
                    return;

                _sandboxCondition = value;
                RaisePropertyChanged();
            }
        }

        public string SpecificationName
        {
            get => _specificationName;
            set
            {
                if(value == _specificationName)
                    return;

                _specificationName = value;
                RaisePropertyChanged();
            }
        }

        public bool MeasurementConditionBlockEnabled
        {
            get => _measurementConditionBlockEnabled;
            set
            {
                if (value == _measurementConditionBlockEnabled) return;

                _measurementConditionBlockEnabled = value;
                OnPropertyChanged();
            }
        }

        public OrderItemInfoViewModel OrderItemInfoViewModel
        {
            get => _orderItemInfoViewModel;
            set
            {
                if (value == _orderItemInfoViewModel) return;

                _orderItemInfoViewModel = value;
                OnPropertyChanged();
            }
        }

        public bool MeasurementConditionExist
        {
            get => _measurementConditionExist;
            set
            {
                if (value == _measurementConditionExist) return;

                _measurementConditionExist = value;
                OnPropertyChanged();
            }
        }

        public bool MeasurementConditionBlockVisible
        {
            get => _measurementConditionBlockVisible;
            set
            {
                if (value == _measurementConditionBlockVisible) return;

                _measurementConditionBlockVisible = value;
                OnPropertyChanged();
            }
        }

        public bool DangerClass
        {
            get => _dangerClass;
            set
            {
                if (value == _dangerClass) return;

                _dangerClass = value;
                OnPropertyChanged();
            }
        }

        public bool? SandboxConditionsExpired
        {
            get => _sandboxConditionsExpired;
            set
            {
                if (value == _sandboxConditionsExpired) return;

                _sandboxConditionsExpired = value;
                OnPropertyChanged();
            }
        }

        public MeasurementConditionModel MeasurementCondition
        {
            get => _measurementCondition;
            set
            {
                // Compared with ==, so a different instance always counts as a change unless the
                // type overloads the operator.
                if (value == _measurementCondition) return;

                _measurementCondition = value;
                OnPropertyChanged();
            }
        }

        public bool IsEvironmentLess
        {
            get => _isEvironmentLess;
            set
            {
                if(value == _isEvironmentLess)
                    return;

                _isEvironmentLess = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<MeasurementConditionFactorDataModel> MeasurementConditionFactors
        {
            get => _measurementConditionFactors;
            set
            {
                if (value == _measurementConditionFactors) return;

                _measurementConditionFactors = value;
                OnPropertyChanged();
            }
        }

        public List<Sydabex.Core.Lib.Enums.EnvironmentFactors> MeasurementSetEnvironmentFactors
        {
            get => _measurementSetEnvironmentFactors;
            set
            {
                // List<T> does not override Equals, so a new list with the same items still raises
                // a notification.
                if(Equals(value, _measurementSetEnvironmentFactors))
                    return;

                _measurementSetEnvironmentFactors = value;
                RaisePropertyChanged();
            }
        }

        public DisplayAssetPriorityDataModel DisplayAssetPriorityModel
        {
            get => _displayAssetPriorityModel;
            set
            {
                if(Equals(value, _displayAssetPriorityModel))
                    return;

                _displayAssetPriorityModel = value;
                RaisePropertyChanged();
            }
        }

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            // The result is used without a null check, so the navigation data must carry an
            // EnvironmentValuesViewNavigationModel or the next line throws.
            var model = navigationData.GetDataOfType<EnvironmentValuesViewNavigationModel>();

            ServiceOrderItemId = model.ServiceOrderItemId;
            BatchType = model.BatchType;
            MeasurementBatchId = model.MeasurementBatchId;
            IsEvironmentLess = model.IsEnvironmentLess;
            // Must be set before LoadMeasurementConditionFactors, which filters against this list.
            MeasurementSetEnvironmentFactors = model.MeasurementSetEnvironmentFactors;
            // The model and its id are kept separately: factor loading reads the model, and
            // OpenConditionPageCommand reads only the id.
            MeasurementCondition = model.MeasurementCondition;
            MeasurementConditionId = model.MeasurementConditionId;
            // The condition block can only be used once a measurement tool is selected.
            MeasurementConditionBlockEnabled = model.MeasurementToolSelected;
            SandboxConditionsExpired = model.SandboxConditionsExpired;
            // SandboxCondition must be assigned before loading factors so empty values can fall
            // back to it.
            SandboxCondition = model.SandboxCondition;

            // The factor block is only filled and made visible when the condition has a factor
            // list. Otherwise MeasurementConditionExist and the block visibility keep their
            // previous values.
            if (MeasurementCondition?.MeasurementConditionFactors != null)
            {
                // Set only in this branch. OpenConditionPageCommand passes it on when it opens a
                // stored condition, so without a factor list it keeps any earlier value.
                DisplayAssetPriorityModel = model.DisplayAssetPriorityModel;
                // The work-started flag decides both whether sandbox values may replace empty ones
                // and whether age counts toward the danger flag.
                LoadMeasurementConditionFactors(MeasurementCondition, model.IsWorkStarted);

                MeasurementConditionExist = true;
                // The visibility is derived from the flag just set to true, so the block is shown
                // only when MeasurementInterfaceUtil allows it.
                MeasurementConditionBlockVisible = MeasurementInterfaceUtil.MeasurementConditionBlockVisible(MeasurementConditionExist);
            }

            // The base initialization runs last, after every property has been set from the
            // navigation model.
            await base.InitializeAsync(navigationData);
        }

        public void LoadMeasurementConditionFactors(MeasurementConditionModel measurementCondition, bool isWorkStarted)
        {
            // With a null condition the existing factor list is left as it is, not cleared.
            if (measurementCondition == null) return;

            // Rows are gathered in a local list, so the bound collection is not touched until
            // every factor has been processed.
            var result = new List<MeasurementConditionFactorDataModel>();

            // The loop throws if the condition's factor list is null. InitializeAsync checks this,
            // but other callers of this public method must as well.
            foreach (var measurementConditionFactor in measurementCondition.MeasurementConditionFactors)
            {
                // Throws if MeasurementSetEnvironmentFactors is null, so InitializeAsync must set
                // it before this runs. Factors outside the measurement set are skipped rather than
                // shown as missing.
                if(!MeasurementSetEnvironmentFactors.Contains(measurementConditionFactor.FactorId)) continue;

                // Takes the first sandbox factor with the same FactorId. The null-conditional
                // operators return null when there is no sandbox condition, no sandbox factor list
                // or no match.
                var sandboxMeasurementConditionFactor =
                    SandboxCondition?.MeasurementConditionFactors?.FirstOrDefault(item =>
                        item.FactorId == measurementConditionFactor.FactorId);

                // Once work has started the measurement's own factor is always used, even if
                // empty. Before that, an empty value falls back to the sandbox factor with the
                // same FactorId, and to the empty original when no sandbox match exists.
                var measurementConditionFactorModel = (isWorkStarted || !measurementConditionFactor.IsEmptyValue()) ? measurementConditionFactor : (sandboxMeasurementConditionFactor ?? measurementConditionFactor);

                // DangerClass is overwritten on every pass, so after the loop the property holds
                // only the last factor's flag. Each row keeps its own flag through the data model.
                // Age counts only before work starts; after that, only an empty value marks
                // danger.
                DangerClass = isWorkStarted
                    ? measurementConditionFactorModel.IsEmptyValue()
                    : MeasurementUtil.IsConditionExpired(measurementConditionFactorModel.LastModifiedOnUtc) || measurementConditionFactorModel.IsEmptyValue();

                // The value, unit and timestamp all come from the chosen factor, so a sandbox
                // fallback shows the sandbox timestamp. For example, before work starts, an empty
                // factor with a sandbox match that MeasurementUtil.IsConditionExpired reports as
                // expired gives a row with the sandbox value and a true flag. After work has
                // started, the same factor gives the empty value and a true flag.
                var dataModel = new MeasurementConditionFactorDataModel(
                    measurementConditionFactorModel.FactorId,
                    measurementConditionFactorModel.Value,
                    measurementConditionFactorModel.UnitOfMeasurement,
                    measurementConditionFactorModel.LastModifiedOnUtc,
                    DangerClass);
                // Skipped factors leave no placeholder, so the row count can be lower than the
                // condition's factor count.
                result.Add(dataModel);
            }

            // The whole collection is replaced in one assignment, so bindings get a single change
            // instead of one per added row.
            MeasurementConditionFactors = result.ToObservableCollection();
        }

        /// <summary>
        /// The command is created on first access and cached in the field, so every binding shares
        /// one instance. The shadow animation is switched off for this navigation.
        /// </summary>
        public SydabexCommand OpenConditionPageCommand =>
            _openConditionPageCommand ?? (_openConditionPageCommand = new SydabexCommand(async () => { await ExecuteAsync( async () =>
            {
                // Without a measurement condition id, the condition page opens in sandbox mode for
                // the batch. With one, it opens that stored condition.
                if (!MeasurementConditionId.HasValue)
                {
                    // The sandbox model has no condition id and no asset priority model. The batch
                    // id is passed both as MeasurementBatchId and as SelectedBatchId.
                    var sandboxNavigationModel = new SandboxConditionNavigationModel
                    {
                        BatchType = BatchType, 
                        IsSandbox = true,
                        MeasurementBatchId = MeasurementBatchId,
                        ServiceOrderItemId = ServiceOrderItemId,
                        SelectedBatchId = MeasurementBatchId
                    };
                    // Both branches open the same ConditionViewModel. Only the navigation model
                    // type and its IsSandbox flag differ.
                    await NavigationService.NavigateToAsync<ConditionViewModel>(sandboxNavigationModel);
                }
                else
                {
                    // Reading .Value cannot throw here, because this branch runs only when
                    // HasValue is true.
                    var conditionNavigationModel = new MeasurementConditionNavigationModel
                        {
                            ServiceOrderItemId = ServiceOrderItemId,
                            IsSandbox = false,
                            MeasurementConditionId = MeasurementConditionId.Value,
                            BatchType = BatchType,
                            DisplayAssetPriorityModel = DisplayAssetPriorityModel,
                            SelectedBatchId = MeasurementBatchId
                        };
                        // DisplayAssetPriorityModel is passed as this view model holds it, which
                        // may be null if InitializeAsync found no factor list.
                        await NavigationService.NavigateToAsync<ConditionViewModel>(conditionNavigationModel);
                }


            }, showShadowAnimation: false); }));
    }
}
