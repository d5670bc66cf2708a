/*
 * Represents a navigation button in the point-of-sale grid, either an action or a page number,
 * with the command run on a short press.
 */
using System.Windows.Input;

namespace EvneZo.Models
{
    public sealed class PosNavigationItem
    {
        public PosNavigationItem() { }

        public PosNavigationItem(PosItemAction action, ICommand shortPressCommand)
        {
            Action = action;
            ShortPressCommand = shortPressCommand;
        }

        public PosNavigationItem(int page, ICommand shortPressCommand)
        {
            Page = page;
            ShortPressCommand = shortPressCommand;
        }

        /// <summary>
        /// Equality compares Page only, ignoring Action and ShortPressCommand. An item built from
        /// an action keeps Page 0, so it equals any other item whose Page is 0.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is PosNavigationItem item
                   && item.Page == this.Page;
        }

        /// <summary>
        /// The hash depends only on Page, matching Equals, so items can act as keys in sets and
        /// dictionaries.
        /// </summary>
        public override int GetHashCode()
        {
            return -1476321530 + Page.GetHashCode();
        }

        public PosItemAction Action { get; set; }

        public int Page { get; set; }

        public ICommand ShortPressCommand { get; set; }
    }
}
