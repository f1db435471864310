/*
 * Runs a popup where a client or vendor signature for a service order is viewed, drawn and saved.
 * InitializeAsync reads the order id and the signature kind from the navigation data and sets the
 * title. LoadDataAsync then fetches any stored signature and exposes it as SignImage, and
 * IsBackGroundImageExists marks that a stored image is on show. While that image is shown,
 * ValidateUserInputCommand wipes new strokes and SaveSignatureCommand uploads nothing, until
 * HideBackgroundImage removes it. On a real save, the pad's PNG goes to the model, an
 * OrderSignatureUpdated message carries the signature kind and signed state, and the popup closes.
 */
using System;
using System.Threading.Tasks;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.Models.Orders;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;
using SignaturePad.Forms;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.OrderItems
{
    public sealed class AddSignaturePopupViewModel : BaseViewModel
    {
        #region Private members

        private SydabexCommand _closePopupCommand;
        private Command<SignaturePadView> _saveSignatureCommand;
        /// <summary>
        /// Stored signature bytes converted for local display; null or empty when the order has no
        /// stored signature.
        /// </summary>
        private byte[] _signImage;
        private Command<SignaturePadView> _hideBackgroundImage;
        /// <summary>
        /// True while a stored signature is shown behind the pad. Both saving and input validation
        /// branch on it.
        /// </summary>
        private bool _isBackGroundImageExists;
        private Command<SignaturePadView> _validateUserInputCommand;
        private bool _isOrderSigned;
        /// <summary>
        /// Localized "signed on" text, built in LoadDataAsync from the stored signing date.
        /// </summary>
        private string _signedOn;
        private string _popupTitle;

        #endregion

        public AddSignaturePopupViewModel()
        {
            // Model has only a getter, so the constructor is the only place it can be set. Every
            // command and load step goes through this one instance.
            Model = new AddSignaturePopupModel();
        }

        private AddSignaturePopupModel Model { get; }

        public string PopupTitle
        {
            get => _popupTitle;
            set
            {
                _popupTitle = value;
                OnPropertyChanged(nameof(PopupTitle));
            }
        }

        #region Lifecycle

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            // The popup expects this navigation model; its order id and signature kind drive every
            // later model call.
            var data = navigationData.GetDataOfType<AddSignaturePopupViewNavigationModel>();

            Model.ServiceOrderId = data.ServiceOrderId;
            Model.IsVendorSignature = data.IsVendorSignature;
            // The title is chosen from the vendor flag: true gives the vendor text and false gives
            // the client text.
            PopupTitle = data.IsVendorSignature ? Resources.Sydabex_Order_AddVendorSignature : Resources.Sydabex_Order_AddClientSignature;
            // The stored signature is loaded and awaited before base initialization runs, so the
            // bound properties hold their values by then.
            await ExecuteAsync(async () => { await LoadDataAsync(); });
            await base.InitializeAsync(navigationData);
        }

        #endregion


        #region Public Properties

        public byte[] SignImage
        {
            get => _signImage;
            set
            {
                _signImage = value;
                OnPropertyChanged(nameof(SignImage));
            }
        }

        public bool IsOrderSigned
        {
            get => _isOrderSigned;
            set
            {
                _isOrderSigned = value;
                OnPropertyChanged(nameof(IsOrderSigned));
            }
        }

        public string SignedOn
        {
            get => _signedOn;
            set
            {
                _signedOn = value;
                OnPropertyChanged(nameof(SignedOn));
            }
        }

        public bool IsBackGroundImageExists
        {
            get => _isBackGroundImageExists;
            set
            {
                _isBackGroundImageExists = value;
                OnPropertyChanged(nameof(IsBackGroundImageExists));
            }
        }
        /// <summary>
        /// Close Popup Command
        /// </summary>
        public SydabexCommand ClosePopupCommand => _closePopupCommand ?? (_closePopupCommand = new SydabexCommand(async () =>
        {
            // Closes without saving anything. Strokes drawn on the pad are discarded.
            await NavigationService.PopPopupAsync(animate: true);
        }));

        /// <summary>
        /// Save Signature command
        /// </summary>
        public Command<SignaturePadView> SaveSignatureCommand => _saveSignatureCommand ?? (_saveSignatureCommand = new Command<SignaturePadView>(async (view) =>
                                                                    {
                                                                        await ExecuteAsync(async () =>
                                                                        {
                                                                            // Takes the whole pad as an uncropped PNG. The using
                                                                            // block disposes the stream before the popup is
                                                                            // closed.
                                                                            using (var stream = await view.GetImageStreamAsync(SignatureImageFormat.Png, shouldCrop: false))
                                                                            { 
                                                                                // When the stored signature is still shown, nothing
                                                                                // is uploaded and no message is sent. The popup is
                                                                                // still closed below.
                                                                                if (!IsBackGroundImageExists)
                                                                                {
                                                                                    await Model.UpdateSignatureAsync(stream);
                                                                                    // The payload is (IsVendorSignature, IsSigned).
                                                                                    // Listeners can tell which signature changed and
                                                                                    // whether the order now counts as signed.
                                                                                    MessagingCenter.Send<BaseViewModel, (bool, bool?)>(this, nameof(MessagingEnum.OrderSignatureUpdated), (Model.IsVendorSignature, (bool?)Model.IsSigned));
                                                                                }
                                                                            }
                                                                                                                                                                        
                                                                            // Runs after the upload branch, whether or not a
                                                                            // signature was saved.
                                                                            await NavigationService.PopPopupAsync(animate: true);
                                                                        });
                                                                    }));

        /// <summary>
        /// Validate user input
        /// </summary>
        public Command<SignaturePadView> ValidateUserInputCommand => _validateUserInputCommand ?? (_validateUserInputCommand = new Command<SignaturePadView>((signaturePad) =>
                                                            {
                                                                // While the stored signature is shown, any stroke
                                                                // the user draws is cleared at once, so it cannot be
                                                                // mixed into the old image.
                                                                if (IsBackGroundImageExists)
                                                                {
                                                                    signaturePad.Clear();
                                                                }
                                                            }));

        /// <summary>
        /// Hide Background image
        /// </summary>
        public Command<SignaturePadView> HideBackgroundImage => _hideBackgroundImage ?? (_hideBackgroundImage = new Command<SignaturePadView>((signaturePad) =>
                                                            {
                                                                // The image is removed and the flag reset before
                                                                // clearing. From then on, input is kept and
                                                                // SaveSignatureCommand uploads the drawing.
                                                                signaturePad.BackgroundImage = null;
                                                                IsBackGroundImageExists = false;
                                                                signaturePad.Clear();
                                                            }));

        #endregion

        #region Private Methods

        private async Task LoadDataAsync()
        {
            // Gets the stored signature view for the order and signature kind already set on the
            // model in InitializeAsync.
            var signatureView = await Model.GetSignImageAsync();

            SignImage = Model.ConvertToLocalSignatureImage(signatureView.Signature);
            // An order counts as signed only when a signing date exists. Signature bytes alone do
            // not mark it as signed.
            IsOrderSigned = signatureView.SignedOn != null;
            // With no date, the null argument is formatted as empty text in the placeholder.
            // Otherwise the date uses the current culture's short date pattern.
            SignedOn = string.Format(Resources.ServiceOrder_SignedOn, signatureView.SignedOn?.ToString("d"));
            // Both a null array and a zero-length array give false. Only real image bytes switch
            // the pad into show-stored-signature mode.
            IsBackGroundImageExists = SignImage != null && SignImage.Length != 0;
        }
        #endregion
    }
}
