namespace ElsaFen.LANDENEX.Model
{
    using System.Collections.Generic;

    using ElsaFen.LANDENEX.DataComponents;
    using ElsaFen.LANDENEX.DataComponents.Contracts;
    using ElsaFen.LANDENEX.Domain.ConfigurationContainers;
    using ElsaFen.LANDENEX.Domain.ConfigurationContainers.Models;
    using ElsaFen.LANDENEX.Model.DBContextFactory;
    using ElsaFen.LANDENEX.Model.DBContextOperationContracts;

    /// <summary>
    ///     ConfigurationModel class.
    /// </summary>
    public class ConfigurationModel : IConfigurationModel
    {
        #region Fields

        private readonly IConfigurationDBContext _configurationDBContext;

        private readonly IExportConfigurationModel _exportConfigurationModel;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="ConfigurationModel" /> class.
        /// </summary>
        public ConfigurationModel()
        {
            this._configurationDBContext = DbContextFactory.GetConfigurationDBContext();

            this._exportConfigurationModel = new ExportConfigurationModel();
           
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// The delete configuration.
        /// </summary>
        /// <param name="configName">
        /// The config name.
        /// </param>
        /// <returns>
        /// The delete configuration successful or not
        /// </returns>
        public bool DeleteConfiguration(string configName)
        {
            try
            {
                var userId = AuthEngine.Instance.LANDENEXLoggedInUser.UserId;
                return this._configurationDBContext.DeleteConfiguration(configName, userId);
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }
 
        /// <summary>
        /// The get config by name.
        /// </summary>
        /// <param name="configName">
        /// The config name.
        /// </param>
        /// <param name="configurationContainerBuilder">Configuration container builder. </param>
        /// <returns>
        /// The <see cref="LANDENEXConfigurationContainer"/>.
        /// </returns>
        public LANDENEXConfigurationContainer GetConfigByName(string configName, IConfigurationContainerBuilder configurationContainerBuilder)
        {
            var configuration = this._configurationDBContext.GetConfigByName(configName);
            var exportConfiguration = this._exportConfigurationModel.GetExportConfigurationByConfigurationName(configName);
            return new LANDENEXConfigurationContainer(configuration, exportConfiguration, configurationContainerBuilder);
        }

        /// <summary>
        /// The get config list.
        /// </summary>
        /// <returns>
        /// The <see cref="IDictionary{TKey,TValue}"/>.
        /// </returns>
        public IDictionary<string, string> GetConfigList()
        {
            return this._configurationDBContext.GetConfigList();
        }

        /// <summary>
        ///    Query to get default configuration
        /// </summary>
        /// <param name="configSection">configuration section</param>
        /// <param name="configurationContainerBuilder">
        /// The configuration Container Builder.
        /// </param>
        public LANDENEXConfigurationContainer GetDefaultConfig(ConfigSection configSection, IConfigurationContainerBuilder configurationContainerBuilder)
        {
            var configuration = this._configurationDBContext.GetConfigByName(configSection.ToString());
            var exportConfiguration = this._exportConfigurationModel.GetExportConfigurationByConfigurationName(configSection.ToString());
            return new LANDENEXConfigurationContainer(configuration, exportConfiguration, configurationContainerBuilder);
        }

        /// <summary>
        /// The get previous configuration.
        /// </summary>
        /// <returns>
        /// The previous configuration name.
        /// </returns>
        /// <exception cref="LANDENEXModelException">Custom Exception
        /// </exception>
        public string GetPreviousConfiguration()
        {
            try
            {
                return this._configurationDBContext.GetPreviousConfiguration();
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// The save configuration.
        /// </summary>
        /// <param name="configName">
        /// The config name.
        /// </param>
        /// <returns>
        /// The save configuration successful or not
        /// </returns>
        /// <exception cref="LANDENEXModelException">Custom Exception
        /// </exception>
        public bool SaveConfiguration(string configName)
        {
            try
            {
                var userId = AuthEngine.Instance.LANDENEXLoggedInUser.UserId;
                return this._configurationDBContext.SaveConfiguration(configName, userId);
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// The save configuration.
        /// </summary>
        /// <param name="configuration">
        /// The configuration.
        /// </param>
        /// <param name="currentConfigurationName">
        /// The current selected config.
        /// </param>
        /// <returns>
        /// The result to indicate if the save operation is successful or not.
        /// </returns>
        public bool SaveConfiguration(LANDENEXConfigurationContainer configuration, string currentConfigurationName)
        {
            var userId = AuthEngine.Instance.LANDENEXLoggedInUser.UserId;
            this._exportConfigurationModel.SaveExportConfiguration(currentConfigurationName, configuration.ExportConfiguration);
            return this._configurationDBContext.SaveConfiguration(configuration.ConfigurationXml, currentConfigurationName, userId);
        }

        /// <summary>
        /// The set seleted configuration.
        /// </summary>
        /// <param name="configName">
        /// The config name.
        /// </param>
        /// <returns>
        /// True if success, false if fails.
        /// </returns>
        public bool SetSeletedConfiguration(string configName)
        {
            return this._configurationDBContext.SetSeletedConfiguration(configName);
        }

        #endregion

        public LANDENEXConfigurationContainer GetCurrentConfiguration(IConfigurationContainerBuilder configurationContainerBuilder)
        {
            try
            {
                var previousConfigName = this._configurationDBContext.GetPreviousConfiguration();

                return string.IsNullOrEmpty(previousConfigName)
                    ? this.LoadDefaultConfig(configurationContainerBuilder)
                    : this.GetConfigByName(previousConfigName, configurationContainerBuilder);
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        private LANDENEXConfigurationContainer LoadDefaultConfig(IConfigurationContainerBuilder configurationContainerBuilder)
        {
            var defaultConfig = this._configurationDBContext.GetDefaultConfig();

            var exportConfiguration = this._exportConfigurationModel.GetExportConfigurationByConfigurationName("Default");

            return new LANDENEXConfigurationContainer(defaultConfig, exportConfiguration, configurationContainerBuilder);
        }
    }
}
