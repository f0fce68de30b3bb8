/*
 * String helpers: one upper-cases the first character, the other is a null-tolerant,
 * case-insensitive substring test used by the search filter.
 */
namespace JALRINEX.WebAPI
{
    public static class Extensions
    {
        public static string AsPropertyName(this string source)
        {
            return !string.IsNullOrEmpty(source)
                ? char.ToUpper(source[0]) + source.Substring(1)
                : "";
        }
        public static bool ContainsIgnoringCase(this string source, string substring)
        {
            // Returns false when either side is null instead of throwing.
            return source != null && substring != null
                && source.ToLower().Contains(substring.ToLower());
        }
    }
}
