/*
 * Reads and writes two system parameters, Diagnostics and ExtraInformation, each stored as the
 * text ON or OFF through the system parameters context from the factory. The two readers return
 * true only when the stored value, upper-cased, equals ON. So on, On and ON all count as on, and
 * any other text counts as off. A null context also reads as off. SetDiagnostics writes both
 * values in one call.
 */
using System;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Model.DBContextFactory;
using ElsaFen.LANDENEX.Schemas;

namespace ElsaFen.LANDENEX.Model
{
    public class DiagnosticsModel
    {
        private readonly ISystemParametersDBContext m_SystemParametersDbContext;
        private const string DIAGNOSTICS = "Diagnostics";
        private const string ExtraInformation = "ExtraInformation";
        private const string ON = "ON";
        private const string OFF = "OFF";

        public DiagnosticsModel()
        {
            m_SystemParametersDbContext = DbContextFactory.GetSystemParametersDBContext();
        }

        /// <summary>
        /// Determines whether [is diagnostic on].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is diagnostic on]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsDiagnosticOn()
        {
            try
            {
                // A null parameter value makes ToUpper throw, and this reaches the caller as a
                // LANDENEXModelException rather than as false. The ExtraInformation reader behaves
                // the same way.
                if (m_SystemParametersDbContext != null &&
                    String.Compare(m_SystemParametersDbContext.GetSystemParameterValue(DIAGNOSTICS).ToUpper(), ON) == 0)
                {
                    return true;
                }
                return false;
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXModelException(exception);
            }
        }
        /// <summary>
        /// Determines whether [is extra information on].
        /// </summary>
        /// <returns> true or false. </returns>
        public bool IsExtraInformationOn()
        {
            try
            {
                if (m_SystemParametersDbContext != null &&
                    String.Compare(m_SystemParametersDbContext.GetSystemParameterValue(ExtraInformation).ToUpper(), ON) == 0)
                {
                    return true;
                }
                return false;
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXModelException(exception);
            }
        }

        /// <summary>
        /// Sets the diagnostics.
        /// </summary>
        /// <param name="mode">if set to <c>true</c> [mode].</param>
        /// <param name="extraInformation">if set to <c>true</c> [extra information]</param>
        public void SetDiagnostics(bool mode, bool extraInformation)
        {
            try
            {
                if (m_SystemParametersDbContext != null)
                {
                    // Diagnostics is written before ExtraInformation. If the first write fails,
                    // the second is not attempted, and with a null context nothing is written.
                    m_SystemParametersDbContext.SetSystemParameterValue(DIAGNOSTICS, mode ? ON : OFF);
                    m_SystemParametersDbContext.SetSystemParameterValue(ExtraInformation, extraInformation ? ON : OFF);
                }
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw new LANDENEXModelException(exception);
            }
        }
    }
}
