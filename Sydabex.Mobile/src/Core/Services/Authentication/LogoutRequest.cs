/*
 * Holds what a logout needs: an ID token hint, browser display options and the pending logout
 * task.
 */
using IdentityModel.OidcClient;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Core.Services.Authentication
{
	public class LogoutRequest
	{
		public string IdTokenHint { get; set; }
		public bool BrowserDisplayMode { get; set; }
		public string BrowserDisplaySizeHint { get; set; }
		public Task<LogoutResult> Logout { get; set; }
	}
}
