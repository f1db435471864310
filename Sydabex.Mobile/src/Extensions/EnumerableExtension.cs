/*
 * Copies a sequence into a new ObservableCollection for binding; a null sequence makes the
 * constructor throw ArgumentNullException.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Sydabex.Mobile.Extensions 
{
    public static class EnumerableExtension
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> items)
        {
            return new ObservableCollection<T>(items);
        }
    }
}
