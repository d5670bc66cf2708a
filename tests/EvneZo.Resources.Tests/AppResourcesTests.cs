/*
 * Checks the AppResources strings: two keys at the ends of the class, and one read through a
 * separately built ResourceManager, return their Portuguese text, and every static string property
 * has text. It also checks that Languages.GetTranslation matches keys regardless of case, answers
 * in Portuguese under an English UI culture, and returns an unknown key unchanged.
 */
using System.Globalization;
using System.Resources;
using EvneZo.Resources.Strings;
using Xunit;

namespace EvneZo.Resources.Tests;

public class AppResourcesTests
{
    [Fact]
    public void KeysReadByTheCodeReturnPortugueseText()
    {
        Assert.Equal("Erro", AppResources.Error);                 // head of the class
        Assert.Equal("Código postal", AppResources.ZipCode);      // tail of the class
        // LocalizedDescriptionAttribute builds its own manager from typeof(AppResources).
        Assert.Equal("Contém", new ResourceManager(typeof(AppResources)).GetString(nameof(AppResources.Contains)));
    }

    [Fact]
    public void EveryDeclaredKeyHasText()
    {
        foreach (var p in typeof(AppResources).GetProperties())
            if (p.PropertyType == typeof(string))
                Assert.False(string.IsNullOrEmpty((string)p.GetValue(null)), p.Name);
    }

    [Fact]
    public void GetTranslationIgnoresCaseFallsBackToNeutralAndReturnsUnknownCodes()
    {
        // CurrentUICulture is shared state, and restoring it in finally keeps later tests from
        // running under en-US even when an assertion fails.
        var saved = CultureInfo.CurrentUICulture;
        try
        {
            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            Assert.Equal("Sim", Languages.GetTranslation("yes"));
            Assert.Equal("NoSuchKey", Languages.GetTranslation("NoSuchKey"));
        }
        finally
        {
            CultureInfo.CurrentUICulture = saved;
        }
    }
}
