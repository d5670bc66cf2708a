using EvneZo.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;

namespace EvneZo.Services
{
    /// <summary>
    /// File, JSON and XML access for the view models. A bare file name in the JSON and temp-file
    /// members means a file in the user's temp folder. The dialogs and "show in folder" come from
    /// the shell's IFileDialogService.
    /// </summary>
    public sealed class FileService : IFileService
    {
        private static readonly JsonSerializerSettings JsonSettings = new()
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        private readonly IFileDialogService dialogs;

        public FileService(IFileDialogService dialogs)
        {
            this.dialogs = dialogs;
        }

        private IFileDialogService Dialogs => dialogs ?? throw new InvalidOperationException("The shell has not handed an IFileDialogService to AppBootstrap.");

        // Text Files //

        public Task<string> ReadTextAsync(string filePath) => File.ReadAllTextAsync(filePath);

        public string ReadText(string filePath, Encoding enc) => File.ReadAllText(filePath, enc);

        public string[] ReadTextLines(string filePath, Encoding enc) => File.ReadAllLines(filePath, enc);

        public void WriteText(string filePath, string text, Encoding enc) => File.WriteAllText(filePath, text, enc);

        // Bytes Files //

        public void WriteBytes(string filePath, byte[] bytes) => File.WriteAllBytes(filePath, bytes);

        // Json //

        public void SaveAsJson<T>(T obj, string fileName = "", string fileFullPath = "")
        {
            File.WriteAllText(GetPath(fileName, fileFullPath), JsonConvert.SerializeObject(obj, JsonSettings));
        }

        /// <summary>The default of T when the file does not exist.</summary>
        public T ReadAsJson<T>(string fileName, string fileFullPath = "")
        {
            string path = GetPath(fileName, fileFullPath);
            if (!File.Exists(path))
            {
                return default;
            }

            return JsonConvert.DeserializeObject<T>(File.ReadAllText(path), JsonSettings);
        }

        public void DeleteTempFile(string fileName, string fileFullPath = "") => File.Delete(GetPath(fileName, fileFullPath));

        public void DeleteFile(string fileName) => File.Delete(fileName);

        // Xml //

        public T DeserializeXml<T>(string xmlFileName, Encoding encoding)
        {
            using var reader = XmlReader.Create(new StreamReader(xmlFileName, encoding), new XmlReaderSettings { CloseInput = true });
            var serializer = new XmlSerializer(typeof(T));
            // A file of another root (the other stock-file version) gives null, so callers can try the next.
            return serializer.CanDeserialize(reader) ? (T)serializer.Deserialize(reader) : default;
        }

        public Task SerializeXml<T>(T content, string filename, XmlWriterSettings settings)
        {
            return Task.Run(() =>
            {
                using XmlWriter writer = XmlWriter.Create(filename, settings);
                new XmlSerializer(typeof(T)).Serialize(writer, content);
            });
        }

        /// <summary>
        /// Writes Documents\EvneZo ERP\empresas.config, the file that 008's LaunchSettings and the
        /// upgrader (003) read: organisation → database file, the service database, and whether
        /// these are full paths or names under Documents\EvneZo ERP\SQLite.
        /// </summary>
        public void ServiceSaveConfig(Dictionary<string, string> organizations, string localServiceDatabase, bool fullpath)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "EvneZo ERP");
            Directory.CreateDirectory(folder);
            string json = System.Text.Json.JsonSerializer.Serialize(new
            {
                Empresas = organizations,
                LocalServiceDatabase = localServiceDatabase,
                Fullpath = fullpath
            });
            File.WriteAllText(Path.Combine(folder, "empresas.config"), json, Encoding.UTF8);
        }

        // Shell //

        public string ChooseFolder(string defaultFolder) => Dialogs.ChooseFolder(defaultFolder);

        public void OpenFileInFolder(string filename) => Dialogs.OpenFileInFolder(filename);

        public string ChooseFile(string folder) => Dialogs.ChooseFile(folder);

        public string ChooseFile(string folder = "", string filter = "", bool checkFileExists = true) => Dialogs.ChooseFile(folder, filter, checkFileExists);

        public IEnumerable<string> ChooseFiles(string folder) => Dialogs.ChooseFiles(folder);

        public string SaveFile(string filter, string filename = "", string title = "Guardar") => Dialogs.SaveFile(filter, filename, title);

        private static string GetPath(string fileName, string fileFullPath)
        {
            return string.IsNullOrWhiteSpace(fileFullPath) ? Path.Combine(Path.GetTempPath(), fileName) : fileFullPath;
        }
    }
}
