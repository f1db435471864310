/*
 * Base for observable models. OnPropertyChanged passes the calling member's name to the MVVM Light
 * change notification. Dispose runs the overridable Dispose(true) hook once, then suppresses
 * finalization.
 */
using System;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight;

namespace Sydabex.Mobile.Mvvm.Models
{
    public class BaseModel : ObservableObject, IDisposable
    {
        protected bool _disposedValue;

        /// <summary>
        /// Notify view models when properties have changed...
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (propertyName == null) return;

            RaisePropertyChanged(propertyName);
        }

        public void Dispose()
        {
            if (_disposedValue) return;
            
            Dispose(true);
            GC.SuppressFinalize(this);
            // This is set only after the hook returns, so if an override throws, the flag stays
            // false and a later Dispose call runs the hook again.
            _disposedValue = true;
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
