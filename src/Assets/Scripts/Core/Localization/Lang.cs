namespace Assets.Scripts.Core.Localization
{
    /// <summary>
    /// Short access to the loaded language table: Lang.Transl("key") or "key".Transl().
    /// </summary>
    public static class Lang
    {
        /// <summary>
        /// The text for key in the current language, or the key itself when the table has none.
        /// </summary>
        public static string Transl(this string key)
        {
            return Localisator.TranslateString(key);
        }
    }
}
