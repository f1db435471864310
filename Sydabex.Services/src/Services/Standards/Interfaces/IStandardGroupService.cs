/*
 * Declares one awaitable call that takes no arguments and returns a list of StandardGroupNameView
 * items.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Data.Views.Standards;

namespace Sydabex.Services.Services.Standards.Interfaces
{
	public interface IStandardGroupService
	{
		Task<List<StandardGroupNameView>> GetStandardGroupNameViewAsync();
	}
}
