using EvneZo.Interfaces;
using EvneZo.Models;
using Newtonsoft.Json;
using System;
using System.IO;

namespace EvneZo.Services
{
    /// <summary>
    /// Keeps LocalSettings as JSON in localsettings.json under the user's EvneZo ERP folder
    /// (Documents\EvneZo ERP). Every Get reads the file, so callers that change a copy must Save it.
    /// </summary>
    public sealed class LocalSettingsManager : ILocalSettingsManager
    {
        public const string FileName = "localsettings.json";

        private readonly string folder;
        private readonly string filePath;
        private readonly object sync = new();

        public LocalSettingsManager()
            : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "EvneZo ERP"))
        {
        }

        public LocalSettingsManager(string folder)
        {
            this.folder = folder;
            filePath = Path.Combine(folder, FileName);
        }

        /// <summary>
        /// The defaults of LocalSettings when nothing has been saved yet; they are saved then, so
        /// the device's code made with them is kept.
        /// </summary>
        public LocalSettings GetLocalSettings()
        {
            lock (sync)
            {
                if (!File.Exists(filePath))
                {
                    var created = new LocalSettings();
                    SaveLocalSettings(created);
                    return created;
                }

                return JsonConvert.DeserializeObject<LocalSettings>(File.ReadAllText(filePath)) ?? new LocalSettings();
            }
        }

        public void SaveLocalSettings(LocalSettings localSettings)
        {
            ArgumentNullException.ThrowIfNull(localSettings);
            lock (sync)
            {
                Directory.CreateDirectory(folder);
                File.WriteAllText(filePath, JsonConvert.SerializeObject(localSettings, Formatting.Indented));
            }
        }
    }
}
