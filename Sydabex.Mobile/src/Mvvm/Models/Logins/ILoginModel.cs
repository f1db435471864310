using System.Threading.Tasks;

namespace Sydabex.Mobile.Mvvm.Models.Logins
{
    /// <summary>
    /// One way of signing in (online against the server, offline against the local users).
    /// </summary>
    public interface ILoginModel
    {
        Task<DomainListModel> GetDomainsAsync(string username, string password);

        Task<AuthorizeModel> AuthorizeAsync(string username, string password, string domain = null);
    }
}
