using System;
using System.Collections.Generic;
using System.Linq;
using ElsaFen.LANDENEX.AppConfig;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.ABPMStudy.ViewModel
{
    /// <summary>
    /// View model of the summary tab: the interpretive summary of the open study, built by InterpretiveSummaryModel
    /// for the chosen guideline (kept for the program's run, so the report gives the summary shown).
    /// </summary>
    public class SummaryViewModel : ViewModelBase
    {
        private static string _selectedSummaryOption = InterpretiveSummaryOptions.Disable.ToString();

        /// <summary>Gets or sets what is called when the shown data changes.</summary>
        public Action ResetExportButtonState { get; set; }

        /// <summary>Gets the guidelines: option name and the text shown.</summary>
        public IDictionary<string, string> SummaryOptions { get; } = new InterpretiveSummaryModel().GetSummaryOptions();

        /// <summary>Gets or sets the name of the chosen guideline (InterpretiveSummaryOptions).</summary>
        public string SelectedSummaryOption
        {
            get { return _selectedSummaryOption; }
            set
            {
                _selectedSummaryOption = value;
                NotifyPropertyChange("SelectedSummaryOption");
                NotifyPropertyChange("InterpretiveSummary");
                ResetExportButtonState?.Invoke();
            }
        }

        /// <summary>
        /// Gets the interpretive summary: one text of the part's resources for each statement the guideline gives the study.
        /// </summary>
        public string InterpretiveSummary
        {
            get
            {
                var study = ABPStudyDataHelper.Instance;
                if (study.LANDENEXPatientProgram == null || !Enum.TryParse(_selectedSummaryOption, out InterpretiveSummaryOptions option)
                    || option == InterpretiveSummaryOptions.Disable)
                {
                    return string.Empty;
                }

                var model = new InterpretiveSummaryModel
                {
                    CurrentSummaryOptions = option,
                    PediatricThreshold = study.PediatricThreshold,
                    Gender = study.Gender,
                    HeightInCentimeters = study.HeightInCentimeters
                };
                model.InitializeSummaryModel(LandenexConfiguration.Instance.LandenexData.DataParamterOptionsContainer.IsWhiteCoatAnalysis,
                    study.AwakeTime, study.AsleepTime, study.BrachialBPDataReadings, study.LANDENEXPatientProgram);
                model.InitializeStandards();
                // A paediatric guideline's period statements come from its own model (the adult guidelines' come with GetSummaryStatments).
                (option == InterpretiveSummaryOptions.Wuhl ? model.Wuhl : model.Sorgel)?.GetStatments();
                model.GetSummaryStatments();
                return string.Join(Environment.NewLine, model.SummaryStatments.Keys.Select(statement => Statement(model, option, statement)));
            }
        }

        /// <summary>
        /// A statement's text. A paediatric period's text is a format the model fills with the classification and the mmHg
        /// values; its arguments differ when systolic and diastolic classify alike, which has a text of its own.
        /// </summary>
        private static string Statement(InterpretiveSummaryModel model, InterpretiveSummaryOptions option, string statement)
        {
            if (!PediatricStatements.TryGetValue(statement, out StatisticType period))
            {
                return Text(statement);
            }

            bool isClassificationSame = model.IsPediatricSysDiaClassificationSame(period);
            return model.GetPediatricBpStatment(Text(isClassificationSame ? statement + "_SameClassification" : statement), period,
                option == InterpretiveSummaryOptions.Wuhl ? PediatricBpReference.Wuhl : PediatricBpReference.Soergel, isClassificationSame);
        }

        private static string Text(string key)
        {
            return LocalizationManager.Instance().Translate(key, key, typeof(Properties.Resources));
        }

        /// <summary>The period statements of the Wuhl and Soergel summaries.</summary>
        private static readonly Dictionary<string, StatisticType> PediatricStatements = new Dictionary<string, StatisticType>
        {
            { SummaryStatment.TheOverallSummaryStatment.ToString(), StatisticType.OverAll },
            { SummaryStatment.TheAwakeSummaryStatment.ToString(), StatisticType.Awake },
            { SummaryStatment.TheAsleepSummaryStatment.ToString(), StatisticType.Asleep },
            { SummaryStatment.SoregelsOverall.ToString(), StatisticType.OverAll },
            { SummaryStatment.SoregelsAwake.ToString(), StatisticType.Awake },
            { SummaryStatment.SoregelsAsleep.ToString(), StatisticType.Asleep }
        };
    }
}
