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
        /// The defaults of LocalSettings when nothing has been saved yet.
        /// </summary>
        public LocalSettings GetLocalSettings()
        {
            lock (sync)
            {
                if (!File.Exists(filePath))
                {
                    return new LocalSettings();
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
