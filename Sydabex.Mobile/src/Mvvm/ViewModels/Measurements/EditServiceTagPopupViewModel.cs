/*
 * Edits the service tag and notes of an asset vendor record in a popup. InitializeAsync seeds the
 * tag, the notes and the vendor id from the navigation data, and the view edits the tag and notes
 * through binding. Saving writes both values through IAssetVendorService, broadcasts them as a
 * tuple and closes the popup. Closing discards the edits. Each setter skips notification when the
 * value is unchanged.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Services.Services.Assets.Interfaces;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements
{
    public class EditServiceTagPopupViewModel : BaseViewModel
    {
        private SydabexCommand _closePopupCommand;
        private SydabexCommand _saveChangesCommand;

        private string _serviceNotes;
        private string _serviceTag;
        /// <summary>
        /// The id is nullable, but saving needs it to be set, because SaveChangesCommand reads
        /// .Value.
        /// </summary>
        private int? _assetVendorId;

        public int? AssetVendorId
        {
            get => _assetVendorId;
            set
            {
                if (value == _assetVendorId) return;
                _assetVendorId = value;
                RaisePropertyChanged(nameof(AssetVendorId));
            }
        }

        public string ServiceNotes
        {
            get => _serviceNotes;
            set
            {
                if (value == _serviceNotes) return;
                _serviceNotes = value;
                OnPropertyChanged(nameof(ServiceNotes));
            }
        }

        public string ServiceTag
        {
            get => _serviceTag;
            set
            {
                if (value == _serviceTag) return;
                _serviceTag = value;
                OnPropertyChanged(nameof(ServiceTag));
            }
        }

        public SydabexCommand ClosePopupCommand => _closePopupCommand ?? (_closePopupCommand = new SydabexCommand(async () => await ExecuteAsync(async () =>
        {
            await NavigationService.PopPopupAsync(true, null);
        }, false, false)));

        public SydabexCommand SaveChangesCommand => _saveChangesCommand ?? (_saveChangesCommand = new SydabexCommand(async () => await ExecuteAsync(async () =>
        {
            var assetVendorService = DependencyResolver.Resolve<IAssetVendorService>();
            // AssetVendorId.Value throws when the id is null, so the navigation model must supply
            // one. After a successful update, the tag and notes are broadcast as a (tag, notes)
            // tuple under the ServiceTagUpdated key, before the popup is popped.
            await assetVendorService.UpdateServiceTagNotesAsync(AssetVendorId.Value, ServiceTag, ServiceNotes);

            //send message
            MessagingCenter.Send<BaseViewModel, (string, string)>(this, MessagingEnum.ServiceTagUpdated.ToString("G"), (ServiceTag, ServiceNotes));
            //close popup
            await NavigationService.PopPopupAsync(true, null);
        }, false, false)));

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            var navModel = navigationData.GetDataOfType<EditServiceTagPopupViewNavigationModel>();
            // The tag and notes are assigned through their setters, so the bound fields show the
            // current values when the popup opens.
            ServiceTag = navModel.ServiceTag;
            ServiceNotes = navModel.ServiceNotes;
            AssetVendorId = navModel.AssetVendorId;
            // The base initialization runs after all three values are in place.
            await base.InitializeAsync(navigationData);
        }
    }
}
