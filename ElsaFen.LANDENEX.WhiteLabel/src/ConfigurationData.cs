/*
 * Holds the white-label settings read from JSON and checks them before use. Deserialize builds an
 * instance. IsValid combines two checks: every readable public property must be non-null, and
 * Features.SpecialPeriodsLimits must not exceed 24. GetInvalidConfigurations runs the same checks
 * but reports each failure as a message instead of one bool, so the two must be kept in step when
 * a rule is added.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using Newtonsoft.Json;

namespace ElsaFen.LANDENEX.WhiteLabel
{
    public class ConfigurationData
    {
        private const byte SpecialPeriodsLimitsMaximum = 24;
        private const string NotNullMessage = ": should not be null";
        private IList<ushort> customerIds;

        public bool IsDemo { get; set; }

        public string Publisher { get; set; }

        public string Product { get; set; }

        public string Website { get; set; }

        public string OutFile { get; set; }

        public string ProductExe { get; set; }

        public string Copyright { get; set; }

        public string ProductV3 { get; set; }

        public string Device { get; set; }

        public string RegistryKey { get; set; }

        public FeaturesToggles Features { get; set; }

        public IList<ushort> CustomerIds
        {
            // An unset or null list reads as a new list holding the single id 1, so this property
            // never fails the non-null check.
            get { return customerIds ?? new List<ushort> {1}; }
            set { customerIds = value; }
        }

        public Dictionary<CultureInfo, string> HelpUrls { get; set; }

        public bool IsValid()
        {
            return PropertiesAreValid() && FeaturesTogglesAreValid();
        }

        public IEnumerable<string> GetInvalidConfigurations()
        {
            // Bool properties box to non-null values and never appear here; a missing Features or
            // HelpUrls yields e.g. "HelpUrls: should not be null".
            var invalidProperties = GetType().GetProperties()
                                             .Where(pi => pi.GetGetMethod() != null && pi.GetValue(this, null) == null)
                                             .Select(pi => pi.Name +  NotNullMessage).ToList();

            if (!SpecialPeriodsLimitIsValid())
            {
                invalidProperties.Add("SpecialPeriodsLimits: should not exceed " + SpecialPeriodsLimitsMaximum);
            }

            return invalidProperties;
        }

        private bool PropertiesAreValid()
        {
            return GetType().GetProperties()
                            .Where(pi => pi.GetGetMethod() != null)
                            .All(pi => pi.GetValue(this, null) != null);
        }

        private bool FeaturesTogglesAreValid()
        {
            return SpecialPeriodsLimitIsValid();
        }

        private bool SpecialPeriodsLimitIsValid()
        {
            // A null Features passes here because the property check already reports it; a limit
            // of 30 returns false.
            return Features == null || Features.SpecialPeriodsLimits <= SpecialPeriodsLimitsMaximum;
        }

        public static ConfigurationData Deserialize(string configurationData)
        {
            return JsonConvert.DeserializeObject<ConfigurationData>(configurationData,
                new JsonSerializerSettings {ObjectCreationHandling = ObjectCreationHandling.Replace});
        }
    }
}
