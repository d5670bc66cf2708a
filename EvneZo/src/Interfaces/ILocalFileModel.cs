/*
 * Declares a parser that builds one T from a single text line.
 */
namespace EvneZo.Interfaces
{
    public interface ILocalFileModel<T>
    {
        T ParseModel(string modelLine);
    }
}
