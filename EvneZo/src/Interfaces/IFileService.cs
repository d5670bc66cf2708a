/*
 * Declares file helpers for reading and writing text and bytes, saving and loading JSON, XML
 * serialization, file and folder dialogs, deletion and saving a service configuration.
 */
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Xml;

namespace EvneZo.Interfaces
{
    public interface IFileService
    {
        // Text Files //

        Task<string> ReadTextAsync(string filePath);

        /// <summary>
        /// Unlike ReadTextAsync above, the synchronous reads take an explicit Encoding.
        /// </summary>
        string ReadText(string filePath, Encoding enc);

        string[] ReadTextLines(string filePath, Encoding enc);

        void WriteText(string filePath, string text, Encoding enc);

        // Bytes Files //

        void WriteBytes(string filePath, byte[] bytes);

        // Json //

        void SaveAsJson<T>(T obj, 
                           string fileName = "", 
                           string fileFullPath = "");

        /// <summary>
        /// Takes the same name and optional full path parameters as SaveAsJson.
        /// </summary>
        T ReadAsJson<T>(string fileName, 
                        string fileFullPath = "");

        string ChooseFolder(string defaultFolder);

        void OpenFileInFolder(string filename);

        // File Dialog //

        string ChooseFile(string folder);

        /// <summary>
        /// ChooseFile("x") binds to the one-parameter overload above, because C# prefers a
        /// candidate that needs no defaulted optional arguments. This overload is used for a call
        /// with no arguments, or with a filter or checkFileExists.
        /// </summary>
        string ChooseFile(string folder = "", string filter = "", bool checkFileExists = true);

        IEnumerable<string> ChooseFiles(string folder);

        void DeleteTempFile(string fileName, 
                            string fileFullPath = "");

        void DeleteFile(string fileName);

        /// <summary>
        /// Returns a string, and title defaults to "Guardar".
        /// </summary>
        string SaveFile(string filter, string filename = "", string title = "Guardar");

        // Xml //
        T DeserializeXml<T>(string xmlFileName, Encoding encoding);
        /// <summary>
        /// Serialization returns a Task while DeserializeXml is synchronous. XmlWriterSettings lets
        /// callers set the output encoding and indentation.
        /// </summary>
        Task SerializeXml<T>(T content, string filename, XmlWriterSettings settings);

        /// <summary>
        /// Takes organizations as a string-to-string map, a database string and a fullpath flag.
        /// </summary>
        void ServiceSaveConfig(Dictionary<string, string> organizations, 
                               string localServiceDatabase,
                               bool fullpath);
    }
}
