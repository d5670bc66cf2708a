/*
 * Declares async loading of the main menu items, with a settable ForceReload flag.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using EvneZo.Models;

namespace EvneZo.Interfaces
{
    public interface IMenuCache
    {
        bool ForceReload { get; set; }
        Task<ObservableCollection<MenuDataItem>> GetMainMenuAsync();
    }
}
