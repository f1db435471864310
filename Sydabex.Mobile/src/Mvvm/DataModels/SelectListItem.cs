/*
 * A generic text and value pair for pick lists that notifies through BaseDataModel on every
 * assignment of Text or Value, even when the new value equals the old one.
 */
using Sydabex.Mobile.DataModels;

namespace Sydabex.Mobile.Mvvm.DataModels
{
    public class SelectListItem<TText, TValue> : BaseDataModel
    {
        private TText _text;
        public TText Text
        {
            get => _text;
            set
            {
                _text = value;
                OnPropertyChanged(nameof(Text));
            }
        }

        private TValue _value;
        public TValue Value
        {
            get => _value;
            set
            {
                _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }
    }
}
