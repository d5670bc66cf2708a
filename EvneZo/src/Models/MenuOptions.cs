/*
 * Describes a menu option as display text, an icon, and a command with the parameter passed to it.
 */
namespace EvneZo.Models
{
    using EvneZo.Icons;
    using System.Windows.Input;

    public sealed class MenuOptions
    {
        public string Text { get; set; }

        public PackIconMaterialKind Icon { get; set; }

        public object CommandParameter { get; set; }

        public ICommand Command { get; set; }
    }
}
