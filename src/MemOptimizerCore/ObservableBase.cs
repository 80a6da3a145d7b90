/*
 * Raises PropertyChanged for bindable view models.
 */
using System.ComponentModel;

namespace MemOptimizerCore
{
    public class ObservableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Copied to a local first so the null check and the call see the same delegate.
            var handler = PropertyChanged;
            if (handler == null)
                return;
            handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
