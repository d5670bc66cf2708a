using System.Text;
using System.Text.RegularExpressions;

namespace EvneZo.Extensions;

public static class StringExtensions
{
    /// <summary>
    /// A StringBuilder is mutated in place, so the trailing character is removed from the caller's
    /// builder; an empty builder is left untouched.
    /// </summary>
    public static void RemoveLast(this StringBuilder value)
    {
        if (value.Length > 0)
        {
            value = value.Remove(value.Length - 1, 1);
        }
    }

    public static bool IsEqualAny(this string first, params string[] compare)
    {
        // Case-insensitive ordinal comparison; a null entry in compare throws, and an empty
        // compare array returns false.
        return compare.Any(s => s.Equals(first, StringComparison.OrdinalIgnoreCase));
    }

    public static string? GetNullIfWhiteSpace(this string text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return null;
        }

        return text;
    }

#pragma warning disable S5852 // Make sure this regex isn't vulnerable to denial-of-service attacks
    /// <summary>
    /// Translates a SQL LIKE pattern to a regex: % becomes a lazy any-run, _ one character, and
    /// escaped brackets and caret are restored so [abc] and [^abc] classes keep working. The match
    /// is anchored to the whole string, so "ab%" does not match "xxabyy".
    /// </summary>
    public static bool IsSqlLikeMatch(string input, string pattern)
    {
        pattern = Regex.Escape(pattern);
        pattern = pattern.Replace("%", ".*?").Replace("_", ".");
        pattern = pattern.Replace(@"\[", "[").Replace(@"\]", "]").Replace(@"\^", "^");
        pattern = @"\A" + pattern + @"\z";
        // The five-second timeout raises RegexMatchTimeoutException rather than hanging on a
        // pathological pattern.
        return Regex.IsMatch(input, pattern, RegexOptions.IgnoreCase, TimeSpan.FromSeconds(5));
    }
#pragma warning restore S5852 // Make sure this regex isn't vulnerable to denial-of-service attacks

    public static bool Like(this string toSearch, string toFind)
    {
        // An empty or blank pattern becomes "%%", which matches any input.
        if (string.IsNullOrWhiteSpace(toFind))
        {
            toFind = "%%";
        }

        const RegexOptions options = RegexOptions.Singleline;
        // Regex metacharacters are escaped before _ and % are turned into wildcards, and \A...\z
        // anchors the whole string. Both sides are lowered invariantly, so matching ignores case;
        // Singleline lets % span newlines.
        var rex = new Regex("\\A" + new Regex(@"\.|\$|\^|\{|\[|\(|\||\)|\*|\+|\?|\\", RegexOptions.IgnoreCase, TimeSpan.FromSeconds(2)).Replace(toFind.ToLower(System.Globalization.CultureInfo.InvariantCulture), ch => @"\" + ch).Replace('_', '.').Replace("%", ".*") + "\\z", options, TimeSpan.FromSeconds(2));
        return rex.IsMatch(toSearch.ToLower(System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Obtem o primeiro valor não nulo ou diferente de empty e espaços em branco
    /// </summary>
    public static string? Coalesce(params string?[] terms)
    {
        // Returns null when every term is null, empty or whitespace.
        return terms.FirstOrDefault(c => !string.IsNullOrWhiteSpace(c));
    }

    /// <summary>
    /// Cria uma string separada por um delimitador dos argumentos passados na assinatura do método.
    /// Se algum dos argumentos for nulo ou vazio irá retornar null.
    /// </summary>
    public static string? Concatenate(string separator, params string?[] terms)
    {
        // A single null or empty term makes the whole result null, even if the other terms are
        // filled.
        if (terms.Any(string.IsNullOrEmpty))
        {
            return null;
        }

        return string.Join(separator, terms);
    }

    /// <summary>
    /// Converte uma string num formato de capitalização.
    /// Caso deseje colocar em_todas_as_palavras_com_underscore ter que passar "_".
    /// </summary>
    public static string ToTitleCase(this string text, string separator = " ")
    {
        System.Globalization.TextInfo textInfo = System.Globalization.CultureInfo.CurrentUICulture.TextInfo;

        // Text is lowered first because TextInfo.ToTitleCase leaves all-caps words unchanged; with
        // separator "_", "ABC_DEF" becomes "Abc_Def".
        string[] values = textInfo.ToLower(text).Split(new[] { separator }, StringSplitOptions.None);

        return string.Join(separator, values.Select(textInfo.ToTitleCase));
    }


    /// <summary>
    /// Returns the input string split into smaller strings by the largest combinations of words splits with an density on length
    /// </summary>
    /// <param name="input">Input string to ve split</param>
    /// <param name="maxLineLength">Max length of result strings</param>
    /// <returns>String split into a string list</returns>
    public static string[] SplitByNearestSpace(this string input, int maxLineLength)
    {
        // charCount is captured and grows while GroupBy enumerates, counting each word plus one
        // space. With max 10, words "aaaa bbbb cccc" give running totals 5, 10, 15 and keys 0, 1,
        // 1. maxLineLength of zero throws DivideByZeroException.
        int charCount = 0;
        return input.Split(' ')
                     .GroupBy(w => (charCount += w.Length + 1) / maxLineLength)
                     .Select(g => string.Join(" ", g)).ToArray();
    }

    /// <see cref="https://stackoverflow.com/questions/3961628/word-wrap-in-c-sharp/35834867#35834867"/>
    public static IList<string> WordWrap(this string text, int maxLineLength)
    {
        var list = new List<string>();
        int currentIndex;
        int lastWrap = 0;
        char[] whitespace = new[] { ' ', '\r', '\n', '\t' };
        char[] bwrap = new[] { ' ', ',', '.', '?', '!', ':', ';', '-', '\n', '\r', '\t' };
        do
        {
            // Cuts just after the last break character within the window; a final piece shorter
            // than the window is taken whole.
            currentIndex = lastWrap + maxLineLength > text.Length ? text.Length : (text.LastIndexOfAny(bwrap, Math.Min(text.Length - 1, lastWrap + maxLineLength)) + 1);
            // When no break character is found past the previous cut, a hard cut at maxLineLength
            // is made so the loop always advances.
            if (currentIndex <= lastWrap)
            {
                currentIndex = Math.Min(lastWrap + maxLineLength, text.Length);
            }

            // Each piece is trimmed of whitespace, so pieces may be shorter than the cut and may
            // be empty.
            list.Add(text.Substring(lastWrap, currentIndex - lastWrap).Trim(whitespace));
            lastWrap = currentIndex;
        } while (currentIndex < text.Length);

        return list;
    }

    /// <summary>
    /// Splits a string into equal-sized chunks.
    /// </summary>
    /// <param name="input">The string to be split.</param>
    /// <param name="length">The size of each chunk.</param>
    /// <returns>An enumerable of string chunks.</returns>
    public static IEnumerable<string> SplitOnLength(this string input, int length)
    {
        // Null or blank input yields exactly that value once, not an empty sequence.
        if (string.IsNullOrWhiteSpace(input))
        {
            yield return input!;
            yield break;
        }

        int start = 0;

        while (input.Length > start)
        {
            // The last chunk takes the remainder: "abcdefg" with length 3 gives "abc", "def", "g".
            if (start + length < input.Length)
            {
                yield return input.Substring(start, length);
            }
            else
            {
                yield return input.Substring(start);
            }

            start += length;
        }
    }

    /// <summary>
    /// Works in the same way as the Contains(string), but allows us to specify a StringComparison.
    /// </summary>
    /// <see cref="https://stackoverflow.com/a/444818/5244278"/>
    public static bool Contains(this string source, string toCheck, StringComparison comp)
    {
        // A blank search string counts as found, unlike string.IndexOf rules for whitespace.
        if (string.IsNullOrWhiteSpace(toCheck))
        {
            return true;
        }

        return source.IndexOf(toCheck, comp) >= 0;
    }

    /// <summary>
    /// A string substring that will not go out on index.
    /// </summary>
    public static string? SafeSubstring(this string source, int startIndex, int length)
    {
        // Blank source returns null, not an empty string.
        if (string.IsNullOrWhiteSpace(source))
        {
            return null;
        }

        // Only the length is clamped; a startIndex beyond the source length still throws.
        if (source.Length < length + startIndex)
        {
            length = source.Length - startIndex;
        }

        return source.Substring(startIndex, length);
    }
}
