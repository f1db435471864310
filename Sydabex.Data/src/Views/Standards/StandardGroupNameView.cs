/*
 * Query row holding only a standard group's name.
 */
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Standards
{
    public class StandardGroupNameView: IQueryView
    {
        public string StandardGroupName { get; set; }
    }
}
