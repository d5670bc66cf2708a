/*
 * Keeps the main menu collection in memory after the first load and returns that same instance on
 * later calls. It reloads through MainDataSource when nothing is cached, the cached collection is
 * empty, or ForceReload is set. ForceReload is cleared after every call, so setting it causes
 * exactly one reload.
 */
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using EvneZo.Interfaces;
using EvneZo.Models;

namespace EvneZo.Services
{
    public sealed class MenuCache : IMenuCache
    {
        private readonly ICacheService cacheService;
        #region Fields
        private ObservableCollection<MenuDataItem> groups;
        #endregion

        #region Constructors
        public MenuCache(ICacheService cacheService)
        {
            this.cacheService = cacheService;
        }
        #endregion

        #region Properties
        public bool ForceReload { get; set; }
        #endregion

        #region Methods
        public async Task<ObservableCollection<MenuDataItem>> GetMainMenuAsync()
        {
            if (groups == null || groups.Count == 0 || ForceReload)
            {
                // ConfigureAwait(false) lets the rest of the method, including the assignment to
                // groups, run off the caller's context.
                var tempGroups = await MainDataSource.GetMenuAsync(cacheService).ConfigureAwait(false);
                groups = tempGroups;
            }

            ForceReload = false;

            return groups;
        }
        #endregion
    }
}
