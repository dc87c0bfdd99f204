/*
 * Prepares imported patient programs for storage and saves them all in one call. For each program
 * it normalises the encrypted monitor configuration settings and fills empty values with encrypted
 * defaults. It then flattens each central waveform's measured cuff and averaged pulse sequences
 * into comma-separated strings. When a new patient is being imported, it also marks both
 * thresholds as non-global and writes them to the study context. Only after every program has been
 * processed is the whole list passed to the patient program context, and that context's result
 * becomes the return value.
 */
#region [Using Directives]

using System;
using System.Collections.Generic;
using System.Text;
using ElsaFen.LANDENEX.Helper.Messages;

using ElsaFen.LANDENEX.Encrypter.Eunums;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Encrypter.Factory;
using ElsaFen.LANDENEX.Encrypter.Encrypter;
using ElsaFen.LANDENEX.Schemas;
using ElsaFen.LANDENEX.Domain.Helpers;
using ElsaFen.LANDENEX.Model.DBContextOperationContracts;
using ElsaFen.LANDENEX.Helper;

#endregion

namespace ElsaFen.LANDENEX.Model
{
    public class ImportModel
    {
        /// <summary>
        /// Returns false without touching the database when the list is null. An empty list skips
        /// the loop and goes straight to the save. The programs are changed in place, so the
        /// caller's objects carry the converted values afterwards.
        /// </summary>
        public bool SavePatientProgramData(long patientId, IList<LANDENEXPatientProgram> landenexPatientPrograms, bool isImportNewPatientInfo = false)
        {
            if (landenexPatientPrograms == null)
            {
                return false;
            }

            // Both builders are created once and cleared before each waveform is joined, so they
            // are reused across all programs and waveforms.
            var sbPulseData = new StringBuilder();
            var sbConvertData = new StringBuilder();
            foreach (LANDENEXPatientProgram landenexPatientProgram in landenexPatientPrograms)
            {
                #region convert monitor configuration settings

                if (landenexPatientProgram.MonitorConfigurationSettings != null)
                {
                    // One encrypter serves every decrypt and encrypt below, because the settings
                    // are held as encrypted strings.
                    var encrypter = EncrypterFactory.GetDatabaseEncrypter();
                    if (!string.IsNullOrEmpty(landenexPatientProgram.MonitorConfigurationSettings.CbpLockoutPeriod))
                    {
                        string resultCbpLockoutPeriod;
                        // A value that fails to decrypt is treated as already plain text and is
                        // checked as it stands.
                        try
                        {
                            resultCbpLockoutPeriod = encrypter.Decrypt(landenexPatientProgram.MonitorConfigurationSettings.CbpLockoutPeriod);
                        }
                        catch (Exception ex)
                        {
                            resultCbpLockoutPeriod = landenexPatientProgram.MonitorConfigurationSettings.CbpLockoutPeriod;
                        }
                        bool isBool;
                        // A lockout period that parses as true or false is a flag rather than a
                        // period, so it is replaced by an encrypted "120".
                        if (bool.TryParse(resultCbpLockoutPeriod, out isBool))
                        {
                            landenexPatientProgram.MonitorConfigurationSettings.CbpLockoutPeriod =
                                encrypter.Encrypt<string>("120");
                        }
                    }
                    // This runs before IsCbpPeriodLockout is filled in below, so any program that
                    // arrives without that flag gets the encrypted "120" period whatever value was
                    // checked above.
                    landenexPatientProgram.MonitorConfigurationSettings.CbpLockoutPeriod =
                        string.IsNullOrEmpty(landenexPatientProgram.MonitorConfigurationSettings.IsCbpPeriodLockout) ? encrypter.Encrypt<string>("120") : landenexPatientProgram.MonitorConfigurationSettings.CbpLockoutPeriod;

                    // Each empty status field gets the encrypted name of the UnKnown member of its
                    // enum.
                    landenexPatientProgram.MonitorConfigurationSettings.IsIncludeCbpStatus =
                        string.IsNullOrEmpty(landenexPatientProgram.MonitorConfigurationSettings.IsIncludeCbpStatus) ? encrypter.Encrypt<string>(Enum.GetName(typeof (CentralBPDataEnabledSetting), CentralBPDataEnabledSetting.UnKnown)) : landenexPatientProgram.MonitorConfigurationSettings.IsIncludeCbpStatus;

                    landenexPatientProgram.MonitorConfigurationSettings.IsCbpEnabledStatus =
                        string.IsNullOrEmpty(landenexPatientProgram.MonitorConfigurationSettings.IsCbpEnabledStatus) ? encrypter.Encrypt<string>(Enum.GetName(typeof (CentralBPDataEnabledSetting), CentralBPDataEnabledSetting.UnKnown)) : landenexPatientProgram.MonitorConfigurationSettings.IsCbpEnabledStatus;

                    landenexPatientProgram.MonitorConfigurationSettings.BluetoothEnabledStatus =
                        string.IsNullOrEmpty(landenexPatientProgram.MonitorConfigurationSettings.BluetoothEnabledStatus) ? encrypter.Encrypt<string>(Enum.GetName(typeof (BluetoothEnabledSetting), BluetoothEnabledSetting.UnKnown)) : landenexPatientProgram.MonitorConfigurationSettings.BluetoothEnabledStatus;

                    // The lockout flag is derived only when it is missing and central readings
                    // exist. The first central reading's decrypted date is compared with now minus
                    // 120 minutes: a reading 90 minutes old stores encrypted "True", and one 3
                    // hours old stores "False".
                    if (string.IsNullOrEmpty(landenexPatientProgram.MonitorConfigurationSettings.IsCbpPeriodLockout)
                        && landenexPatientProgram.CentralBPData.Count > 0)
                    {
                        var maxCentralData = landenexPatientProgram.CentralBPData[0];
                        var centralMaxTime = HelperFunctions.StringToDate(encrypter.Decrypt(maxCentralData.ReadingDate));
                        landenexPatientProgram.MonitorConfigurationSettings.IsCbpPeriodLockout = encrypter.Encrypt<string>((centralMaxTime >= DateTime.Now.AddMinutes(-120)).ToString());
                    }
                }

                #endregion

                #region convert SpotCuff wafeform PulseWave

                if (landenexPatientProgram.CentralWaveformData != null)
                {
                    foreach (var landenexCentralWaveData in landenexPatientProgram.CentralWaveformData)
                    {
                        if (landenexCentralWaveData.MeasuredBrachialCuffWaveform != null)
                        {
                            // Each value is followed by a comma and the final comma is cut off, so
                            // values 10, 12 and 15 become "10,12,15"; an empty sequence gives an
                            // empty string.
                            sbConvertData.Clear();
                            foreach (var strMea in landenexCentralWaveData.MeasuredBrachialCuffWaveform)
                            {
                                sbConvertData.Append(strMea);
                                sbConvertData.Append(",");
                            }
                            landenexCentralWaveData.MeasuredBrachialData = sbConvertData.Length > 0 ? sbConvertData.ToString().Remove(sbConvertData.Length - 1) : string.Empty;
                        }

                        if (landenexCentralWaveData.CentralAveragePressurePulse != null)
                        {
                            // The averaged pulse is joined the same way into its own string, using
                            // the second builder.
                            sbPulseData.Clear();
                            foreach (var strPulse in landenexCentralWaveData.CentralAveragePressurePulse)
                            {
                                sbPulseData.Append(strPulse);
                                sbPulseData.Append(",");
                            }
                            landenexCentralWaveData.CentralAveragePressurePulseData = sbPulseData.Length > 0 ? sbPulseData.ToString().Remove(sbPulseData.Length - 1) : string.Empty;
                        }
                    }
                }
                #endregion

                #region reset threshold flag
                // For a new patient, the imported thresholds are made patient-specific by clearing
                // IsGlobal before they are written against patientId.
                if (isImportNewPatientInfo)
                {
                    if (null != landenexPatientProgram.BrachialThreshold)
                    {
                        landenexPatientProgram.BrachialThreshold.IsGlobal = false;
                    }
                    if (null != landenexPatientProgram.CentralThreshold)
                    {
                        landenexPatientProgram.CentralThreshold.IsGlobal = false;
                    }

                    // A new context is opened and disposed for each program, so this update runs
                    // once per program inside the loop.
                    IABPMStudyDBContext abpmStudyDbContext = new ABPMStudyDBContext();
                    using (abpmStudyDbContext)
                    {
                        abpmStudyDbContext.UpdatePatientThresholds(landenexPatientProgram.BrachialThreshold,
                            landenexPatientProgram.CentralThreshold, patientId,
                             AuthEngine.Instance.LANDENEXLoggedInUser.UserId);
                    }
                }
                #endregion
            }
            // All programs are saved together after the loop, so every conversion above is
            // finished before this call sees the list.
            PatientProgramDBContext patientProgramDBContext = new PatientProgramDBContext();
            return patientProgramDBContext.SaveImportStudy(patientId, landenexPatientPrograms, AuthEngine.Instance.LANDENEXLoggedInUser.UserId);
        }
    }
}
