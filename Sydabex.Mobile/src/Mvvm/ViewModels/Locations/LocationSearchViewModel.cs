/*
 * Lets the location search screen pass its work on as messages through the shared Messenger
 * instead of acting itself. Saving, quick-create and quick-edit each become a message for
 * whichever listener handles it, and commands bind the view to these sends.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.AppCenter.Analytics;
using Sydabex.Entities;
using Sydabex.Etos;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Services.Data;
using Sydabex.Mobile.Utilities;
using Sydabex.Services;
using System;

using System.Windows.Input;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Locations
{
    public class LocationSearchViewModel : BaseViewModel
    {
        #region Properites
        /// <summary>
        /// The expression body builds a new RelayCommand on each read.
        /// </summary>
        public ICommand SaveCommand => new RelayCommand(Save);
        #endregion

        #region Constructors
        public LocationSearchViewModel()
        {
            OpenLocationQuickCreateCommand = new RelayCommand(OpenLocationQuickCreate);
            // The generic RelayCommand passes the bound LocationSearch item through as the command
            // parameter.
            OpenLocationQuickEditCommand = new RelayCommand<LocationSearch>(OpenLocationQuickEdit);
        }
        #endregion

        #region Methods
        public ICommand OpenLocationQuickCreateCommand { get; set; }
        public ICommand OpenLocationQuickEditCommand { get; set; }

        public void OpenLocationQuickCreate()
        {
            Messenger.Send(new ModalMessage { Type = MessageType.StartLocationQuickCreate });
        }
        public void OpenLocationQuickEdit(LocationSearch location)
        {
            Messenger.Send(new LocationQuickEditEvent { Location = location });
        }



        private void Save()
        {
            // Publishes the current Model as the chosen location for whichever listener handles
            // LocationSearchEvent.
            Messenger.Send(new LocationSearchEvent { Location = Model });
        }



        #endregion



    }
}
