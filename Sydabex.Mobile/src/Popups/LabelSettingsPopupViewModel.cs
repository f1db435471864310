/*
 * Drives the label settings popup. Its command asks the model to apply a starting position, then
 * sends a SetStartingPosition popup message only when both row and column pass validation.
 */
using Sydabex.Mobile.Mvvm.ViewModels.Popups;
using Sydabex.Mobile.UserControl.Geometry;
using System.Windows.Input;
using Xamarin.Forms;

namespace Sydabex.Mobile.Popups
{

    public class LabelSettingsPopupViewModel : PopupBaseViewModel
    {
        #region Properties

        public ICommand SetStartingPositionCommand { get; set; }

        #endregion

        #region Constructors

        public LabelSettingsPopupViewModel(LabelSettingsModel model)
        {
            Model = model;

            SetStartingPositionCommand = new Command(SetStartingPosition);

        }

        #endregion
        #region Methods

        public void SetStartingPosition()
        {
            Model.SetStartingPosition();

            // An error on either StartRow or StartColumn suppresses the message, so listeners only
            // hear of a position that passed the model's checks.
            if (!Model.StartRow.IsError && !Model.StartColumn.IsError)
            {
                Messenger.Send(new PopupMessage { Type = MessageType.SetStartingPosition });
            }
        }
        #endregion



    }
}
