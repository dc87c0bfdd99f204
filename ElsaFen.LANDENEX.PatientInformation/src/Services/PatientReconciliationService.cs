/*
 * Decides whether two patient records agree and, when they do not, opens a window where the user
 * merges them. Match compares demographic fields one at a time, and a blank source field accepts
 * any target value. DisplayMisMatches shows the mismatch view model in a child window and copies
 * its merged patient and selected id into a PatientReconciliationOutput unless the user cancelled.
 */
using System;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Extensions;
using ElsaFen.LANDENEX.Domain.Helpers;
using ElsaFen.LANDENEX.PatientInformation.ViewModel;
using ElsaFen.LANDENEX.WindowLauncher;

namespace ElsaFen.LANDENEX.PatientInformation.Services
{
  /// <summary>
  /// Result of the mismatch window; after a cancel, PatientId keeps its default of 0 and
  /// MergedPatient stays null.
  /// </summary>
  public class PatientReconciliationOutput
  {
    public long PatientId { get; set; }
    public LANDENEXPatient MergedPatient { get; set; }
    public bool Cancelled { get; set; }
  }

  public class PatientReconciliationService : IPatientReconciliationService
  {
    private readonly IMapperService _mapper;

    public static PatientReconciliationService Create()
    {
      return new PatientReconciliationService(AutoMapperService.Create());
    }

    public PatientReconciliationService(IMapperService mapper)
    {
      _mapper = mapper;
    }

    /// <summary>
    /// The check is one-sided: blanks are ignored only on the source side. A target of "Smith" and
    /// a blank source match, but swapping them does not. InvariantCulture comparison is
    /// case-sensitive, so "Smith" and "smith" differ. The &amp;&amp; chain stops at the first field
    /// that differs.
    /// </summary>
    public bool Match(LANDENEXPatient target, LANDENEXPatient source)
    {
      return
        // Patient Demographics Data
          StringFieldMatch(target.PatientFirstName, source.PatientFirstName, StringComparison.InvariantCulture) &&
          StringFieldMatch(target.PatientLastName, source.PatientLastName, StringComparison.InvariantCulture) &&
          StringFieldMatch(target.PatientMiddleName, source.PatientMiddleName, StringComparison.InvariantCulture) &&
          DateFieldsMatch(target.BirthDate, source.BirthDate) &&
          StringFieldMatch(target.InsuranceId, source.InsuranceId, StringComparison.InvariantCulture) &&
          StringFieldMatch(target.InsurancStatus, source.InsurancStatus, StringComparison.InvariantCulture) &&
          StringFieldMatch(target.Gender, source.Gender, StringComparison.InvariantCulture) &&
          StringFieldMatch(target.Race, source.Race, StringComparison.InvariantCulture) &&
          StringFieldMatch(target.Weight, source.Weight, StringComparison.InvariantCulture) &&
          StringFieldMatch(target.Height, source.Height, StringComparison.InvariantCulture) &&
          StringFieldMatch(target.Phone1, source.Phone1, StringComparison.InvariantCulture) &&
          StringFieldMatch(target.Phone2, source.Phone2, StringComparison.InvariantCulture) &&
          StringFieldMatch(target.AddressLine1, source.AddressLine1, StringComparison.InvariantCulture) &&
          StringFieldMatch(target.AddressLine2, source.AddressLine2, StringComparison.InvariantCulture) &&
          StringFieldMatch(target.AddressLine3, source.AddressLine3, StringComparison.InvariantCulture) &&
          StringFieldMatch(target.City, source.City, StringComparison.InvariantCulture) &&
          StringFieldMatch(target.State, source.State, StringComparison.InvariantCulture) &&
          StringFieldMatch(target.Country, source.Country, StringComparison.InvariantCulture) &&
          StringFieldMatch(target.PostalCode, source.PostalCode, StringComparison.InvariantCulture);
    }

    public PatientReconciliationOutput DisplayMisMatches(LANDENEXPatient target, LANDENEXPatient source, string sourceText)
    {
      var launcher = new ChildWindowLauncherFacade();
      var viewModel = new MismatchPatientViewModel(sourceText, target, source, _mapper);
      var output = new PatientReconciliationOutput();
      // Subscribed before the window opens so that a cancel raised while it is shown is recorded
      // in output.
      viewModel.Cancelled += (sender, args) => output.Cancelled = true;

      launcher.LaunchChildWindow(Properties.Resources.Fields_Do_Not_Match, viewModel,
        new View.MismatchPatientView());

      // Values are read from the view model after LaunchChildWindow returns.
      if (!output.Cancelled)
      {
        output.MergedPatient = viewModel.MergedPatient;
        output.PatientId = viewModel.SelectedPatientId;
      }

      return output;
    }

    /// <summary>
    /// A source that StringEmptyIfNull turns into an empty string matches anything. Otherwise both
    /// sides are normalized the same way before comparing, so a null target equals an empty one.
    /// </summary>
    private static bool StringFieldMatch(string targetField, string sourceField, StringComparison comparison)
    {
      if (sourceField.StringEmptyIfNull() == string.Empty)
        return true;

      return targetField.StringEmptyIfNull().Equals(sourceField.StringEmptyIfNull(), comparison);
    }

    private static bool DateFieldsMatch(string targetDate, string sourceDate)
    {
      // Text equality, including the blank-source rule, is tried first; two differently formatted
      // strings for the same day fail here and go on to parsing.
      if (StringFieldMatch(targetDate, sourceDate, StringComparison.InvariantCulture))
        return true;

      // Only reached with a non-blank source, so a blank target counts as a mismatch and is never
      // parsed.
      if (targetDate.StringEmptyIfNull() == string.Empty || sourceDate.StringEmptyIfNull() == string.Empty)
        return false;

      return HelperFunctions.StringToDate(targetDate) == HelperFunctions.StringToDate(sourceDate);
    }
  }
}
