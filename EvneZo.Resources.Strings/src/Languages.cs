namespace EvneZo.Resources.Strings
{
  public class Languages
  {

    /// <summary>
    /// Get a string translation
    /// </summary>
    /// <param name="code">String code</param>
    public static string GetTranslation(string code)
    {
      try
      {
        AppResources.ResourceManager.IgnoreCase = true;
        // Lookup uses the current UI culture; a key with no resource returns the key itself.
        return AppResources.ResourceManager.GetString(code) ?? code;
      }
      catch (System.Exception )
      {

      }
      // Any lookup failure also falls back to returning the code unchanged.
      return code;
    }

  }
}
