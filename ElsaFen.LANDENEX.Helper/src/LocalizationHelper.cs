/*
 * Looks up localized strings in a resource set chosen by a type. When no type is given, it falls
 * back to the calling assembly's type named Resources. Translate returns the stored text or a
 * supplied default, and KeyExist reports whether a non-blank value exists for a key.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Resources;
using ElsaFen.LANDENEX.WhiteLabel;

namespace ElsaFen.LANDENEX.Helper
{
    public static class LocalizationHelper
    {
       /// <summary>
       /// Translates the key based on the passed resource type and returns the required value
       /// </summary>
       /// <param name="defaultValue">Default value to be return if the key is not found</param>
       /// <param name="key">the key based on which the value needs to be returned</param>
       /// <param name="resourceType">Any one type in Resource file. This is used to initiliaze the appropriate resource file</param>
       /// <returns>value of the key passed</returns>
        public static string Translate(string defaultValue, string key, Type resourceType = null)
        {
            if (resourceType == null)
            {
                // Frame 1 is the method that called this one, so that method's assembly is
                // searched; Single throws unless exactly one type there is named Resources.
                var callingAssembly = new StackFrame(1).GetMethod().DeclaringType.Assembly;
                resourceType = callingAssembly.GetTypes().Single(s => s.Name=="Resources");
            }
            var resManager = new WhitelabelResourceManager(resourceType);

            var translatedValue = resManager.GetString(key);
            // Null, empty or whitespace-only results all fall back to defaultValue.
            if (string.IsNullOrWhiteSpace(translatedValue))
                return defaultValue;
            return translatedValue;
        }
        /// <summary>
        /// Returns whether the key exist in dictionary
        /// </summary>
        /// <param name="key">key to be checked for existance</param>
        /// <param name="resourceType">Any one type in Resource file. This is used to initiliaze the appropriate resource file</param>
        /// <returns>true if the key is present in the Resource file else false</returns>
        public static bool KeyExist(string key, Type resourceType = null)
        {
            if (resourceType == null)
            {
                var callingAssembly = new StackFrame(1).GetMethod().DeclaringType.Assembly;
                resourceType = callingAssembly.GetTypes().Single(s => s.Name == "Resources");
            }
            var resManager = new WhitelabelResourceManager(resourceType);

            string result = resManager.GetString(key);
            // Uses the same blank test as Translate, so a key whose value is only whitespace
            // counts as absent.
            if (string.IsNullOrWhiteSpace(result))
                return false;
            return true;
        }
    }
}
