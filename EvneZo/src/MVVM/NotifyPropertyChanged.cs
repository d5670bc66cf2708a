/*
 * Base class for bindable objects. SetProperty writes a backing field and raises PropertyChanged
 * only when the new value differs, so repeated assignments of the same value stay silent.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace EvneZo.MVVM
{
    public class NotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;
        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string? propertyName = null)
        {
            // The static object.Equals treats two nulls as equal. Reference types without an
            // Equals override compare by reference.
            if (Equals(storage, value))
            {
                return false;
            }
            storage = value;
            // The property name comes from CallerMemberName, so a setter calling SetProperty
            // reports its own name.
            OnPropertyChanged(propertyName);
            return true;
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
