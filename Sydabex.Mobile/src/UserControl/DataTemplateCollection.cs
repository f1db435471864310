/*
 * Holds template wrappers in an observable list that notifies listeners of changes.
 */
using System.Collections.ObjectModel;

namespace Sydabex.Mobile.UserControl
{
    public class DataTemplateCollection : ObservableCollection<IDataTemplateWrapper>
    {
    }
}
