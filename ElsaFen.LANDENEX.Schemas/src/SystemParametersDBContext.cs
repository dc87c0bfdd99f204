/*
 * Reads and writes single key/value settings in the system database: general system parameters,
 * the installation language and the id of the last opened monitor configuration template. Every
 * public method builds a fresh LANDENEXSysEntities context from the connection string resolved once in
 * the constructor. It then runs one lookup or one update and disposes the context at the end of
 * its using block. Any exception reaches the caller rewrapped as LANDENEXDbContextException, so callers
 * see one exception type whatever failed. Nothing carries over between calls except the connection
 * string.
 */
namespace ElsaFen.LANDENEX.Schemas
{
    using System.Linq;
    using CommonFunctions;
    using DataComponents;
    using System;

    public class SystemParametersDBContext : ISystemParametersDBContext, IDisposable
    {
        /// <summary>
        /// Reassigned by the using block of the methods that touch SystemParameters, so it always
        /// holds the context of the call in progress and the catch blocks can reach it.
        /// </summary>
        private LANDENEXSysEntities m_SystemParameterEntities;

        /// <summary>
        /// Key of the system parameter row whose text value is the last opened template id, read by
        /// GetLastOpenTemplate.
        /// </summary>
        private const string LATEST_OPENED_MONITOR_CONFIGURATION_TEMPLATE = "LatestOpenedMonitorConfigurationTemplate";
        private readonly string m_ConnectionString;
        /// <summary>
        /// Key of the row that holds the installation language; unlike the other settings here it
        /// lives in InstallationParameters, not SystemParameters.
        /// </summary>
        private const string LANGUAGE_PARAM = "Language";
        
        public SystemParametersDBContext()
        {
            // Resolved once per instance and reused for every context the methods create.
            m_ConnectionString = ConnectionStringHelper.ConnectionString("LANDENEXSysModel", "LANDENEXSys");
        }

        /// <summary>
        /// Gets the parameter value from the parameter key from 
        /// system parameters collection
        /// </summary>
        /// <param name="sysParameterKey">Parameter key</param>
        /// <returns>Parameter value</returns>
        public string GetSystemParameterValue(string sysParameterKey)
        {
            try
            {
                using (m_SystemParameterEntities = new LANDENEXSysEntities(m_ConnectionString))
                {
                    // Takes the first row with a matching key, so a duplicated key does not throw;
                    // a missing key gives an empty string rather than null or an exception.
                    var systemParameter = m_SystemParameterEntities.SystemParameters.FirstOrDefault(x => x.SysParamKey == sysParameterKey);

                    if (systemParameter != null)
                    {
                        return systemParameter.ParamValue;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
            }
            catch (Exception exception)
            {
                // by releasing the managed resources in the catch block
                // will release our resource but throw the exception
                // thereafter to the service layer.
                if (m_SystemParameterEntities != null)
                {
                    m_SystemParameterEntities.Dispose();
                }
                throw new LANDENEXDbContextException(exception);
            }
        }


        public string GetCurrentLanguageCode()
        {
            try
            {
                using (LANDENEXSysEntities entities = new LANDENEXSysEntities(m_ConnectionString))
                {
                    // Single throws when the Language row is missing or appears more than once,
                    // and that error reaches the caller as LANDENEXDbContextException.
                    return entities.InstallationParameters.Single(m => m.ParamKey == LANGUAGE_PARAM).ParamValue;
                }
            }
            catch (Exception ex)
            {
                throw new LANDENEXDbContextException(ex);
            }
        }
        public bool SetCurrentLanguage(LanguageDetail languageDetail)
        {
            try
            {
                using (LANDENEXSysEntities entities = new LANDENEXSysEntities(m_ConnectionString))
                {
                    // Updates the existing Language row in place; the code and the description are
                    // both replaced so they stay in step, and no row is created if none exists.
                    var param = entities.InstallationParameters.Single(m => m.ParamKey == LANGUAGE_PARAM);
                    param.ParamValue = languageDetail.LanguageCode;
                    param.ParamDescription = languageDetail.Description;

                    // True only when SaveChanges reports at least one written row.
                    return entities.SaveChanges() > 0;
                }

            }
            catch (Exception ex)
            {
                throw new LANDENEXDbContextException(ex);
            }
        }




        public long GetLastOpenTemplate()
        {
            try
            {
                using (this.m_SystemParameterEntities = new LANDENEXSysEntities(this.m_ConnectionString))
                {
                    SystemParameter systemParameter = m_SystemParameterEntities.SystemParameters.FirstOrDefault(
                        x => x.SysParamKey == LATEST_OPENED_MONITOR_CONFIGURATION_TEMPLATE);

                    long templateID;

                    // Falls back to 0 when the row is missing or its text is not a whole number: a
                    // value of 42 gives 42, while abc or an empty value gives 0.
                    if (systemParameter != null && Int64.TryParse(systemParameter.ParamValue, out templateID))
                    {
                        return templateID;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            catch (Exception exception)
            {
                // by releasing the managed resources in the catch block
                // will release our resource but throw the exception
                // thereafter to the service layer.
                if (m_SystemParameterEntities != null)
                {
                    m_SystemParameterEntities.Dispose();
                }
                throw new LANDENEXDbContextException(exception);
            }
        }
    

        /// <summary>
        /// Sets the parameter value for the parameter key in
        /// system parameters collection
        /// </summary>
        /// <param name="sysParameterKey">Parameter key</param>
        /// <param name="sysParameterValue">Parameter value</param>
        /// <returns>True if parameter value is updated else false</returns>
        public bool SetSystemParameterValue(string sysParameterKey, string sysParameterValue)
        {
            try
            {
                using (this.m_SystemParameterEntities = new LANDENEXSysEntities(this.m_ConnectionString))
                {
                    // Only an existing key is updated; a key with no row returns false and no row
                    // is created.
                    SystemParameter systemParameter = m_SystemParameterEntities.SystemParameters.FirstOrDefault(
                        x => x.SysParamKey == sysParameterKey);

                    if (systemParameter != null)
                    {
                        systemParameter.ParamValue = sysParameterValue;

                        // True only when SaveChanges reports at least one written row.
                        return this.m_SystemParameterEntities.SaveChanges() > 0;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception exception)
            {
                // by releasing the managed resources in the catch block
                // will release our resource but throw the exception
                // thereafter to the service layer.
                if (m_SystemParameterEntities != null)
                {
                    m_SystemParameterEntities.Dispose();
                }
                throw new LANDENEXDbContextException(exception);
            }
        }

        public void Dispose()
        {
        }
    }
}
