/*
 * Pairs a header text with a list of string and flag pairs, and raises OnPropertyChanged when
 * either one is replaced.
 */
using System.Collections.Generic;

namespace Sydabex.Mobile.DataModels
{
    public class DisplayAssetPriorityDataModel : BaseDataModel
    {
        /// <summary>
        /// Names of the asset fields that the priority keys can list.
        /// </summary>
        public const string SerialNumber = nameof(SerialNumber);
        /// <summary>
        /// nameof makes each constant's value equal to its own name, so AssetTag is "AssetTag".
        /// </summary>
        public const string AssetTag = nameof(AssetTag);
        public const string AssetUser = nameof(AssetUser);
        public const string LegacyIdentifier = nameof(LegacyIdentifier);
        public const string EquipmentId = nameof(EquipmentId);

        private string _header;
        private List<KeyValuePair<string, bool> > _keys;

        public string Header
        {
            get { return _header; }
            set
            {
                if (value == _header)
                    return;

                _header = value;
                OnPropertyChanged();
            }
        }

        public List<KeyValuePair<string, bool>> Keys
        {
            get { return _keys; }
            set
            {
                // List does not override Equals, so this is reference equality: assigning a new
                // list with the same contents notifies, while editing the current list in place
                // does not.
                if (Equals(value, _keys))
                    return;

                _keys = value;
                OnPropertyChanged();
            }
        }
    }
}
