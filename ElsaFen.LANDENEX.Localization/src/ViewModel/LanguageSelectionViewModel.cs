/*
 * View model for choosing the UI language. The list comes from the Available_languages resource
 * string, and two verification languages are added on request or when one of them is already
 * active. The entry whose code matches the stored language is preselected. Save stores the
 * selection, starts a new instance of the application with "--restart" and shuts the current one
 * down. On failure it throws a LANDENEXException carrying a localized message, and Cancel only
 * raises the close event.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Localization.Properties;
using ElsaFen.LANDENEX.Model.DBContextFactory;
using ElsaFen.LANDENEX.Schemas;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.Localization.ViewModel
{
    public class LanguageSelectionViewModel : ViewModelBase
    {
        private LanguageDetail _currentLanguageDetail;
        /// <summary>
        /// Neither verification language is part of the resource list, so they appear only when
        /// added below.
        /// </summary>
        private static readonly LanguageDetail FakeLanguage = new LanguageDetail("fo", "Verification Language");
        private static readonly LanguageDetail FakeLanguageUI = new LanguageDetail("oc", "Verification Lang UI");
        private readonly ISystemParametersDBContext _systemParametersDBContext;

        public LanguageSelectionViewModel(bool insertFakeLanguage = false)
        {
            _systemParametersDBContext = DbContextFactory.GetSystemParametersDBContext();

            var languageCode = _systemParametersDBContext.GetCurrentLanguageCode();

            // Entries are split on '|' and then on ','. Only entries with exactly one comma are
            // kept, and both parts are trimmed. For example, "en, English|bad" gives one
            // LanguageDetail with code "en" and name "English".
            var languages = Resources.Available_languages
                .Split('|')
                .Select(keyValue => new { keyValue, parts = keyValue.Split(',') })
                .Where(b => b.parts.Length == 2)
                .Select(b => new LanguageDetail(
                    b.parts[0].Trim(), b.parts[1].Trim())
                );
            Languages = new ObservableCollection<LanguageDetail>(languages);
            // The verification languages are also added when one of them is the stored language,
            // so that the Single lookup below can find it.
            if (insertFakeLanguage || languageCode == FakeLanguage.LanguageCode || languageCode == FakeLanguageUI.LanguageCode)
            {
                Languages.Add(FakeLanguage);
                Languages.Add(FakeLanguageUI);
            }

            // Single throws when the stored code matches no entry or more than one entry.
            CurrentLanguage = Languages.Single(e => e.LanguageCode == languageCode);

            CancelCommand = new RelayCommand(p => ExecuteCancelCommand());
            SaveCommand = new RelayCommand(p => ExecuteSaveCommand());
        }

        /// <summary>
        /// Command to cancel the language selection
        /// </summary>
        public RelayCommand CancelCommand { get; set; }

        /// <summary>
        /// Command to save the selected language
        /// </summary>
        public RelayCommand SaveCommand { get; set; }

        public ObservableCollection<LanguageDetail> Languages { get; }

        public LanguageDetail CurrentLanguage
        {
            get { return _currentLanguageDetail; }
            set { SetProperty(ref _currentLanguageDetail, value); }
        }

        private void ExecuteCancelCommand()
        {
            RaiseClose(null, new EventArgs());
        }

        private void ExecuteSaveCommand()
        {
            // The process restarts only when SetCurrentLanguage reports success.
            if (_systemParametersDBContext.SetCurrentLanguage(CurrentLanguage))
            {
                // A new process is started from the resource assembly's location with "--restart"
                // before the running application shuts down.
                var processStart = new Process
                {
                    StartInfo = new ProcessStartInfo(Application.ResourceAssembly.Location)
                    {
                        Arguments = "--restart"
                    }
                };
                processStart.Start();
                Application.Current.Shutdown();
            }
            else
            {
                // Value runs through LocalizationManager, so the message is marked with "%" or "#"
                // when no provider is set or the key is missing.
                var expeption = new LocalizationData("LanguageChangeFailed", "Failed to change language", typeof(Resources));
                throw new LANDENEXException(new Exception(expeption.Value.ToString()));
            }
        }
    }
}
