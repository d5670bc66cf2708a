/*
 * Screen descriptor compared by Name alone. Equals ignores Primary and Dimensions, and GetHashCode
 * falls back to 0 for a null Name, so two unnamed screens are equal.
 */
namespace EvneZo.Models
{
    public sealed class ScreenProperties
    {
        public bool Primary { get; set; }

        public string Name { get; set; }

        public string Dimensions { get; set; }

        public override bool Equals(object obj)
        {
            ScreenProperties obs = obj as ScreenProperties;

            if (obs is null)
                return false;

            // String == is ordinal and case-sensitive, so names "A" and "a" are different screens.
            return obs.Name == Name;
            
        }

        public override int GetHashCode()
        {
            return Name?.GetHashCode() ?? 0;
        }
    }
}
