/*
 * Declares opening a named report for editing, returning a string.
 */
namespace EvneZo.Interfaces
{
    public interface IReportEditor
    {
        string EditReport(IDatabaseRepository databaseRepository, IMainWindow mainWindow, string reportName);
    }
}
