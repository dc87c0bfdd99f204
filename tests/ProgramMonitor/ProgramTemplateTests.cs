/*
 * Exercises ProgramMonitorViewModel through a minimal IProgramMonitorModel (Store) and a
 * configuration that turns central BP on and allows two special periods. WithViewModel primes the
 * translated texts, opens the view model inside a LocalDatabaseConfiguration scope and hands it to
 * each test. Build reaches the view model's non-public builder methods by reflection, giving the
 * template or dose-response rows it would save or upload. The tests check three things. The
 * interval type and the central BP choice round-trip into a saved template. A template from a
 * freshly opened window fills its database rows without null required fields. A dose-response
 * row's central interval reaches a simulated monitor's schedule unchanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Interop;
using ElsaFen.LANDENEX.CommonFunctions;
using ElsaFen.LANDENEX.DeviceCommunication;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ProgramMonitor.ViewModel;
using ElsaFen.LANDENEX.Schemas;
using ElsaFen.LANDENEX.WhiteLabel;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.ProgramMonitor
{
    public class ProgramTemplateTests
    {
        /// <summary>
        /// Implements only what the tests reach: OpenLastTemplate returns Last, GetProgramTemplates
        /// returns an empty list, and the events drop every subscriber. Save, load, delete, device
        /// initialisation and upload throw NotSupportedException, so an unexpected call to any of
        /// them fails the test.
        /// </summary>
        private class Store : IProgramMonitorModel
        {
            /// <summary>
            /// Template that OpenLastTemplate hands back; null means no template was opened before.
            /// </summary>
            public ProgramConfigurationTemplate Last;
            public bool ContinueWithUpload { get; set; }
            public List<SpecialTimePeriod> ScheduleTableEntries { get; set; }
            /// <summary>
            /// Empty accessors, so progress and unsupported-device notices reach no handler here.
            /// </summary>
            public event EventHandler<UploadProgressEventArgs> UploadProgressChanged { add { } remove { } }
            public event EventHandler<EventArgs> SphygmoCorNotSupported { add { } remove { } }
            public void OnUploadProgressChanged(UploadProgressEventArgs e) { }
            public void OnSphygmoCorNotSupported(EventArgs e) { }
            public bool SaveProgramPrescribe(LANDENEXMonitorConfigurationSettings p, IEnumerable<LANDENEXAdditionalTimePeriod> a, IEnumerable<LANDENEXDoseResponseSequence> d) { throw new NotSupportedException(); }
            public IEnumerable<string> GetProgramTemplates() { return new string[0]; }
            public ProgramConfigurationTemplate GetProgramTemplate(string name) { throw new NotSupportedException(); }
            public bool SaveProgramTemplate(ProgramConfigurationTemplate t) { throw new NotSupportedException(); }
            public bool DeleteTemplate(string name) { throw new NotSupportedException(); }
            public ProgramConfigurationTemplate OpenLastTemplate() { return Last; }
            public void SetLastOpenTemplate(long id) { }
            public bool TryInitializeDevice(IntPtr h, MonitorConfigurationParameters p, string port, bool log) { throw new NotSupportedException(); }
            public bool UploadProgram(MonitorConfigurationParameters p, List<SpecialTimePeriod> a, List<int> i, IEnumerable<LANDENEXDoseResponseSequence> d) { throw new NotSupportedException(); }
            public void Cancel() { }
            public void CreateOrUpdateScheduleTableEntries(List<SpecialTimePeriod> a, TimeRange t, Collection<int> aw, Collection<int> asl) { }
        }

        /// <summary>
        /// Only Features is set by WithViewModel; Data stays null.
        /// </summary>
        private class Configuration : IConfigurationProvider
        {
            public ConfigurationData Data { get; set; }
            public FeaturesToggles Features { get; set; }
        }

        /// <summary>
        /// Runs the test on a program monitor window opened on the last template (null: none, as on a fresh install).
        /// </summary>
        private static void WithViewModel(ProgramConfigurationTemplate lastTemplate, Action<ProgramMonitorViewModel> test)
        {
            // The view models' texts name no resource type, so Translate would search their assembly's types, whose views
            // need WPF's PresentationFramework (not here): look the same keys and default texts up in the same resources first.
            foreach (var text in new[] { new[] { "None", "None" }, new[] { "mins", "mins" }, new[] { "Check Patient", "Check_Patient" } })
            {
                text[0].Translate(text[1], typeof(global::ElsaFen.LANDENEX.ProgramMonitor.Properties.Resources));
            }

            // The patient and order lookups are built but never run.
            using (new LocalDatabaseConfiguration())
            {
                // The view model gets IntPtr.Zero as its window handle and null as its last
                // argument, and the test runs before the database configuration scope is disposed.
                test(new ProgramMonitorViewModel(IntPtr.Zero, new Store { Last = lastTemplate }, new Configuration { Features = new FeaturesToggles { CentralBloodPressure = true, SpecialPeriodsLimits = 2 } }, null));
            }
        }

        /// <summary>
        /// Calls a non-public instance method by name and casts its result to T. The name must
        /// match exactly one such method: GetMethod throws AmbiguousMatchException on overloads and
        /// returns null for a missing name.
        /// </summary>
        private static T Build<T>(ProgramMonitorViewModel viewModel, string method, params object[] arguments)
        {
            return (T)typeof(ProgramMonitorViewModel).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(viewModel, arguments);
        }

        // The template as GetProgramTemplate reads it back: central BP lives in BrachialBPonly only.
        [Fact]
        public void A_template_keeps_its_interval_type_and_central_bp_choice()
        {
            // BrachialBPonly false means central readings are taken as well, so the window should
            // open with its central BP flag set; awake and asleep hours are stored as text.
            var last = new ProgramConfigurationTemplate { TemplateName = "T", AwakeTimeHour = "7:00", SleepTimeHour = "22:00", IntervalType = "Standard", BrachialBPonly = false, MaxPressure = 220 };
            WithViewModel(last, viewModel =>
            {
                // Each call builds a new template from the view model's current state, so save()
                // is called again after every change.
                Func<ProgramConfigurationTemplate> save = () => Build<ProgramConfigurationTemplate>(viewModel, "BuildTemplate", "T");

                // Opening the template: Standard interval type, and BrachialBPonly false shows as
                // central BP on.
                Assert.Equal(new object[] { "Standard", true }, new object[] { viewModel.IntervalType, viewModel.SphygmoCor });
                // Saving writes the choice back inverted: central BP on is stored as
                // BrachialBPonly false.
                Assert.Equal(new object[] { "Standard", false }, new object[] { save().IntervalType, save().BrachialBPonly });
                // After switching to Fixed and turning central BP off, the template must store the
                // interval key "Fixed" and BrachialBPonly true.
                viewModel.IntervalType = IntervalDto.Fixed.Key;
                viewModel.SphygmoCor = false;
                Assert.Equal(new object[] { "Fixed", true }, new object[] { save().IntervalType, save().BrachialBPonly });
            });
        }

        // A fresh install opens the window on no template: no arm chosen, a special period added is left unnamed.
        [Fact]
        public void A_template_of_a_freshly_opened_window_fills_its_rows_and_nothing_unchosen_is_deleted()
        {
            WithViewModel(null, viewModel =>
            {
                // Adds one special time period and one dose-response row, both left as added, so
                // their names and choices stay unset.
                viewModel.Standard.AddTimePeriodCommand.Execute(null);
                viewModel.AddSequenceCommand.Execute(null);
                viewModel.DoseResponseSequences.Single().CentralBPInterval = null; // the row's combo drops a choice its new list lacks
                // The template the view model would save under the name T.
                var template = Build<ProgramConfigurationTemplate>(viewModel, "BuildTemplate", "T");

                // As ProgramMonitorDBContext.SaveProgramTemplate fills the template's rows (required fields throw on null).
                ProgramMonitorDBContext.SetTemplateValues(new LANDENEX.Schemas.ProgramTemplate(), template);
                // The unnamed special period must be written with an empty sequence name, not
                // null.
                Assert.Equal(string.Empty, ProgramMonitorDBContext.NewTemplateTimePeriod(1, template.LANDENEXAdditionalTimePeriods.Single()).SequenceName);
                // The dropped central interval is saved as the Standard view model's None value
                // and passes through the schema row's CentralBPInterval property unchanged.
                Assert.Equal(viewModel.Standard.None, new ProgramTemplateDoseResponseSequence { CentralBPInterval = template.DoseResponseSequences.Single().CentralBPInterval }.CentralBPInterval);

                // With no template opened there is nothing to delete, so the delete command stays
                // disabled.
                Assert.False(viewModel.DeleteTemplateCommand.CanExecute(null));
            });
        }

        // The monitor reads a dose-response row's central value as a multiple of that row's own brachial interval.
        [Fact]
        public void A_dose_response_row_is_programmed_at_the_central_interval_picked_for_its_brachial_interval()
        {
            // Makes UNutmegdllWrapperFactory hand out the monitor simulator, so the upload below
            // needs no device.
            Environment.SetEnvironmentVariable(UNutmegdllWrapperFactory.UseMonitorSimulatorKey, "true");
            try
            {
                WithViewModel(null, viewModel =>
                {
                    viewModel.AddSequenceCommand.Execute(null);
                    var row = viewModel.DoseResponseSequences.Single();
                    row.BrachialBPInterval = viewModel.TimeIntervals.IntervalCollection[5]; // 30 minutes; the awake rate is 15
                    row.CentralBPInterval = StandardViewModel.CentralIntervals(row.BrachialBPInterval, viewModel.Standard.None)[2]; // as the row's combo lists it: 60 minutes
                    // The rows as the view model passes them on to UploadProgram.
                    var sequences = Build<List<LANDENEXDoseResponseSequence>>(viewModel, "BuildDoseResponseSequences");

                    var factory = new UNutmegdllWrapperFactory();
                    // A ProgramMonitorModel over the simulator, so the upload runs the model's own
                    // path.
                    var model = new ProgramMonitorModel(factory.CreateUNutmegdllWrapper());
                    // TryInitializeDevice keeps the window's message source; no window is hosted here.
                    typeof(ProgramMonitorModel).GetField("src", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(model, Activator.CreateInstance(typeof(HwndSource), true));
                    // Awake day from 7:00 to 22:00 of the current date.
                    var day = new TimeRange { DtStart = DateTime.Today.AddHours(7), DtEnd = DateTime.Today.AddHours(22) };
                    // Builds the schedule from no special periods; UploadProgram below takes the
                    // entries this call leaves in ScheduleTableEntries.
                    model.CreateOrUpdateScheduleTableEntries(new List<SpecialTimePeriod>(), day, new Collection<int> { 3, 0 }, new Collection<int> { 5, 0 });
                    // The upload must report success before the programmed schedule is read back.
                    Assert.True(model.UploadProgram(new MonitorConfigurationParameters { ExternalPatientId = "P-4", MonitorTime = DateTime.Now }, model.ScheduleTableEntries, new List<int> { 0, 1 }, sequences));

                    // A second wrapper from the same factory downloads what the simulator was
                    // programmed with; the test expects schedule entry 26 to hold the row's
                    // brachial interval and central multiple.
                    var programmed = factory.CreateUNutmegdllWrapper().DownLoadConfig().schedule[26];
                    // With the row's 30-minute brachial interval, 60 minutes is stored as a
                    // multiple of 2. Against the 15-minute awake rate it would be a multiple of 4.
                    Assert.Equal("60", BPDataConverter.GetCentralTimeInterval(programmed.interval, programmed.cbpInterval));
                    Assert.Equal('N', factory.CreateUNutmegdllWrapper().DownLoadConfig().TO250ScratchpadEx[528]); // quality control off
                });
            }
            finally
            {
                // The variable is process-wide, so it is removed even on failure to keep the
                // simulator from leaking into other tests.
                Environment.SetEnvironmentVariable(UNutmegdllWrapperFactory.UseMonitorSimulatorKey, null);
            }
        }
    }
}
