/*
 * Stores and reads named XML configurations in two databases. At construction
 * ConfigurationDBContext parses the default configuration from the "Default" row of
 * SystemParameters and keeps it in memory. Named configurations are stored as one Configuration
 * header row plus one ConfigurationDetail row per top-level section element. The last selected
 * name is kept in the "PreviousConfig" system parameter. LANDENEXConfigData converts between a
 * whole configuration element and its list of sections. Deletion is soft, setting Deleted to "Y",
 * and every query filters on "N". Each database-touching method rethrows failures wrapped in
 * LANDENEXDbContextException.
 */
namespace ElsaFen.LANDENEX.Schemas
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Collections;
    using System.Xml.Linq;
    using ElsaFen.LANDENEX.DataComponents;
    using ElsaFen.LANDENEX.Model.DBContextOperationContracts;
    using ElsaFen.LANDENEX.Model;
    using ElsaFen.LANDENEX.Domain;
    using ElsaFen.LANDENEX.CommonFunctions;

    public class ConfigurationDBContext : IConfigurationDBContext
    {
        /// <summary>
        /// Serves as the SystemParameters key whose value holds the default XML, and as the name
        /// reported for the default configuration by GetPreviousConfiguration and GetConfigList.
        /// </summary>
        private const string DEFAULTCONFIG = "Default";
        /// <summary>
        /// SystemParameters key whose ParamValue holds the name of the last selected configuration.
        /// </summary>
        private const string PREVIOUSCONFIG = "PreviousConfig";

        #region member variables

        /// <summary>
        /// Soft-delete flag values for Configuration.Deleted; DeleteConfiguration and GetConfigList
        /// use the literal "N" to the same effect.
        /// </summary>
        private static readonly string N = "N";
        private static readonly string Y = "Y";
        /// <summary>
        /// Replaced on each GetConfigByName call, so calls on one instance share and overwrite it.
        /// </summary>
        private LANDENEXConfigData m_CurrentConfig;
        /// <summary>
        /// Parsed once by the constructor; GetDefaultConfig and the fallback in GetConfigByName
        /// hand out this same element, so a caller that edits it changes the cached default.
        /// </summary>
        private XElement m_DefaultConfig;

        private readonly string m_ConnectionString;
        private readonly string m_ConnectionStringForLANDENEXSys;

        #endregion member variables

        #region IConfiguration Members

        public ConfigurationDBContext()
        {
            // Both connection strings must be set before LoadDefaultConfig runs, because it reads
            // the LANDENEXSys database.
            m_ConnectionString = ConnectionStringHelper.ConnectionString("LANDENEXModel", "LANDENEX");
            m_ConnectionStringForLANDENEXSys = ConnectionStringHelper.ConnectionString("LANDENEXSysModel", "LANDENEXSys");

            LoadDefaultConfig();
        }

        /// <summary>
        /// This returns the default config for all sections
        /// </summary>
        /// <param name="configSection"></param>
        /// <returns></returns>
        public XElement GetDefaultConfig(ConfigSection configSection)
        {
            // Element returns the first child whose name equals the enum member's text, or null
            // when the default XML has no such child.
            return m_DefaultConfig.Element(configSection.ToString());
        }

        public XElement GetDefaultConfig()
        {
            return m_DefaultConfig;
        }

        /// <summary>
        /// Saves/Updates the config const.
        /// </summary>
        /// <param name="config">Final XML that needs to be saved for the sections configured</param>
        /// <param name="configName">Config Name</param>
        /// <returns></returns>
        public bool SaveConfiguration(XElement config, string configName , string loggedInUserId)
        {
            try
            {
                // A null configName fails at Trim with a NullReferenceException, which the catch
                // wraps in the same way as the ArgumentNullException.
                if (string.IsNullOrEmpty(configName.Trim()) || config == null)
                {
                    throw new ArgumentNullException();
                }

                Configuration oconfig;
                string loggeduser = loggedInUserId;
                // Assigning ConfigXML runs ReadFromXML, which splits config's child elements into
                // ConfigDetails and sets ConfigType to "Global". ConfigName is assigned
                // afterwards, so it overrides any name attribute read from the XML.
                LANDENEXConfigData objLANDENEXConfig = new LANDENEXConfigData
                {
                    ConfigXML = config,
                    ConfigName = configName
                };

                using (LANDENEXEntities objLANDENEXEntities = new LANDENEXEntities(m_ConnectionString))
                {
                    // Matches the exact name among non-deleted rows; when several match, only the
                    // first is updated.
                    var configlist = objLANDENEXEntities.Configurations.Where(e => e.ConfigurationName == configName && e.Deleted == N).ToList();
                    if (configlist.Count > 0)
                    {
                        oconfig = configlist.First();
                        oconfig.ConfigurationName = objLANDENEXConfig.ConfigName;
                        oconfig.ConfigurationType = objLANDENEXConfig.ConfigType;
                        oconfig.ModifiedBy = loggeduser;
                        oconfig.ModifiedOn = DateTime.UtcNow;

                        foreach (var item in objLANDENEXConfig.ConfigDetails)
                        {
                            // Section names are compared with case-sensitive Equals. Existing
                            // detail rows are overwritten, new sections are inserted, and stored
                            // sections missing from the new XML stay in the database unchanged.
                            var detail = oconfig.ConfigurationDetails.Where(e1 => e1.ConfigurationSection.Equals(item.SectionName)).FirstOrDefault();
                            if (detail != null)
                            {
                                detail.ConfigurationXML = item.SectionXML.ToString();
                            }
                            else
                            {
                                objLANDENEXEntities.AddToConfigurationDetails(new ConfigurationDetail()
                                {
                                    ConfigurationSection = item.SectionName,
                                    ConfigurationXML = item.SectionXML.ToString(),
                                    ConfigurationID = oconfig.ConfigurationID
                                });
                            }
                        }
                    }
                    else
                    {
                        // Insert path. The header is saved first so that its ConfigurationID can
                        // be read back and placed on every detail row.
                        long configurationID = 0;
                        oconfig = new Configuration()
                        {
                            ConfigurationID = configurationID,
                            ConfigurationName = objLANDENEXConfig.ConfigName,
                            ConfigurationType = objLANDENEXConfig.ConfigType,
                            CreatedBy = loggeduser,
                            CreatedOn = DateTime.UtcNow,
                            Deleted = N
                        };
                        objLANDENEXEntities.AddToConfigurations(oconfig);
                        objLANDENEXEntities.SaveChanges();
                        configurationID = oconfig.ConfigurationID;
                        foreach (LANDENEXConfigDetails item in objLANDENEXConfig.ConfigDetails)
                        {
                            ConfigurationDetail configdetail = new ConfigurationDetail()
                            {
                                ConfigurationSection = item.SectionName,
                                ConfigurationXML = item.SectionXML.ToString(),
                                ConfigurationID = configurationID
                            };
                            objLANDENEXEntities.AddToConfigurationDetails(configdetail);
                        }
                        
                    }
                    // Returns true when this final save writes at least one row. For example, a
                    // new configuration whose XML has no child elements writes its header in the
                    // earlier save and 0 rows here, so the result is false.
                    return objLANDENEXEntities.SaveChanges() > 0;
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the argument checks above, reaches callers only as
                // LANDENEXDbContextException.
                throw new LANDENEXDbContextException(ex);
            }

        }



        /// <summary>
        /// Creates a configuration with this name from the default XML unless a non-deleted one
        /// already exists; an existing one is left unchanged and true is returned.
        /// </summary>
        public bool SaveConfiguration(string configName, string loggedInUserId)
        {
            try
            {
                if (string.IsNullOrEmpty(configName.Trim()))
                {
                    throw new ArgumentNullException();
                }

                using (LANDENEXEntities objLANDENEXEntities = new LANDENEXEntities(m_ConnectionString))
                {
                    var configlist = objLANDENEXEntities.Configurations.Where(e => e.ConfigurationName == configName && e.Deleted == N).ToList();
                    if (configlist.Count > 0)
                    {
                        return true;
                    }
                    // The nested call opens its own context while this one stays open, and any
                    // failure in it arrives here already wrapped, so it is wrapped a second time.
                    return SaveConfiguration(m_DefaultConfig, configName, loggedInUserId);
                }
            }
            catch (Exception ex)
            {
                throw new LANDENEXDbContextException(ex);
            }
        }

        /// <summary>
        /// sets/change selected/current config for next time. this is derived from default only
        /// </summary>
        /// <param name="configName">Config Name</param>
        /// <returns></returns>
        public bool SetSeletedConfiguration(string configName)
        {
            bool result = false;
            try
            {
                if (string.IsNullOrEmpty(configName.Trim()))
                {
                    throw new ArgumentNullException();
                }

                using (LANDENEXSysEntities objLANDENEXEntities = new LANDENEXSysEntities(m_ConnectionStringForLANDENEXSys))
                {
                    // First throws if the PreviousConfig row is missing. The name is not checked
                    // against Configurations here; GetPreviousConfiguration checks it when
                    // reading.
                    objLANDENEXEntities.SystemParameters.Where(e => e.SysParamKey == PREVIOUSCONFIG).First().ParamValue = configName;
                    objLANDENEXEntities.SaveChanges();
                }
                // The method either returns true or throws; it never returns false.
                result = true;
            }
            catch (Exception ex)
            {
                throw new LANDENEXDbContextException(ex);
            }

            return result;
        }

        /// <summary>
        /// Gets previous selected/current config in string
        /// </summary>
        /// <returns></returns>
        public  string GetPreviousConfiguration()
        {
            try
            {
                string configname;
                using (LANDENEXSysEntities objLANDENEXEntities = new LANDENEXSysEntities(m_ConnectionStringForLANDENEXSys))
                {
                    SystemParameter objConfiguration = objLANDENEXEntities.SystemParameters.Where(e => e.SysParamKey == PREVIOUSCONFIG).First();
                    configname = objConfiguration.ParamValue;
                }

                // Falls back to "Default" when the stored name is empty, or when it names a
                // configuration that is missing or soft-deleted. For example, a stored "Test"
                // whose row has Deleted "Y" yields "Default".
                if (string.IsNullOrEmpty(configname))
                {
                    configname = DEFAULTCONFIG;
                }
                else
                {
                    using (LANDENEXEntities objLANDENEXEntities = new LANDENEXEntities(m_ConnectionString))
                    {
                        if (objLANDENEXEntities.Configurations.Where(e => e.ConfigurationName == configname && e.Deleted == N).Count() == 0)
                        {
                            configname = DEFAULTCONFIG;
                        }

                    }
                }

                return configname;

            }
            catch (Exception ex)
            {
                throw new LANDENEXDbContextException(ex);
            }

        }

        /// <summary>
        /// deletes the configuration
        /// </summary>
        /// <param name="configName">Config Name</param>
        /// <returns>true if deleted, false if not</returns>
        public bool DeleteConfiguration(string configName, string loggedInUserId)
        {
            bool result = false;
            try
            {
                if (string.IsNullOrEmpty(configName.Trim()))
                {
                    throw new ArgumentNullException();
                }

                using (LANDENEXEntities objLANDENEXEntities = new LANDENEXEntities(m_ConnectionString))
                {
                    // Unlike the other lookups, this one trims the name, so " A " matches a row
                    // named "A". Only the first matching row is flagged.
                    var configList = objLANDENEXEntities.Configurations.Where(e => e.ConfigurationName == configName.Trim() && e.Deleted == "N");
                    if (configList.Count() > 0)
                    {
                        configList.First().Deleted = Y;
                        objLANDENEXEntities.SaveChanges();
                    }
                }
                // Also true when no row matched, so callers cannot tell whether anything was
                // deleted.
                result = true;
            }
            catch (Exception ex)
            {
                throw new LANDENEXDbContextException(ex);
            }
            return result;

        }

        /// <summary>
        /// List of avaliable configs including default
        /// </summary>
        /// <returns>Returns Dictionary of Name Type</returns>
        public IDictionary<string, string> GetConfigList()
        {
            try
            {
                using (LANDENEXEntities objLANDENEXEntities = new LANDENEXEntities(m_ConnectionString))
                {
                    // ToDictionary throws if two non-deleted rows share a name; that error is
                    // wrapped by the catch. A stored row named "Default" has its type replaced
                    // with "Global" below.
                    var configurations = objLANDENEXEntities.Configurations.Where(e => e.Deleted == "N").ToDictionary(key => key.ConfigurationName, val => val.ConfigurationType);
                    // The default configuration is kept in LANDENEXSys's SystemParameters, not in this table.
                    configurations[DEFAULTCONFIG] = "Global";
                    return configurations;
                }
            }
            catch (Exception ex)
            {
                throw new LANDENEXDbContextException(ex);
            }
        }

        /// <summary>
        /// returns the Config by supplied config name
        /// </summary>
        /// <param name="configname">if no config of this name exists, loads Default config</param>
        /// <returns>Returns XML of individual config</returns>
        public XElement GetConfigByName(string configname)
        {
            try
            {
                if (string.IsNullOrEmpty(configname.Trim()))
                {
                    throw new ArgumentNullException();
                }

                using (LANDENEXEntities objLANDENEXEntities = new LANDENEXEntities(m_ConnectionString))
                {
                    var config = objLANDENEXEntities.Configurations.Where(e => e.Deleted == N && e.ConfigurationName == configname);

                    // An unknown name returns the shared default element itself rather than a
                    // copy. Assigning it to ConfigXML still runs ReadFromXML on it.
                    if (config.Count() == 0)
                    {
                        m_CurrentConfig = new LANDENEXConfigData();

                        if (m_DefaultConfig != null)
                        {
                            m_CurrentConfig.ConfigXML = m_DefaultConfig;
                        }

                        return m_DefaultConfig;
                    }
                    else
                    {
                        var objConfig = config.FirstOrDefault();
                        if (objConfig != null)
                        {
                            m_CurrentConfig = new LANDENEXConfigData
                            {
                                ConfigID = objConfig.ConfigurationID,
                                ConfigName = objConfig.ConfigurationName,
                                ConfigType = objConfig.ConfigurationType
                            };

                            // Each stored section is parsed with XElement.Parse, so malformed XML
                            // in a row throws XmlException, which is wrapped. Lazy loading of
                            // ConfigurationDetails needs the context still open, so this loop
                            // stays inside the using block.
                            foreach (var item in objConfig.ConfigurationDetails)
                            {
                                m_CurrentConfig.ConfigDetails.Add(new LANDENEXConfigDetails
                                {
                                    ConfigDetailsId = item.ConfigurationDetailID,
                                    SectionName = item.ConfigurationSection,
                                    SectionXML = XElement.Parse(item.ConfigurationXML)
                                });

                            }
                        }
                    }
                }
                // The ConfigXML getter rebuilds a fresh root from ConfigName and the loaded
                // sections rather than returning stored XML.
                return m_CurrentConfig.ConfigXML;

            }
            catch (Exception ex)
            {
                throw new LANDENEXDbContextException(ex);
            }
        }

        /// <summary>
        /// Gets the Default Configuration from DB.
        /// </summary>
        private void LoadDefaultConfig()
        {
            try
            {
                using (LANDENEXSysEntities objLANDENEXEntities = new LANDENEXSysEntities(m_ConnectionStringForLANDENEXSys))
                {
                    // First throws when the Default row is absent, and Parse throws on empty or
                    // malformed XML, so the constructor fails in both cases.
                    string sectionXml = objLANDENEXEntities.SystemParameters.Where(e => e.SysParamKey == DEFAULTCONFIG).First().ParamValue;
                    m_DefaultConfig = XElement.Parse(sectionXml);
                }
            }
            catch (Exception ex)
            {
                throw new LANDENEXDbContextException(ex);
            }

        }

        #endregion IConfiguration Members

    }

    /// <summary>
    /// Schema for config xml
    /// </summary>
    internal class LANDENEXConfigData : IDisposable
    {
        private XElement m_ConfigData;
        /// <summary>
        /// Dispose sets this to null; after that ConfigDetails returns null and both the ConfigXML
        /// getter and setter throw.
        /// </summary>
        private IList<LANDENEXConfigDetails> m_ConfigDetails = new List<LANDENEXConfigDetails>();

        public string ConfigName { get; set; }

        /// <summary>
        /// Gets/Sets persistant, dynamic or Predefined
        /// </summary>
        public string ConfigType { get; set; }

        /// <summary>
        /// config Id in SqlServer
        /// </summary>
        public Int64 ConfigID { get; set; }

        public void Dispose()
        {
            m_ConfigDetails.Clear();
            m_ConfigDetails = null;
        }

        /// <summary>
        /// Returns list of Section name=key, XML for Section =value
        /// </summary>
        public IList<LANDENEXConfigDetails> ConfigDetails
        {
            get { return m_ConfigDetails; }
        }

        /// <summary>
        /// Schema XML file has been modified to read
        /// </summary>
        public XElement ConfigXML
        {
            // Each read rebuilds the element through WriteToXml, so any value assigned through the
            // setter is replaced. Section elements that already have a parent are copied by
            // XElement.Add, so edits to the returned tree do not flow back into ConfigDetails.
            get
            {
                WriteToXml();
                return m_ConfigData;
            }
            set
            {
                // The value must be stored before ReadFromXML runs, because ReadFromXML reads this
                // field.
                m_ConfigData = value;
                ReadFromXML();
            }
        }


        private void ReadFromXML()
        {
            try
            {
                XElement xconfigdata = m_ConfigData;

                //1. Throw exception if config is null
                if (xconfigdata == null)
                {
                    // Raised deliberately and wrapped below, so a null assignment surfaces as
                    // LANDENEXDbContextException.
                    throw new NullReferenceException();
                }

                //2. Extract attributes and assign
                var attribute = xconfigdata.Attribute("name");
                if (attribute != null)
                {
                    ConfigName = attribute.Value;
                }

                // Always "Global", whatever the XML holds; SaveConfiguration writes this value as
                // ConfigurationType.
                ConfigType = "Global";

                // The first assignment to an empty list adds one section per child element. Later
                // assignments only replace the XML of sections that already exist.
                bool first = true;
                if (m_ConfigDetails.Count > 0)
                {
                    first = false;
                }
                //4. for each section extaract "Sectionname" and
                foreach (var item in xconfigdata.Elements())
                {
                    if (first)
                    {
                        m_ConfigDetails.Add(new LANDENEXConfigDetails
                        {
                            SectionName = item.Name.ToString(),
                            SectionXML = item
                        });
                    }
                    else
                    {
                        // Matching ignores case. Example: after <C><A/><B/></C>, assigning
                        // <C><a/></C> sets section A's XML to <a/>, while <C><D/></C> makes First
                        // throw because no section D exists.
                        m_ConfigDetails.Where(e => e.SectionName.ToString().ToUpper() == item.Name.ToString().ToUpper()).First().SectionXML = item;
                    }
                    

                }
            }
            catch (Exception ex)
            {
                throw new LANDENEXDbContextException(ex);
            }
        }

        private void WriteToXml()
        {
            try
            {
                // The root is always named "Configuration", whatever the input root was called.
                // Example: <X name="n"><A/></X> reads back as <Configuration
                // name="n"><A/></Configuration>. A null ConfigName makes the XAttribute
                // constructor throw, and that error is wrapped.
                m_ConfigData = new XElement("Configuration", new XAttribute("name", ConfigName));

                foreach (var item in m_ConfigDetails)
                {
                    m_ConfigData.Add(item.SectionXML);
                }
            }
            catch (Exception ex)
            {
                throw new LANDENEXDbContextException(ex);
            }

        }
    }

    /// <summary>
    /// schema of each section
    /// </summary>
    internal class LANDENEXConfigDetails
    {
        /// <summary>
        /// Holds the element name as text, in {namespace}local form when the element has a
        /// namespace. SaveConfiguration matches it exactly against stored rows, and ReadFromXML
        /// matches it ignoring case.
        /// </summary>
        public string SectionName { get; set; }

        /// <summary>
        /// XML needs to be modifed to accomodate data incase of Dictionary or List
        /// </summary>
        public XElement SectionXML { get; set; }

        /// <summary>
        /// row id in db for individual section
        /// </summary>
        public Int64 ConfigDetailsId { get; set; }
    }
}
