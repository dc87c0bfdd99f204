/*
 * Builds a CultureInfo from the language code stored through the system-parameters database
 * context, which is fetched once from the factory when the model is constructed.
 */
using System.Globalization;
using ElsaFen.LANDENEX.Model.DBContextFactory;
using ElsaFen.LANDENEX.Schemas;

namespace ElsaFen.LANDENEX.Localization
{
    public class LocalizationModel
    {
        private readonly ISystemParametersDBContext _systemParametersDBContext;

        public LocalizationModel()
        {
            _systemParametersDBContext = DbContextFactory.GetSystemParametersDBContext();
        }

        public CultureInfo GetCurrentCulture()
        {
            // The CultureInfo constructor throws if the stored code is not a culture name it
            // recognizes.
            return new CultureInfo(_systemParametersDBContext.GetCurrentLanguageCode());
        }
    }
}
