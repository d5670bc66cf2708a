using System.Collections.Generic;

namespace EvneZo.Interfaces
{
    /// <summary>
    /// The file dialogs and the "show in folder" action of IFileService. They belong to the
    /// shell, which hands an implementation to AppBootstrap.Start; FileService returns what it
    /// gives back.
    /// </summary>
    public interface IFileDialogService
    {
        string ChooseFolder(string defaultFolder);

        void OpenFileInFolder(string filename);

        string ChooseFile(string folder = "", string filter = "", bool checkFileExists = true);

        IEnumerable<string> ChooseFiles(string folder);

        string SaveFile(string filter, string filename = "", string title = "Guardar");
    }
}
