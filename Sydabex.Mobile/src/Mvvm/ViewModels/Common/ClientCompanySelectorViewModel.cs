/*
 * Backs a popup that lists client companies and, when one is picked, creates a new work order for
 * it. On initialization the model loads the customer list before the base initialization runs.
 * Search and selection are commands that hand their work to the model. Selecting a company creates
 * the order, broadcasts the new order id and an updated flag through MessagingCenter, then closes
 * the popup.
 */
using System.Threading.Tasks;
using Sydabex.Data.Views.Companies;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.Models.Companies;
using Sydabex.Mobile.NavigationServices;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Common
{
    public class ClientCompanySelectorViewModel : BaseViewModel
    {
        #region Attribs
        private ClientCompanySelectorModel _model;
        #endregion

        #region Commands
        private SydabexCommand _searchCustomerCommand;

        private Command<ClientCompanyView> _clientCompanySelectedCommand;

        #endregion
        #region Constructors and Destructors
        public ClientCompanySelectorViewModel()
        {
            Model = new ClientCompanySelectorModel();
        }

        public override void Cleanup()
        {
            base.Cleanup();
            // The model is disposed after base cleanup; the null check is needed because the
            // setter accepts null.
            Model?.Dispose();
        }
        #endregion

        #region Properties
        public ClientCompanySelectorModel Model
        {
            get => _model;
            set
            {
                // Setting the same instance again does nothing, so bound views get no needless
                // change notification.
                if (value == _model) return;
                _model = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region Methods
        #region Base overrides
        public override async Task InitializeAsync(INavigationData navigationData)
        {
            await ExecuteAsync(Model.LoadCustomerListAsync, false);
            await base.InitializeAsync(navigationData);
        }
        #endregion
        #endregion

        #region Commands
        /// <summary>
        /// Built on first access and cached in the field, so every binding reuses one command
        /// instance.
        /// </summary>
        public SydabexCommand SearchCustomerCommand =>
            _searchCustomerCommand ?? (_searchCustomerCommand = new SydabexCommand(() =>
            {
                Execute(Model.SearchClient);
            }));

        public Command<ClientCompanyView> ClientCompanySelectedCommand =>
            _clientCompanySelectedCommand ?? (_clientCompanySelectedCommand = new Command<ClientCompanyView>(async companyView =>
                             {
                                 await ExecuteAsync(async () =>
                                 {
                                     // The id returned here is what is published below as the
                                     // selected service order.
                                     var newSoId = await Model.CreateNewWorkOrderAsync(companyView.ClientCompanyId);
                                     MessagingCenter.Send<BaseViewModel, int>(
                                         this, MessagingEnum.ServiceOrderSelected.ToString("G"), newSoId);

                                     MessagingCenter.Send<BaseViewModel, bool>(
                                         this, MessagingEnum.ServiceOrdersUpdated.ToString("G"), true);

                                     // The popup closes only after both messages are sent; if an
                                     // earlier step in this delegate throws, this line is not
                                     // reached.
                                     await NavigationService.PopPopupAsync();
                                 },false);
                             }));

        #endregion
    }
}
