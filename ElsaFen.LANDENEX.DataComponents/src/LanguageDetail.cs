/*
 * Pairs a language code with its description; the two-argument constructor sets both, while the
 * parameterless constructor leaves both null.
 */
namespace ElsaFen.LANDENEX.DataComponents
{
    public class LanguageDetail
    {
        #region Public Property

        public string LanguageCode { get; set; }
        public string Description { get; set; }

        #endregion Public Property

        #region Contructor

        public LanguageDetail()
        {
        }

        public LanguageDetail(string languageCode, string description)
        {
            LanguageCode = languageCode;
            Description = description;
        }

        #endregion Contructor
    }
}
