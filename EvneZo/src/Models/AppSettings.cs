using System;
using System.IO;
using EvneZo.Services;

namespace EvneZo.Models
{
    /// <summary>
    /// Definições da aplicação
    /// </summary>
    public sealed class AppSettings
    {
        /// <summary>
        /// Pasta das definições
        /// </summary>
        private static readonly string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "EvneZo ERP", "SQLite");

        /// <summary>
        /// Imagem da aplicação
        /// </summary>
        public string CurrentImage { get; set; }

        /// <summary>
        /// Tema da aplicação
        /// </summary>
        public string AppTheme { get; set; }

        /// <summary>
        /// Caminho de ligação ao servidor local
        /// </summary>
        public string LocalServerConnection { get; set; }

        /// <summary>
        /// Está activo o servidor principal
        /// </summary>
        public bool MainDevice { get; set; }

        /// <summary>
        /// Mostar janela do servidor local
        /// </summary>
        public bool ShowLocalServerOutput { get; set; }

        /// <summary>
        /// Retornar as definições
        /// </summary>
        public static AppSettings GetAppSettings()
        {
            // Any failure here, such as an unreadable file, bad JSON or a folder that can't be
            // created, is swallowed and falls through to the defaults.
            try
            {
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
                string filePath = Path.Combine(folder, "app.appsettings");
                if (File.Exists(filePath))
                {
                    string raw = File.ReadAllText(filePath);
                    AppSettings settings = JsonConverter.Deserialize<AppSettings>(raw);
                    if (settings != null)
                        return settings;
                }
            }
            catch
            {
                // Do Nothing
            }
            // Reached when the file is missing, deserialises to null or fails to load. The
            // defaults then overwrite the file, so a corrupt file is replaced rather than kept.
            AppSettings def = new AppSettings();
            // This write is outside the try, so a failure here reaches the caller.
            SaveAppSettings(def);
            return def;
        }

        /// <summary>
        /// Grava as definições
        /// </summary>
        /// <param name="settings"></param>
        public static void SaveAppSettings(AppSettings settings)
        {
            // Does not create the folder; GetAppSettings does that first.
            File.WriteAllText(Path.Combine(folder, "app.appsettings"), JsonConverter.Serialize(settings));
        }
    }
}
