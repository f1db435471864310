/*
 * Holds what a specification picker shows and returns: the specification type, its id and count,
 * the source, group, title and subtitle texts, and two apply options, each raising a change
 * notification only when its value changes. The type and the force option also drive the apply
 * button label. Each time either of them changes, SetApplyButtonTitle recomputes the label and
 * announces it, while ApplyFit leaves the label alone.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.DataModels;

namespace Sydabex.Mobile.Mvvm.DataModels.Measurements
{
    public class SelectSpecificationDataModel : BaseDataModel
    {
        #region Properties

        /// <summary>
        /// Holds the enum's zero value until assigned; the first assignment of a different value
        /// also rebuilds the label.
        /// </summary>
        private SelectSpecificationType _specificationType;

        public SelectSpecificationType SpecificationType
        {
            get => _specificationType;
            set
            {
                if (value == _specificationType)
                {
                    return;
                }

                _specificationType = value;
                OnPropertyChanged(nameof(SpecificationType));
                // Runs after the notification for the type itself, so the label always reflects
                // the new type.
                SetApplyButtonTitle();
            }
        }

        private int _id;

        public int Id
        {
            get => _id;

            set
            {
                if (value == _id)
                {
                    return;
                }

                _id = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        private int _specificationCount;

        public int SpecificationCount
        {
            get => _specificationCount;

            set
            {
                if (value == _specificationCount)
                {
                    return;
                }

                _specificationCount = value;
                OnPropertyChanged(nameof(SpecificationCount));
            }
        }

        private string _source;

        public string Source
        {
            get => _source;

            set
            {
                // String == compares contents, so assigning an equal string held in a different
                // instance raises no notification.
                if (value == _source)
                {
                    return;
                }

                _source = value;
                OnPropertyChanged(nameof(Source));
            }
        }

        private string _group;

        public string Group
        {
            get => _group;

            set
            {
                if (value == _group)
                {
                    return;
                }

                _group = value;
                OnPropertyChanged(nameof(Group));
            }
        }

        private string _title;

        public string Title
        {
            get => _title;

            set
            {
                if (value == _title)
                {
                    return;
                }

                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        private string _subtitle;

        public string Subtitle
        {
            get => _subtitle;

            set
            {
                if (value == _subtitle)
                {
                    return;
                }

                _subtitle = value;
                OnPropertyChanged(nameof(Subtitle));
            }
        }

        private bool _applyForce;

        public bool ApplyForce
        {
            get => _applyForce;

            set
            {
                if (value == _applyForce)
                {
                    return;
                }

                _applyForce = value;
                OnPropertyChanged(nameof(ApplyForce));
                // Force and type together decide the label, so a change to either one has to
                // rebuild it.
                SetApplyButtonTitle();
            }
        }

        private bool _applyFit;
        public bool ApplyFit
        {
            get => _applyFit;

            set
            {
                if (value == _applyFit)
                {
                    return;
                }

                _applyFit = value;
                OnPropertyChanged(nameof(ApplyFit));
            }
        }

        /// <summary>
        /// This is a plain auto-property. SetApplyButtonTitle raises the change notification for it
        /// each time it rebuilds the label, so a bound view shows the new label.
        /// </summary>
        public string ApplyButtonTitle { get; set; }

        /// <summary>
        /// Until SpecificationType or ApplyForce first changes, ApplyButtonTitle keeps its default
        /// null. Either condition is enough for the force label: ApplyForce false with type
        /// AddForce still gives Common_Force, and only ApplyForce false with any other type gives
        /// Common_Select.
        /// </summary>
        void SetApplyButtonTitle()
        {
            ApplyButtonTitle = ApplyForce || SpecificationType == SelectSpecificationType.AddForce ?
                        Resources.Common_Force :
                        Resources.Common_Select;
            OnPropertyChanged(nameof(ApplyButtonTitle));
        }

        #endregion
    }
}
