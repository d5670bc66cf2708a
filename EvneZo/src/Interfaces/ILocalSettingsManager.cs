/*
 * Declares loading and saving of the LocalSettings object as a pair.
 */
using EvneZo.Models;

namespace EvneZo.Interfaces
{
    public interface ILocalSettingsManager
   {
      LocalSettings GetLocalSettings();
      void SaveLocalSettings(LocalSettings localSettings);
   }
}
