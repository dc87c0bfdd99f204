using System;
using System.Collections.Generic;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Model.DBContextFactory;
using ElsaFen.LANDENEX.Model.DBContextOperationContracts;

namespace ElsaFen.LANDENEX.Model
{
    /// <summary>
    /// The application help acts as a data provider for all the help docking windows
    /// </summary>
    public class AppHelpModel
    {

        #region private variables

        private readonly IHelpMapDBContext m_HelpMapDBContext;
        #endregion

        #region constructor
        /// <summary>
        /// initializes the instance of AppHelpModel
        /// </summary>
        public AppHelpModel()
        {
            m_HelpMapDBContext = DbContextFactory.GetHelpMapDBContext();
        }

        #endregion

        #region public methods

        /// <summary>
        /// owns responsibility of fetching the help map from the persistence,
        /// which is shared resource across the application.
        /// </summary>
        /// <returns>collection of help map entries</returns>
        public IEnumerable<HelpMap> GetHelpMap()
        {
            try
            {
                if (m_HelpMapDBContext != null)
                {
                    return m_HelpMapDBContext.GetHelpMap();
                }
                return new List<HelpMap>();
            }
            catch (LANDENEXDbContextException )
            {
                throw;
            }
            catch (Exception exception)
            {
                throw  new LANDENEXModelException(exception);
            }
        }
        #endregion
    }
}
