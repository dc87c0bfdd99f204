/*
 * Maps a Windows LCID given as a string to a language code and an English display name, falling
 * back to the 1033 en-US entry for any LCID not in the table.
 */
using System.Collections.Generic;

namespace ElsaFen.LANDENEX.LANDENEXDbInstaller
{
    public class LanguageDefinition
    {
        public string Code { get; private set; }
        public string Name { get; private set; }

        public LanguageDefinition(string code, string name)
        {
            Code = code;
            Name = name;
        }

        /// <summary>
        /// The table is rebuilt on every call and matched by exact string; both 2070 and 1046 yield
        /// pt-BR. A null lcid makes ContainsKey throw ArgumentNullException.
        /// </summary>
        public static LanguageDefinition MapLcidToLangCode(string lcid)
        {
            var entries = new Dictionary<string, LanguageDefinition>
            {
                {"1033", new LanguageDefinition("en-US", "English - United-State")},
                {"2052", new LanguageDefinition("zh-CN", "Chinese - China")},
                {"1036", new LanguageDefinition("fr-FR", "French - France")},
                {"1040", new LanguageDefinition("it-IT", "Italian - Italy")},
                {"1031", new LanguageDefinition("de-DE", "German - Gemany")},
                {"1034", new LanguageDefinition("es-ES", "Spanish - Spain")},
                {"1043", new LanguageDefinition("nl-NL", "Dutch - Netherland")},
                {"1029", new LanguageDefinition("cs", "Czech")},
                {"2070", new LanguageDefinition("pt-BR", "Portugese - Brazil")},
                {"1046", new LanguageDefinition("pt-BR", "Portugese - Brazil")},
                {"1045", new LanguageDefinition("pl", "Polish") },
                {"1055", new LanguageDefinition("tr", "Turkish") },
                {"1028", new LanguageDefinition("zh-TW", "Chinese - Taiwan")}
            };
            // For example "9999" is not a key, so the en-US definition is returned instead.
            if (!entries.ContainsKey(lcid))
            {
                return entries["1033"];
            }
            return entries[lcid];
        }
    }
}
