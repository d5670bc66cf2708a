/*
 * Exposes a read-only Text value for controls implementing it.
 */
namespace EvneZo.Interfaces
{
    public interface ICustomControl
    {
        string Text { get; }
    }
}
