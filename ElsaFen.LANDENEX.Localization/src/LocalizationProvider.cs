using System;
using System.Reflection;
using System.Resources;
using ElsaFen.LANDENEX.Logger;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.WhiteLabel;

namespace ElsaFen.LANDENEX.Localization
{
    /// <summary>
    ///     Object that centralize all translation methods. Currently it contains just
    ///     one resource identified by ResourceName. Resource has static name but may has
    ///     more localized versions. Resource is located at Assembly and contains all
    ///     strings in Row.
    /// </summary>
    public class LocalizationProvider : ILocalizationProvider
    {
        private readonly ResourceManager _resourceManager;

        /// <summary>
        ///     Create the Localization Provider
        /// </summary>
        /// <param name="resourceName">Name of the resource - too tight coupling</param>
        /// <param name="assembly">Assembly containing the stings</param>
        public LocalizationProvider(string resourceName, Assembly assembly)
        {
            _resourceManager = new WhitelabelResourceManager(resourceName, assembly);

        }

        /// <summary>
        ///     Get the localized value for the specified key
        /// </summary>
        /// <param name="key">Resource Key</param>
        /// <param name="resourceType">Type of resource</param>
        /// <returns>Localized resource</returns>
        public object Translate(string key, Type resourceType)
        {
            string ret;

            if (resourceType == null)
            {
                ret = _resourceManager.GetString(key);
            }
            else
            {
                var resourceManager = new WhitelabelResourceManager(resourceType);
                try
                {
                    ret = resourceManager.GetString(key);
                }
                catch (InvalidWhiteLabelConfigFileException)
                {
                    throw;
                }
                catch (Exception exception)
                {
                    Log.Instance.DiagnosticsOn = true;
                    var userName = AuthEngine.Instance.LANDENEXLoggedInUser != null
                        ? AuthEngine.Instance.LANDENEXLoggedInUser.UserName
                        : "AppDefault";
                    Log.Instance.WriteException(userName, exception);
                    ret = null;
                }
            }

            //However the ret is null, for wrong resource Id, resource manager doesn't return null
            //it returns "!". If the "!" is the output, it means we didn't find the resource. 
            //Lets return null.So that it go to the default value.
            if (ret == "!")
            {
                ret = null;
            }

            return ret;
        }
    }
}
