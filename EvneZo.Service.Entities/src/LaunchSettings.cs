using System;

using System.Collections.Generic;
using System.Text;

using System.Text.Json;

using System.IO;

namespace EvneZo.Service.Entities
{
    public class LaunchSettings
    {
        /// <summary>
        /// Coloquiales para indicar la base de datos local
        /// </summary>
        public Dictionary<string, string> Empresas { get; set; }

        /// <summary>
        /// Nombre del fichero de BD SQLite con los datos del servicio (usuarios, dispositivos, ...)
        /// </summary>
        public string LocalServiceDatabase { get; set; }

        /// <summary>
        /// Si es true, Empresas[i] y localServiceDatabase son paths anbsolutos
        /// Si es false, sin son solo nombres de fichero y se guardan relativos a la carpeta EvneZo ERP del usuario
        /// </summary>
        public bool Fullpath { get; set; }

        public string BaseFolder { get; set; }


        /// <summary>
        /// Busca el fichero de configuración gr
        /// </summary>
        public static LaunchSettings GetConfig()
        {

            // Yields null when no config file exists, because File.Exists(null) is false.
            string path = GetConfigPath();
            if (File.Exists(path))
            {
                string json = File.ReadAllText(path, Encoding.UTF8);
                // Default serializer options, so JSON property names must match the property names
                // exactly, including case.
                return JsonSerializer.Deserialize<LaunchSettings>(json);
            }
            return null;


        }

        /// <summary>
        /// Only overwrites a file that GetConfigPath already found. With neither file present, the
        /// path is null and WriteAllText throws.
        /// </summary>
        public static void SaveConfig(LaunchSettings config)
        {
            string path = GetConfigPath();
            string json = JsonSerializer.Serialize(config);
            File.WriteAllText(path, json, Encoding.UTF8);
        }




        /// <summary>
        /// Devuelve el path completo a la base de datos que se debe de usar en el servidor de una organización
        /// La misma que se debe de usar en la app local para crear la cadena de conexión a la base de datos
        /// Si está configurado esto desde el fichero de configuración, controla si es path completo o no.
        /// En otro caso lo calcula a partir de MYDocuments.
        /// </summary>
        public string GetOrganizationDatabasePath(string org)
        {
            // Returns null for a blank org, a missing Empresas map, or an unknown key. Keys match
            // case-sensitively.
            if ((!string.IsNullOrWhiteSpace(org)) && (this.Empresas != null) &&
                (Empresas.TryGetValue(org, out string local)))
            {
                if (this.Fullpath)
                {
                    return local;
                }
                else
                {
                    // obtener el Path
                    string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                    // For example, "a.db" becomes Documents\EvneZo ERP\SQLite\a.db.
                    return Path.Combine(path, "EvneZo ERP", "SQLite", local);
                }
            }
            return null;
        }


        public string GetServiceDatabasePath()
        {
            // Returns null for a blank name. Fullpath applies here exactly as for company
            // databases.
            if (!string.IsNullOrWhiteSpace(this.LocalServiceDatabase))
            {
                if (this.Fullpath)
                {
                    return this.LocalServiceDatabase;
                }
                else
                {
                    // obtener el Path
                    string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                    return Path.Combine(path, "EvneZo ERP", "SQLite", this.LocalServiceDatabase);
                }
            }
            return null;
        }




        /// <summary>
        /// The Documents location takes precedence over the drive-root file. Returns null when
        /// neither exists.
        /// </summary>
        static string GetConfigPath()
        {
            // por defecto
            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            string fileToFind = Path.Combine(path, "EvneZo ERP", "empresas.config");
            if (File.Exists(fileToFind))
            {
                return fileToFind;
            }

            // Fallback for when the per-user file is missing. Note that this file name differs
            // from the Documents one.
            fileToFind = Path.Combine(@"c:\", "evnezo_empresas.config");
            if (File.Exists(fileToFind))
            {
                return fileToFind;
            }
            return null;

        }
    }
}
