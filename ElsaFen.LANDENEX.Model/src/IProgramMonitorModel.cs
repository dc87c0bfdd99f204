using System;
using System.Collections.Generic;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;

namespace ElsaFen.LANDENEX.Model
{
  /// <summary>
  /// Interface for the methods exposed by the Program Monitor Model class
  /// </summary>
  public interface IProgramMonitorModel
  {
    #region Properties
    /// <summary>
    /// Gets or sets a value indicating whether [continue with upload].
    /// </summary>
    /// <value><c>true</c> if [continue with upload]; otherwise, <c>false</c>.</value>
    bool ContinueWithUpload { get; set; }

    /// <summary>
    /// Gets or sets the schedule table entries.
    /// </summary>
    /// <value>The schedule table entries.</value>
    List<SpecialTimePeriod> ScheduleTableEntries { get; set; }
    #endregion



    #region Events
    /// <summary>
    /// Occurs when [upload progress changed].
    /// </summary>
    event EventHandler<UploadProgressEventArgs> UploadProgressChanged;

    /// <summary>
    /// Occurs when [Sphygmocor not supported].
    /// </summary>
    event EventHandler<EventArgs> SphygmoCorNotSupported;
    #endregion



    #region Methods
    /// <summary>
    /// Called when [upload progress changed].
    /// </summary>
    /// <param name="e">The <see cref="UploadProgressEventArgs"/> instance containing the event data.</param>
    void OnUploadProgressChanged(UploadProgressEventArgs e);

    /// <summary>
    /// Raises the <see cref="SphygmoCorNotSupported"/> event.
    /// </summary>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    void OnSphygmoCorNotSupported(EventArgs e);

    /// <summary>
    /// Saves the program prescribe.
    /// </summary>
    /// <param name="patientProgramPrescribe">The patient program prescribe.</param>
    /// <param name="additionalTimePeriods">The additional time periods.</param>
    /// <param name="doseResponseSequence">The dose response sequence.</param>
    /// <returns>true when success else false</returns>
    bool SaveProgramPrescribe(LANDENEXMonitorConfigurationSettings patientProgramPrescribe, IEnumerable<LANDENEXAdditionalTimePeriod> additionalTimePeriods, IEnumerable<LANDENEXDoseResponseSequence> doseResponseSequence);

    /// <summary>
    /// Gets the program templates.
    /// </summary>
    /// <returns>Program Template Names</returns>
    IEnumerable<string> GetProgramTemplates();

    /// <summary>
    /// Gets the program template.
    /// </summary>
    /// <param name="templateName">Name of the template.</param>
    /// <returns>ProgramConfigurationTemplate when success else null</returns>
    ProgramConfigurationTemplate GetProgramTemplate(string templateName);

    /// <summary>
    /// Saves the program template.
    /// </summary>
    /// <param name="programConfigurationTemplate">The program configuration template.</param>
    /// <returns> true when success else false </returns>
    bool SaveProgramTemplate(ProgramConfigurationTemplate programConfigurationTemplate);

    /// <summary>
    /// Deletes the template.
    /// </summary>
    /// <param name="templateName">Name of the template.</param>
    /// <returns> true when success else false </returns>
    bool DeleteTemplate(string templateName);

    /// <summary>
    /// Opens the last template.
    /// </summary>
    /// <returns>Program Configuration Template</returns>
    ProgramConfigurationTemplate OpenLastTemplate();

    /// <summary>
    /// Sets the last open template.
    /// </summary>
    /// <param name="templateId">The template id.</param>
    void SetLastOpenTemplate(long templateId);

    /// <summary>
    /// Creates the device manager using the handle of the calling program.
    /// </summary>
    /// <param name="handle">Handle of the calling program.</param>
    /// <param name="monitorConfigurationParameters">The monitor configuration parameters.</param>
    /// <param name="selectedPort">The selected port.</param>
    /// <param name="isLogEnable">if set to <c>true</c> [is log enable].</param>
    /// <returns> true when success else false </returns>
    bool TryInitializeDevice(System.IntPtr handle, MonitorConfigurationParameters monitorConfigurationParameters, string selectedPort, bool isLogEnable);

    /// <summary>
    /// Uploads the program.
    /// </summary>
    /// <param name="monitorConfigurationParameters">The monitor configuration parameters.</param>
    /// <param name="additionalTimePeriods">The additional time periods.</param>
    /// <param name="timePeriodIndexes">The time period indexes.</param>
    /// <param name="doseResponseSequence">The dose response sequence.</param>
    /// <returns>true when success else false</returns>
    bool UploadProgram(MonitorConfigurationParameters monitorConfigurationParameters, List<SpecialTimePeriod> additionalTimePeriods, List<int> timePeriodIndexes, IEnumerable<LANDENEXDoseResponseSequence> doseResponseSequence);

    /// <summary>
    /// Cancels this instance.
    /// </summary>
    void Cancel();

    /// <summary>
    /// Creates the or update schedule table entries.
    /// </summary>
    /// <param name="additionalTimePeriods">The additional time periods.</param>
    /// <param name="awakeAsleepTime">The awake asleep time.</param>
    /// <param name="awakeIntervals">The awake intervals.</param>
    /// <param name="asleepIntervals">The asleep intervals.</param>
    void CreateOrUpdateScheduleTableEntries(List<SpecialTimePeriod> additionalTimePeriods, TimeRange awakeAsleepTime, System.Collections.ObjectModel.Collection<int> awakeIntervals, System.Collections.ObjectModel.Collection<int> asleepIntervals);
    #endregion
  }
}
