/*
 * Checks that setting Localisator.Localisation changes what TranslateString returns for the same
 * key, across Russian, German and English.
 */
using Xunit;

namespace Game.Tests
{
    public class LocalisationTests : EngineTest
    {
        [Fact]
        public void SwitchingLanguageTranslatesKeysAndLeavesUnknownKeysAsThemselves()
        {
            Localisator.Localisation = Localisator.LocalisationE.Russian;
            Assert.Equal("Пустой слот", Localisator.TranslateString("Empty slot"));
            // The key in upper case gets the same translation, so the lookup here does not depend
            // on case.
            Assert.Equal("Пустой слот", Localisator.TranslateString("EMPTY SLOT"));
            Assert.Equal("No such key here", Localisator.TranslateString("No such key here"));

            Localisator.Localisation = Localisator.LocalisationE.Deuche;
            Assert.Equal("Leerer Platz", Localisator.TranslateString("Empty slot"));

            // English ends the test, so the key comes back as written.
            Localisator.Localisation = Localisator.LocalisationE.English;
            Assert.Equal("Empty slot", Localisator.TranslateString("Empty slot"));
        }
    }
}
