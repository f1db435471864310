/*
 * Result of a domain lookup: either the matching companies, or an error flag with a message.
 */
using System.Collections.ObjectModel;

namespace Sydabex.Mobile.Mvvm.Models.Logins
{
    public class DomainListModel
    {
        public ObservableCollection<CompanyDomainModel> DomainModels { get; set; }
        public bool IsError { get; set; }
        public string ErrorString { get; set; }    
    }
}
