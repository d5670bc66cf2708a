/*
 * Bindable cash drawer setting: Name and OpenSequence are set through the base SetProperty, while
 * Id is a plain auto-property that bypasses it.
 */
using EvneZo.MVVM;

namespace EvneZo.Models
{
    public sealed class CashDrawer : NotifyPropertyChanged
    {
        string name;
        string openSequence;

        public int Id { get; set; }

        public string Name
        {
            get { return this.name; }
            set { this.SetProperty(ref name, value, nameof(Name)); }
        }

        public string OpenSequence
        {
            get { return this.openSequence; }
            set { this.SetProperty(ref openSequence, value, nameof(OpenSequence)); }
        }
    }
}
