/*
 * Reads and writes plain clipboard text asynchronously.
 */
namespace EvneZo.Interfaces
{
    public interface IClipboardService
    {
        Task SetTextAsync(string text);
        Task<string> GetTextAsync();
    }
}
