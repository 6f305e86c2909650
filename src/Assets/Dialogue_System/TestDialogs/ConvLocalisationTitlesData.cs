/*
 * Stores one text per language for a single key, marked serializable so Unity can save its public
 * fields. SetLocalisation writes and GetLocalisation reads the field that matches a LocalisationE
 * value.
 */
using static Localisator;
using UnityEngine;

namespace Assets.Dialogue_System.TestDialogs
{
    [System.Serializable]
    public class ConvLocalisationTitlesData
    {
        public string Key = string.Empty;
        
        /// <summary>
        /// Each language holds "N/A" until SetLocalisation replaces it, so an unset language reads
        /// back as that text, not as empty.
        /// </summary>
        public string Russian = "N/A";
        public string English = "N/A";
        public string Deuche = "N/A";
        public string Romanian = "N/A";
        
        /// <summary>
        /// Any locType besides the four checked leaves all fields unchanged, and a null str is
        /// stored as given.
        /// </summary>
        public void SetLocalisation (Localisator.LocalisationE locType, string str)
        {
            if (locType == LocalisationE.Russian)
            {
                Russian = str;
                return;
            }
        
            if (locType == LocalisationE.English)
            {
                English = str;
                return;
            }
        
            if (locType == LocalisationE.Deuche)
            {
                Deuche = str;                
                return;
            }
        
            if (locType == LocalisationE.Romanian)
            {
                Romanian = str;                
                return;
            }
        }

        public string GetLocalisation (Localisator.LocalisationE locType)
        {
            if (locType == LocalisationE.Russian)
            {
                return Russian;
            }
        
            if (locType == LocalisationE.English)
            {
                return English;
            }
        
            if (locType == LocalisationE.Deuche)
            {
                return Deuche;
            }
        
            if (locType == LocalisationE.Romanian)
            {
                return Romanian;
            }
            
            // Reached only for a locType besides the four checked, so the caller gets an empty
            // string instead of "N/A".
            return string.Empty;
        }
    }
}
