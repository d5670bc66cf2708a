using System;
using EvneZo.MVVM;

namespace EvneZo.Models
{
    /// <summary>
    /// Wraps an item of a check list: IsChecked notifies the view and raises CheckedChanged with
    /// this wrapper when it changes.
    /// </summary>
    public sealed class SelectionHelpers<T> : NotifyPropertyChanged
    {
        private bool isChecked;

        public T Object { get; set; }

        public bool IsChecked
        {
            get => isChecked;
            set
            {
                if (SetProperty(ref isChecked, value))
                {
                    CheckedChanged?.Invoke(this);
                }
            }
        }

        public event Action<SelectionHelpers<T>> CheckedChanged;
    }
}
