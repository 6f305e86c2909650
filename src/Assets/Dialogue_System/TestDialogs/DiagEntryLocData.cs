namespace Assets.Dialogue_System.TestDialogs
{
    /// <summary>
    /// Row of the dialogue entries localisation table: an entry key and its text per language,
    /// laid out as ConvLocalisationTitlesData.
    /// </summary>
    [System.Serializable]
    public class DiagEntryLocData
    {
        public string Key = string.Empty;
        public string Russian = "N/A";
        public string English = "N/A";
        public string Deuche = "N/A";
        public string Romanian = "N/A";
    }
}
