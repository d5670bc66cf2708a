/*
 * Builds the main menu from an embedded JSON resource, keeping only entries the current user may
 * open. MenuDataItem is both the JSON shape and the item shown. MainDataSource holds one static
 * collection that every caller shares. GetMenuAsync decodes the resource, deserializes it on a
 * worker task, and refills that collection with translated copies of the permitted entries.
 * ResetMenu empties the same collection. Because of this, a reload or reset also changes any list
 * a caller already holds.
 */
using EvneZo.Interfaces;
using EvneZo.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using EvneZo.Icons;
using Newtonsoft.Json;
using System.Windows.Input;

namespace EvneZo.Models
{
    /// <summary>
    /// Generic item data model.
    /// </summary>
    public sealed class MenuDataItem
    {
        public MenuDataItem()
        {

        }

        public MenuDataItem(string titleGroup, string uniqueId, string title, string subtitle, string imagePath, string description)
        {
            this.TitleGroup = titleGroup;
            this.UniqueId = uniqueId;
            this.Title = title;
            this.Subtitle = subtitle;
            this.Description = description;
            this.ImagePath = imagePath;
        }

        public int Id { get; set; }

        public string TitleGroup { get; set; }

        public string UniqueId { get; set; }

        public string Title { get; set; }

        public string Subtitle { get; set; }

        public string Description { get; set; }

        public string ImagePath { get; set; }

        public bool IsRequired { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public ICommand Command { get; set; }

        public override string ToString()
        {
            return Title;
        }
    }

    /// <summary>
    /// One static instance for the whole process, so every call to GetMenuAsync or ResetMenu works
    /// on the same menuItems collection.
    /// </summary>
    public sealed class MainDataSource
    {
        private static readonly MainDataSource _sampleDataSource = new MainDataSource();
        private readonly ObservableCollection<MenuDataItem> menuItems = new ObservableCollection<MenuDataItem>();

        /// <summary>
        /// Lê os menus do ficheiro e devolve a lista de menus permitidos ao utilizador
        /// </summary>
        public static async Task<ObservableCollection<MenuDataItem>> GetMenuAsync(ICacheService cacheService)
        {
            // Returns the shared collection itself, not a copy, after refilling it from the
            // resource.
            await _sampleDataSource.GetMenuFromFileAsync(cacheService);
            return _sampleDataSource.menuItems;
        }

        /// <summary>
        /// Limpa os menus para forçar ler os menus do ficheiro
        /// </summary>
        public static void ResetMenu()
        {
            _sampleDataSource.menuItems.Clear();
        }

        /// <summary>
        /// Le os menus do ficheiro
        /// </summary>
        private async Task GetMenuFromFileAsync(ICacheService cacheService)
        {
            try
            {
                // The MainMenu resource bytes are read as UTF-8 text; an empty result skips
                // loading and leaves the current items as they are.
                var menu = Encoding.UTF8.GetString(Properties.Resources.MainMenu);

                if (!string.IsNullOrEmpty(menu))
                {
                    // Deserialization runs on a task started by the factory, and its continuation
                    // then fills the collection.
                    var list = await Task.Factory.StartNew(() =>
                    {
                        return JsonConvert.DeserializeObject<IEnumerable<MenuDataItem>>(menu);
                    });

                    // The list is cleared only when the JSON gives at least one entry, so a null
                    // or empty result keeps the previous menu.
                    if (list != null && list.Any())
                    {
                        menuItems.Clear();

                        foreach (var menuItem in list)
                        {
                            // Admin ou permissão para o menu
                            if (cacheService.IsUserAdmin || cacheService.HavePermission((AppModule)menuItem.Id))
                            {
                                // The entry Id is cast to AppModule for the permission check. The
                                // new item is built only from group, unique id, title, subtitle,
                                // image path and description. Id, IsRequired, Width, Height and
                                // Command therefore stay at their defaults.
                                menuItems.Add(new MenuDataItem(Resources.Strings.Languages.GetTranslation(menuItem.TitleGroup),
                                                                menuItem.UniqueId,
                                                                Resources.Strings.Languages.GetTranslation(menuItem.Title),
                                                                Resources.Strings.Languages.GetTranslation(menuItem.Subtitle),
                                                                menuItem.ImagePath,
                                                                Resources.Strings.Languages.GetTranslation(menuItem.Description)));
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }

}
