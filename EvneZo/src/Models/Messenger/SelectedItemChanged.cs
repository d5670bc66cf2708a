/*
 * Wraps a selected item of type T in a CommunityToolkit value-changed message, readable through
 * the inherited Value property.
 */
namespace EvneZo.Models.Messenger;

public sealed class SelectedItemChanged<T> : CommunityToolkit.Mvvm.Messaging.Messages.ValueChangedMessage<T>
{
    public SelectedItemChanged(T item) : base(item)
    {
    }
}
