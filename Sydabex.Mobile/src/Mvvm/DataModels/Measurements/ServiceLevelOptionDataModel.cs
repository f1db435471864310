/*
 * Turns one service option's raw values into display-ready state: an id, a name, the availability,
 * descriptive text, a price string and a checked flag, each raising a change notification only
 * when its value changes. All derivation happens in the constructor, which picks one of three
 * kinds of price text and sets the starting check state from availability. Later changes go
 * straight through the setters with no recomputation.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Utils;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.DataModels;

namespace Sydabex.Mobile.Mvvm.DataModels.Measurements
{
    public sealed class ServiceLevelOptionDataModel : BaseDataModel
    {
        #region Public Methods

        public ServiceLevelOptionDataModel(int? serviceOptionId, ServiceTaskAvailability availability,
            string serviceOptionName, string textValue, decimal? price, int currencyId, bool isHourlyPricing,
            bool priceByAttribute, bool priceAttributeNamePresent)
        {
            // A missing option id is stored as 0, because the property is a non-nullable int.
            ServiceOptionId = serviceOptionId ?? 0;
            Availability = availability;
            ServiceOptionName = serviceOptionName;
            TextValue = textValue;

            // Attribute-based pricing ignores the price, the currency and the hourly flag. The
            // text is TBD when an attribute name is present, and NA otherwise.
            if (priceByAttribute)
            {
                Price = priceAttributeNamePresent ? Resources.Common_TBD : Resources.Common_NA;
                // The early return skips the check-state step, so on this path IsChecked stays
                // false even when availability is Yes.
                return;
            }

            if (price == null)
            {
                // No amount gives an empty text rather than a zero price.
                Price = string.Empty;
            }
            else
            {
                // Hourly pricing appends the per-hour suffix to the text that
                // CurrencyUtil.CurrencyLocalize returns for the same amount and currency id.
                Price = isHourlyPricing
                    ? CurrencyUtil.CurrencyLocalize(price, currencyId) + Resources.Common_SlashHour
                    : CurrencyUtil.CurrencyLocalize(price, currencyId);
            }

            // Preselects the option only when availability is exactly Yes; every other
            // availability value leaves it unchecked.
            IsChecked = availability == ServiceTaskAvailability.Yes;
        }

        #endregion

        #region Properties

        private int _serviceOptionId;

        public int ServiceOptionId
        {
            get => _serviceOptionId;

            set
            {
                if (value == _serviceOptionId)
                {
                    return;
                }

                _serviceOptionId = value;
                OnPropertyChanged(nameof(ServiceOptionId));
            }
        }

        /// <summary>
        /// The constructor never sets this, so it starts false until a caller changes it.
        /// </summary>
        private bool _isDisabled;

        public bool IsDisabled
        {
            get => _isDisabled;

            set
            {
                if (value == _isDisabled)
                {
                    return;
                }

                _isDisabled = value;
                OnPropertyChanged(nameof(IsDisabled));
            }
        }

        private string _serviceOptionName;

        public string ServiceOptionName
        {
            get => _serviceOptionName;

            set
            {
                if (value == _serviceOptionName)
                {
                    return;
                }

                _serviceOptionName = value;
                OnPropertyChanged(nameof(ServiceOptionName));
            }
        }

        private ServiceTaskAvailability _availability;

        public ServiceTaskAvailability Availability
        {
            get => _availability;

            set
            {
                if (value == _availability)
                {
                    return;
                }

                _availability = value;
                OnPropertyChanged(nameof(Availability));
            }
        }

        private string _textValue;

        public string TextValue
        {
            get => _textValue;

            set
            {
                if (value == _textValue)
                {
                    return;
                }

                _textValue = value;
                OnPropertyChanged(nameof(TextValue));
            }
        }

        private string _price;

        public string Price
        {
            get => _price;

            set
            {
                if (value == _price)
                {
                    return;
                }

                _price = value;
                OnPropertyChanged(nameof(Price));
            }
        }

        private bool _isChecked;

        public bool IsChecked
        {
            get => _isChecked;

            set
            {
                if (value == _isChecked)
                {
                    return;
                }

                _isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
            }
        }
        #endregion
    }
}
