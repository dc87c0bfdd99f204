/*
 * Turns one blood pressure study into a delimited text export and writes it to disk in a single
 * call. Write creates the target folder, builds every section in one StringBuilder, then hands the
 * whole text to the file wrapper. The sections come in a fixed order: the selected raw record
 * lists, then optional monitor settings, optional statistics and optional demographics. The
 * delimiter and the two event-code lists are fixed once in the constructor, but the central-BP
 * flag is read again each time a row is built. Any header builder and the row builder that pairs
 * with it must therefore add the same columns in the same order.
 */
namespace ElsaFen.LANDENEX.Export.FileWriters
{
	using Domain.Wrappers;
	using ViewModelHelper.Configuration;
	using ABPMStudy.ViewModel;
	using DataComponents;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Domain.Helpers;
	using Model;
	using Localization;
	using AppConfig;
	using CommonFunctions;
	using System.Globalization;
	using System.Text;
	using Helper;

	/// <summary>
	/// Ascii file writer to write a file.
	/// </summary>
	public class AsciiFileWriter
	{
		#region Private Members

		/// <summary>
		/// file wrapper.
		/// </summary>
		private readonly IFileWrapper _fileWrapper;

		/// <summary>
		/// directory wrapper.
		/// </summary>
		private readonly IDirectoryWrapper _directoryWrapper;

		/// <summary>
		/// path Wrapper.
		/// </summary>
		private readonly IPathWrapper _pathWrapper;

		/// <summary>
		/// export ascii configuration type.
		/// </summary>
		private readonly ExportASCIIContainer _asciiConfiguration;

		/// <summary>
		/// abp study data helper.
		/// </summary>
		private readonly IABPStudyDataHelper _abpPStudyDataHelper;

		/// <summary>
		/// the column delimiter.
		/// </summary>
		private readonly string _delimiter;

		/// <summary>
		/// Integer values of every PermanentTagEventCode member, filled once at construction. When
		/// a record's parsed error code is in this list, its brachial values and its central values
		/// are written as "--".
		/// </summary>
		private readonly List<int> _permanentTags;

		/// <summary>
		/// Integer values of every ErroneousEventCode member. In WriteCentralRecordResult a code in
		/// this list blanks the central columns to empty strings, unless the "--" case has already
		/// matched.
		/// </summary>
		private readonly List<int> _erroneousEvents;

		#endregion Private Members

		/// <summary>
		/// Create method.
		/// </summary>
		/// <returns> AsciiFileWriter object.</returns>
		public static AsciiFileWriter Create()
		{
			// Pairs concrete file, directory and path wrappers with the global export
			// configuration and the shared study-data helper. Callers that need other
			// collaborators, such as tests, can use the public constructor instead.
			return new AsciiFileWriter(new FileWrapper(),
									   new DirectoryWrapper(),
									   new PathWrapper(),
									   AppConfig.LandenexConfiguration.Instance.LandenexExport.ExportASCIIContainer,
									   ABPStudyDataHelper.Instance);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AsciiFileWriter"/> class.
		/// </summary>
		/// <param name="fileWrapper"> The file wrapper. </param>
		/// <param name="directoryWrapper"> The directory wrapper. </param>
		/// <param name="pathWrapper"> The path wrapper. </param>
		/// <param name="asciiConfiguration"> The ascii export configuration. </param>
		/// <param name="abpPStudyDataHelper"> The ABP study data helper. </param>
		public AsciiFileWriter(IFileWrapper fileWrapper,
							   IDirectoryWrapper directoryWrapper,
							   IPathWrapper pathWrapper,
							   ExportASCIIContainer asciiConfiguration,
							   IABPStudyDataHelper abpPStudyDataHelper)
		{
			this._fileWrapper = fileWrapper;

			this._directoryWrapper = directoryWrapper;

			this._pathWrapper = pathWrapper;
			this._asciiConfiguration = asciiConfiguration;
			this._abpPStudyDataHelper = abpPStudyDataHelper;
			// GetDelimiter reads _asciiConfiguration, so this assignment must stay after that
			// field is set. Later changes to the configured delimiter do not reach an instance
			// that already exists.
			this._delimiter = this.GetDelimiter();
			// Both event-code lists are built once here and reused for every record line, so the
			// enum values are not enumerated again for each row.
			_permanentTags = GetPermanentTagsAsList();
			_erroneousEvents = GetErroneousEventsAsList();
		}

		/// <summary>
		/// The write method.
		/// </summary>
		/// <param name="path">file path.</param>
		/// <param name="patientProgram">The LANDENEX patient program.</param>
		/// <param name="statisticsCalculationsModel"> The statistics calculation model.</param>
		public void Write(string path, LANDENEXPatientProgram patientProgram, StatisticsCalculationsModel statisticsCalculationsModel)
		{
			// create output directory if not exists.
			this._directoryWrapper.CreateDirectory(this._pathWrapper.GetDirectoryName(path));
			// Every section is appended to this one builder, and nothing is written until the last
			// line. If a section throws, the folder may already exist, but no file content is
			// written.
			var ascii = new StringBuilder();
			// One record header list is shared by all six record sections, so their columns line
			// up with the field order produced by BuildRecordLine.
			List<string> statisticHeaders = CreateStatisticHeaders();
			WriteRecords(patientProgram, ascii, statisticHeaders);
			// Only the record sections are always attempted. The three later sections are each
			// gated by their own configuration flag and keep this order in the output.
			if (_asciiConfiguration.IsAmuConfiguration)
			{
				WriteViewMonitorConfiguration(ascii, patientProgram);
			}
			if (_asciiConfiguration.IsStatistics)
			{
				WriteStatistics(ascii, patientProgram, statisticsCalculationsModel);
			}

			if (_asciiConfiguration.IsDemographics)
			{
				WriteDemographics(ascii, patientProgram);
			}
			// The file wrapper receives the complete text in a single call.
			this._fileWrapper.Write(path, ascii.ToString());
		}

		/// <summary>
		/// Writes one header row and one value row of 17 fields each. The two lists are matched by
		/// position, so a field added to one list needs a matching entry at the same index in the
		/// other.
		/// </summary>
		private void WriteDemographics(StringBuilder contentBuilder, LANDENEXPatientProgram patientProgram)
		{
			var demographicsHeaders = new List<string>()
			{
				"Patient Name",
				"Patient ID",
				"Race",
				"Sex",
				"Birthday",
				"Height",
				"Weight",
				"InsuranceID",
				"AssuranceId",
				"Bed",
				"AwakeSystolicLow",
				"AwakeDiastolicLow",
				"AsleepSystolicLow",
				"AsleepDiastolicLow",
				"Physician",
				"SpoonedState",
				"Study Reference"
			};
			contentBuilder.AppendLine(string.Join(_delimiter, demographicsHeaders));
			DateTime date;
			// The birth date is parsed with the current culture. When parsing fails, date is left
			// as DateTime.MinValue and result is false.
			var result = DateTime.TryParse(patientProgram.BirthDate, CultureInfo.CurrentCulture, DateTimeStyles.None, out date);
			// A string that parses to DateTime.MinValue is treated like a failed parse, so the
			// Birthday field is empty in both cases. Otherwise the value is written as a
			// current-culture short date.
			result &= date != DateTime.MinValue;
			// The name parts are joined with single spaces even when a part is null or empty. For
			// example, last name "A", first name "B" and no middle name give "A B " with a
			// trailing space.
			string patientName =
					(patientProgram.PatientLastName + " " + patientProgram.PatientFirstName + " " + patientProgram.PatientMiddleName);
			var gender = GetTranslatedGenderText(patientProgram.Gender);
			List<string> fields = new List<string>()
			{
				 patientName,
				 patientProgram.ExternalPatientID,
				 patientProgram.Race,
				 gender,
				 result ? date.ToShortDateString() : string.Empty,
				 patientProgram.Height,
				 patientProgram.Weight,
				 patientProgram.InsuranceID,
				 patientProgram.AssuranceId,
				 patientProgram.Bed,
				 patientProgram.AwakeSystolicLowThreshold.ToString(),
				 patientProgram.AwakeDiastolicLowThreshold.ToString(),
				 patientProgram.AsleepSystolicLowThreshold.ToString(),
				 patientProgram.AsleepDiastolicLowThreshold.ToString(),
				 patientProgram.Physician,
				 patientProgram.SpoonedState,
				 patientProgram.StudyReference
			};
			contentBuilder.AppendLine(string.Join(_delimiter, fields));
		}

		/// <summary>
		/// Lower-cases the stored gender and maps it to a localized label through a new
		/// LocalizationData. The gender must not be null, because ToLower is called on it directly.
		/// Any value other than "male" or "female", including unknown text, gets the same "Prefer
		/// not to say" label as "prefernottosay".
		/// </summary>
		private string GetTranslatedGenderText(string gender)
		{
			var localizationData = new LocalizationData();
			string text;
			switch (gender.ToLower())
			{
				case "male":
					text = localizationData.GetLocalizedValue("Male", "Male", typeof(Properties.Resources));
					break;
				case "female":
					text = localizationData.GetLocalizedValue("Female", "Female", typeof(Properties.Resources));
					break;
				case "prefernottosay":
					text = localizationData.GetLocalizedValue("Prefer_Not_To_Say", "Prefer not to say", typeof(Properties.Resources));
					break;
				default:
					text = localizationData.GetLocalizedValue("Prefer_Not_To_Say", "Prefer not to say", typeof (Properties.Resources));
					break;
			}
			return text;
		}

		/// <summary>
		/// Computes six summaries: brachial and central readings, each for overall, awake and
		/// asleep. It then writes the thresholds, the above-threshold counts, the loads, the
		/// per-parameter statistic blocks, the optional central-only blocks and finally the asleep
		/// dip. Each write method relies on the one before it for its header, so this order must be
		/// kept.
		/// </summary>
		private void WriteStatistics(StringBuilder contentBuilder,
									 LANDENEXPatientProgram patientProgram,
									 StatisticsCalculationsModel calculationsModel)
		{
			var summaryCalculationParameters = new StatisticsSummaryParameters()
			{
				Threshold = patientProgram.BrachialThreshold,
				AwakeTime = _abpPStudyDataHelper.AwakeTime,
				AsleepTime = _abpPStudyDataHelper.AsleepTime
			};
			// The awake range runs from the helper's awake time to its asleep time, and the asleep
			// range runs the other way. Both ranges are used for the brachial and the central
			// calculations below.
			var awakeRange = new TimeRange { DtStart = summaryCalculationParameters.AwakeTime, DtEnd = summaryCalculationParameters.AsleepTime };
			var asleepRange = new TimeRange { DtStart = summaryCalculationParameters.AsleepTime, DtEnd = summaryCalculationParameters.AwakeTime };

			var converter = new BPDataConverter();
			// Both conversions use the same event-code list, so brachial and central records are
			// classified against the same codes.
			var brachialBPDataReadings = converter.ConvertDataToBPRecord(patientProgram.BrachialBPData, patientProgram.BPDataEventCodes).ToList();
			var CentralBPDataReadings = converter.ConvertToCentralBpRecords(patientProgram.CentralBPData, patientProgram.BPDataEventCodes).ToList();
			// The central parameters use the central threshold and the program's own awake and
			// sleep strings, parsed with StringToDate. The brachial parameters above use the
			// helper's times instead.
			var CentralsummaryCalculationParameters = new StatisticsSummaryParameters()
			{
				Threshold = patientProgram.CentralThreshold,
				AwakeTime = HelperFunctions.StringToDate(patientProgram.AwakeTime),
				AsleepTime = HelperFunctions.StringToDate(patientProgram.SleepTime)
			};
			// A null range with StatisticType.Overall requests the whole-study summary. The awake
			// and asleep calls pass their matching range and type.
			var totalStatisticSummaryData = calculationsModel.GetStatisticSummary(brachialBPDataReadings, null, summaryCalculationParameters, StatisticType.Overall);
			var awakeStatisticSummaryData = calculationsModel.GetStatisticSummary(brachialBPDataReadings, awakeRange, summaryCalculationParameters, StatisticType.Awake);
			var asleepStatisticSummaryData = calculationsModel.GetStatisticSummary(brachialBPDataReadings, asleepRange, summaryCalculationParameters, StatisticType.Asleep);
			var centralAwakeStatisticSummaryData = calculationsModel.GetStatisticSummary(CentralBPDataReadings, awakeRange, CentralsummaryCalculationParameters, StatisticType.Awake);
			var centralasleepStatisticSummaryData = calculationsModel.GetStatisticSummary(CentralBPDataReadings, asleepRange, CentralsummaryCalculationParameters, StatisticType.Asleep);
			var centraltotalStatisticSummaryData = calculationsModel.GetStatisticSummary(CentralBPDataReadings, null, CentralsummaryCalculationParameters, StatisticType.Overall);

			// The threshold header and its value row are written as two separate calls. Both
			// consult IsIncludeCBP, so they gain the same eight central columns together.
			WriteThresholdHeader(contentBuilder);
			WriteThresholdResults(contentBuilder, patientProgram);
			WriteSummaryDataHeader(contentBuilder);

			WriteSummaryData(contentBuilder, patientProgram, awakeStatisticSummaryData, asleepStatisticSummaryData, centralAwakeStatisticSummaryData, centralasleepStatisticSummaryData);

			WritePercentageOfRecord(contentBuilder, patientProgram, totalStatisticSummaryData, awakeStatisticSummaryData, asleepStatisticSummaryData, centralAwakeStatisticSummaryData, centralasleepStatisticSummaryData, centraltotalStatisticSummaryData);

			// Each call writes awake, asleep and total blocks for one parameter. The BPParameters
			// value picks what is computed and the BPStatisticType value picks the header labels,
			// so the two must name the same measure.
			WriteStatisticsWithHeader(contentBuilder, calculationsModel, awakeRange, asleepRange, brachialBPDataReadings, CentralBPDataReadings, BPParameters.Sys, BPStatisticType.Sys);

			WriteStatisticsWithHeader(contentBuilder, calculationsModel, awakeRange, asleepRange, brachialBPDataReadings, CentralBPDataReadings, BPParameters.Dia, BPStatisticType.Dia);

			WriteStatisticsWithHeader(contentBuilder, calculationsModel, awakeRange, asleepRange, brachialBPDataReadings, CentralBPDataReadings, BPParameters.Hr, BPStatisticType.HR);

			WriteStatisticsWithHeader(contentBuilder, calculationsModel, awakeRange, asleepRange, brachialBPDataReadings, CentralBPDataReadings, BPParameters.Mean, BPStatisticType.Mean);

			WriteStatisticsWithHeader(contentBuilder, calculationsModel, awakeRange, asleepRange, brachialBPDataReadings, CentralBPDataReadings, BPParameters.Pp, BPStatisticType.PulsePressure);

			if (_asciiConfiguration.IsIncludeCBP)
			{
				// Valid brachial readings over the whole study are computed once and reused by all
				// three central-only blocks. GetStatistics fills brachial statistics from them but
				// does not output those statistics for cAP, cAIx and cAIx75, so these blocks carry
				// only central columns.
				var centralValidBPReadings = calculationsModel.GetValidBpReadings(brachialBPDataReadings, null, StatisticType.Overall);

				WriteCentralStatisticsWithHeader(contentBuilder, calculationsModel, awakeRange, asleepRange, CentralBPDataReadings, centralValidBPReadings, BPParameters.cAP, BPStatisticType.cAP);
				WriteCentralStatisticsWithHeader(contentBuilder, calculationsModel, awakeRange, asleepRange, CentralBPDataReadings, centralValidBPReadings, BPParameters.cAIX, BPStatisticType.cAIx);
				WriteCentralStatisticsWithHeader(contentBuilder, calculationsModel, awakeRange, asleepRange, CentralBPDataReadings, centralValidBPReadings, BPParameters.cAIX75, BPStatisticType.cAIx75);
			}
			// The asleep dip row is written whenever statistics are exported, whether or not
			// central BP is included.
			WriteAsleepData(contentBuilder, calculationsModel, brachialBPDataReadings, CentralBPDataReadings);
		}

		/// <summary>
		/// Builds the load header list and the value list in parallel: six brachial columns, plus
		/// three central systolic columns when central BP is included. A central threshold of -1
		/// writes "--" in place of the percentage.
		/// </summary>
		private void WritePercentageOfRecord(
			StringBuilder contentBuilder,
			LANDENEXPatientProgram patientProgram,
			StatisticSummaryData totalStatisticSummaryData,
			StatisticSummaryData awakeStatisticSummaryData,
			StatisticSummaryData asleepStatisticSummaryData,
			StatisticSummaryData centralAwakeStatisticSummaryData,
			StatisticSummaryData centralasleepStatisticSummaryData,
			StatisticSummaryData centraltotalStatisticSummaryData
			)
		{
			var dataFields = new List<string>
			{
				"Awake Sys Load",
				"Asleep Sys Load",
				"Awake Dia Load",
				"Asleep Dia Load",
				"Total Sys Load",
				"Total Dia Load"
			};
			var data = new List<string>
			{
				 awakeStatisticSummaryData.PercentageOfRecordsAboveSystolicThreshold.ToString(),
				 asleepStatisticSummaryData.PercentageOfRecordsAboveSystolicThreshold.ToString(),
				 awakeStatisticSummaryData.PercentageOfRecordsAboveDiastolicThreshold.ToString(),
				 asleepStatisticSummaryData.PercentageOfRecordsAboveDiastolicThreshold.ToString(),
				 totalStatisticSummaryData.PercentageOfRecordsAboveSystolicThreshold.ToString(),
				 totalStatisticSummaryData.PercentageOfRecordsAboveDiastolicThreshold.ToString()
			 };
			if (_asciiConfiguration.IsIncludeCBP)
			{
				dataFields.AddRange(new[] { "Awake cSys Load", "Asleep cSys Load", "Total cSys Load" });
				data.Add(patientProgram.CentralThreshold.AwakeSystolic == -1 ? "--" : centralAwakeStatisticSummaryData.PercentageOfRecordsAboveSystolicThreshold.ToString());
				data.Add(patientProgram.CentralThreshold.AsleepSystolic == -1 ? "--" : centralasleepStatisticSummaryData.PercentageOfRecordsAboveSystolicThreshold.ToString());
				// The total central load is suppressed only when both the awake and the asleep
				// central systolic thresholds are -1. For example, awake -1 and asleep 130 give
				// "--", a percentage, and then a total percentage.
				data.Add(patientProgram.CentralThreshold.AwakeSystolic == -1 && patientProgram.CentralThreshold.AsleepSystolic == -1 ? "--" : centraltotalStatisticSummaryData.PercentageOfRecordsAboveSystolicThreshold.ToString());
			}
			// Header row, value row, then two empty lines. The two empty lines separate sections
			// throughout the output.
			contentBuilder.AppendLine(string.Join(_delimiter, dataFields));
			contentBuilder.AppendLine(string.Join(_delimiter, data));
			contentBuilder.AppendLine();
			contentBuilder.AppendLine();
		}

		/// <summary>
		/// Writes a fixed four-column dip row. Brachial and central dips are both calculated with
		/// the helper's awake and asleep times.
		/// </summary>
		private void WriteAsleepData(StringBuilder contentBuilder,
									 StatisticsCalculationsModel calculationsModel,
									 List<BPRecord> BrachialBPDataReadings,
									 List<BPRecord> CentralBPDataReadings
			)
		{
			var columns = new List<string>
			{
				"Sys Asleep Dip %",
				"Dia Asleep Dip %",
				"cSys Asleep Dip %",
				"cDia Asleep Dip %"
			};
			contentBuilder.AppendLine(string.Join(_delimiter, columns));

			var BrachialasleepDip = calculationsModel.CalculateAsleepDip(BrachialBPDataReadings, _abpPStudyDataHelper.AwakeTime, _abpPStudyDataHelper.AsleepTime);
			var CentralasleepDip = calculationsModel.CalculateAsleepDip(CentralBPDataReadings, _abpPStudyDataHelper.AwakeTime, _abpPStudyDataHelper.AsleepTime);
			// Each dip is compared by its string form. A value that prints as "9999" is written as
			// "--", and any other value is written as it prints.
			var data = new List<string>
			{
				BrachialasleepDip.AsleepSystolicDip.ToString() == "9999"?"--":BrachialasleepDip.AsleepSystolicDip.ToString(),
				BrachialasleepDip.AsleepDiastolicDip.ToString() == "9999"?"--":BrachialasleepDip.AsleepDiastolicDip.ToString(),
				CentralasleepDip.AsleepSystolicDip.ToString() == "9999"?"--":CentralasleepDip.AsleepSystolicDip.ToString(),
				CentralasleepDip.AsleepDiastolicDip.ToString() == "9999"?"--":CentralasleepDip.AsleepDiastolicDip.ToString()
			};
			contentBuilder.AppendLine(string.Join(_delimiter, data));
			contentBuilder.AppendLine();
			contentBuilder.AppendLine();
		}

		/// <summary>
		/// Writes awake, asleep and total blocks for one central-only parameter, each with its own
		/// header row. The total block passes a null range with StatisticType.Overall.
		/// </summary>
		private void WriteCentralStatisticsWithHeader(StringBuilder contentBuilder,
													 StatisticsCalculationsModel calculationsModel,
													 TimeRange awaketimeRange,
													 TimeRange asleeptimeRange,
													 List<BPRecord> CentralBPDataReadings,
													 List<BPRecord> validBPReadings,
													 BPParameters parameter,
													 BPStatisticType statisticType
													 )
		{
			List<string> awakeStatisticsHeader = CreateAwakeStatisticHeader(statisticType);
			WriteCentralBPReading(contentBuilder, calculationsModel, validBPReadings, CentralBPDataReadings, awakeStatisticsHeader, parameter, awaketimeRange, StatisticType.Awake);

			List<string> asleepStatisticsHeader = CreateAsleepStatisticHeader(statisticType);
			WriteCentralBPReading(contentBuilder, calculationsModel, validBPReadings, CentralBPDataReadings, asleepStatisticsHeader, parameter, asleeptimeRange, StatisticType.Asleep);
			List<string> overallStatisticsHeader = CreateOverallStatisticHeader(statisticType);
			WriteCentralBPReading(contentBuilder, calculationsModel, validBPReadings, CentralBPDataReadings, overallStatisticsHeader, parameter, null, StatisticType.Overall);
		}

		/// <summary>
		/// Writes three header-and-values blocks for one parameter, in the order awake, asleep,
		/// total. Each block filters both reading lists to its own period before the statistics are
		/// computed.
		/// </summary>
		private void WriteStatisticsWithHeader(StringBuilder contentBuilder,
													 StatisticsCalculationsModel calculationsModel,
													 TimeRange awaketimeRange,
													 TimeRange asleeptimeRange,
													 List<BPRecord> BrachialBPDataReadings,
													 List<BPRecord> CentralBPDataReadings,
													 BPParameters parameter,
													 BPStatisticType statisticType
													 )
		{
			List<string> awakeStatisticsHeader = CreateAwakeStatisticHeader( statisticType);
			WriteBPReadings(contentBuilder, calculationsModel, BrachialBPDataReadings, CentralBPDataReadings, awakeStatisticsHeader, parameter, awaketimeRange, StatisticType.Awake);

			List<string> asleepStatisticsHeader = CreateAsleepStatisticHeader(statisticType);
			WriteBPReadings(contentBuilder, calculationsModel, BrachialBPDataReadings, CentralBPDataReadings, asleepStatisticsHeader, parameter, asleeptimeRange, StatisticType.Asleep);
			List<string> overallStatisticsHeader = CreateOverallStatisticHeader(statisticType);
			WriteBPReadings(contentBuilder, calculationsModel, BrachialBPDataReadings, CentralBPDataReadings, overallStatisticsHeader, parameter, null, StatisticType.Overall);
		}

		/// <summary>
		/// Only the central readings are filtered to the given range and type here. The brachial
		/// list is passed through as it was received.
		/// </summary>
		private void WriteCentralBPReading(StringBuilder contentBuilder,
											StatisticsCalculationsModel calculationsModel,
											List<BPRecord> validBPReadings,
											List<BPRecord> CentralBPDataReadings,
											List<string> statisticsHeader,
											BPParameters parameters,
											TimeRange timeRange = null,
											StatisticType statisticType = StatisticType.Overall)
		{
			// The header row comes first, then the values from GetStatistics, then two empty
			// lines. The header and the values must agree in column count for the current
			// IsIncludeCBP setting.
			contentBuilder.AppendLine(string.Join(_delimiter, statisticsHeader));
			var validCentralBPReadings = calculationsModel.GetValidBpReadings(CentralBPDataReadings, timeRange, statisticType);
			var centralStatistics = GetStatistics(parameters, validBPReadings, validCentralBPReadings, calculationsModel);
			contentBuilder.AppendLine(string.Join(_delimiter, centralStatistics));
			contentBuilder.AppendLine();
			contentBuilder.AppendLine();
		}

		/// <summary>
		/// Filters the brachial and central readings to the same period before GetStatistics turns
		/// them into mean, max, min and standard deviation columns.
		/// </summary>
		private void WriteBPReadings(StringBuilder contentBuilder,
									 StatisticsCalculationsModel calculationsModel,
									 List<BPRecord> BrachialBPDataReadings,
									 List<BPRecord> CentralBPDataReadings,
									 List<string> statisticsHeader,
									 BPParameters parameters,
									 TimeRange timeRange = null,
									 StatisticType statisticType = StatisticType.Overall)
		{
			contentBuilder.AppendLine(string.Join(_delimiter, statisticsHeader));
			var validBPReadings = calculationsModel.GetValidBpReadings(BrachialBPDataReadings, timeRange, statisticType);
			var validCentralBPReadings = calculationsModel.GetValidBpReadings(CentralBPDataReadings, timeRange, statisticType);

			var brachialStatistics = GetStatistics(parameters, validBPReadings, validCentralBPReadings, calculationsModel);
			contentBuilder.AppendLine(string.Join(_delimiter, brachialStatistics));
			contentBuilder.AppendLine();
			contentBuilder.AppendLine();
		}

		/// <summary>
		/// Writes only the value row. Its header comes from WriteSummaryDataHeader, which
		/// WriteStatistics calls just before, and both give four brachial columns plus two central
		/// columns when central BP is included.
		/// </summary>
		private void WriteSummaryData(StringBuilder contentBuilder,
										LANDENEXPatientProgram patientProgram,
										StatisticSummaryData awakeStatisticSummaryData,
										StatisticSummaryData asleepStatisticSummaryData,
										StatisticSummaryData centralAwakeStatisticSummaryData,
										StatisticSummaryData centralasleepStatisticSummaryData)
		{
			var strings = new List<string>
			{
				awakeStatisticSummaryData.RecordCountAboveSystolicThreshold.ToString(),
				asleepStatisticSummaryData.RecordCountAboveSystolicThreshold.ToString(),
				awakeStatisticSummaryData.RecordCountAboveDiastolicThreshold.ToString(),
				asleepStatisticSummaryData.RecordCountAboveDiastolicThreshold.ToString()
			};
			if (_asciiConfiguration.IsIncludeCBP)
			{
				// A central threshold of -1 writes "--" in place of the count, the same rule used
				// for the thresholds and loads.
				strings.Add(patientProgram.CentralThreshold.AwakeSystolic == -1 ? "--" : centralAwakeStatisticSummaryData.RecordCountAboveSystolicThreshold.ToString());
				strings.Add(patientProgram.CentralThreshold.AsleepSystolic == -1 ? "--" : centralasleepStatisticSummaryData.RecordCountAboveSystolicThreshold.ToString());
			}
			contentBuilder.AppendLine(string.Join(_delimiter, strings));
			contentBuilder.AppendLine();
			contentBuilder.AppendLine();
		}

		/// <summary>
		/// Header for the above-threshold counts. Its columns must stay in step with the values
		/// added in WriteSummaryData.
		/// </summary>
		private void WriteSummaryDataHeader(StringBuilder contentBuilder)
		{
			var headers = new List<string>
			{
				"Awake Sys Above Threshold Count",
				"Asleep Sys Above Threshold Count",
				"Awake Dia Above Threshold Count",
				"Asleep Dia Above Threshold Count"
			 };
			if (_asciiConfiguration.IsIncludeCBP)
			{
				headers.AddRange(new[] { "Awake cSys Above Threshold Count", "Asleep cSys Above Threshold Count" });
			}
			contentBuilder.AppendLine(string.Join(_delimiter, headers));
		}

		/// <summary>
		/// Brachial thresholds are written as stored, even when they are -1. Each of the eight
		/// central thresholds, written only when central BP is included, becomes "--" when it is
		/// -1. The values follow the order of WriteThresholdHeader.
		/// </summary>
		private void WriteThresholdResults(StringBuilder contentBuilder, LANDENEXPatientProgram patientProgram)
		{
			var data = new List<string>
			{
				patientProgram.BrachialThreshold.AwakeSystolic.ToString(),
				patientProgram.BrachialThreshold.AsleepSystolic.ToString(),
				patientProgram.BrachialThreshold.AwakeDiastolic.ToString(),
				patientProgram.BrachialThreshold.AsleepDiastolic.ToString()
			};
			if (_asciiConfiguration.IsIncludeCBP)
			{
				data.Add(patientProgram.CentralThreshold.AwakeSystolic == -1 ? "--" : patientProgram.CentralThreshold.AwakeSystolic.ToString());
				data.Add(patientProgram.CentralThreshold.AsleepSystolic == -1 ? "--" : patientProgram.CentralThreshold.AsleepSystolic.ToString());
				data.Add(patientProgram.CentralThreshold.AwakeCpp == -1 ? "--" : patientProgram.CentralThreshold.AwakeCpp.ToString());
				data.Add(patientProgram.CentralThreshold.AsleepCpp == -1 ? "--" : patientProgram.CentralThreshold.AsleepCpp.ToString());
				data.Add(patientProgram.CentralThreshold.AwakeCap == -1 ? "--" : patientProgram.CentralThreshold.AwakeCap.ToString());
				data.Add(patientProgram.CentralThreshold.AsleepCap == -1 ? "--" : patientProgram.CentralThreshold.AsleepCap.ToString());
				data.Add(patientProgram.CentralThreshold.AwakeCaix == -1 ? "--" : patientProgram.CentralThreshold.AwakeCaix.ToString());
				data.Add(patientProgram.CentralThreshold.AsleepCaix == -1 ? "--" : patientProgram.CentralThreshold.AsleepCaix.ToString());
			}
			contentBuilder.AppendLine(string.Join(_delimiter, data));
			contentBuilder.AppendLine();
			contentBuilder.AppendLine();
		}

		/// <summary>
		/// Four brachial threshold labels, then eight central labels when central BP is included.
		/// They are in the order that WriteThresholdResults writes its values.
		/// </summary>
		private void WriteThresholdHeader(StringBuilder contentBuilder)
		{
			var headers = new List<string>
			{
				"Awake Sys Threshold",
				"Asleep Sys Threshold",
				"Awake Dia Threshold",
				"Asleep Dia Threshold"
			};
			if (_asciiConfiguration.IsIncludeCBP)
			{
				headers.AddRange(new[] { "Awake cSys Threshold",
										"Asleep cSys Threshold",
										"Awake cPP Threshold",
										"Asleep cPP Threshold",
										"Awake cAP Threshold",
										"Asleep cAP Threshold",
										"Awake cAIx Threshold",
										"Asleep cAIx Threshold"});
			}
			contentBuilder.AppendLine(string.Join(_delimiter, headers));
		}

		/// <summary>
		/// Writes a title line, then one label/value row per monitor setting. When the settings
		/// object is null, every label is still written with an empty value.
		/// </summary>
		private void WriteViewMonitorConfiguration(StringBuilder contentBuilder, LANDENEXPatientProgram patientProgram)
		{
			var localizationData = new LocalizationData();
			// Flag settings stored as the string "1" are written as the localized ON word, and any
			// other present value is written as OFF. When settings exist, each of these string
			// flags must be non-null, because Equals is called on it.
			var yesWord = localizationData.GetLocalizedValue("ON", "ON", typeof(Properties.Resources));
			var noWord = localizationData.GetLocalizedValue("OFF", "OFF", typeof(Properties.Resources));
			contentBuilder.AppendLine("Monitor Configuration");

			var monitorConfigurationSettings = patientProgram.MonitorConfigurationSettings;
			string serialNumber = monitorConfigurationSettings == null ? string.Empty : monitorConfigurationSettings.DeviceSerialNumber;
			WriteValueWithTranslation(contentBuilder, localizationData, "SERIAL_NUMBER", "Serial Number:", serialNumber);

			string monitorVersion = monitorConfigurationSettings == null ? string.Empty : monitorConfigurationSettings.Version;
			WriteValueWithTranslation(contentBuilder, localizationData, "MONITOR_SOFTWARE_REVISION", "Firmware Version Number:", monitorVersion);

			// Monitor type is always written with an empty value.
			string monitorModel = string.Empty;
			WriteValueWithTranslation(contentBuilder, localizationData, "MONITOR_TYPE", "Monitor Type:", monitorModel);

			string startStudyFiveMin = monitorConfigurationSettings == null ? string.Empty : (monitorConfigurationSettings.StartStudyInFiveMinutes.Equals("1") ? yesWord : noWord);
			WriteValueWithTranslation(contentBuilder, localizationData, "Start_Study_In_5_Minutes", "Start study in 5 minutes:", startStudyFiveMin);

			string spc = monitorConfigurationSettings == null ? string.Empty : (monitorConfigurationSettings.SphygmoCor.Equals("1") ? yesWord : noWord);
			WriteValueWithTranslation(contentBuilder, localizationData, "SphygmoCor_is_enabled", "SphygmoCor is enabled:", spc);

			string maxPressure = monitorConfigurationSettings == null ? string.Empty : monitorConfigurationSettings.MaxPressure;
			WriteValueWithTranslation(contentBuilder, localizationData, "Max_Pressure", "Max Pressure:", maxPressure);
			// An interval type of "0" writes the Fixed key, and any other present value writes the
			// Standard key.
			string intervals = monitorConfigurationSettings == null
				? string.Empty
				: (monitorConfigurationSettings.IntervalType.Equals("0") ? IntervalDto.Fixed.Key : IntervalDto.Standard.Key);
			WriteValueWithTranslation(contentBuilder, localizationData, "INTERVALS", "Intervals:", intervals);
			string minTime = monitorConfigurationSettings == null ? string.Empty : monitorConfigurationSettings.MinTimeBetweenReading;
			WriteValueWithTranslation(contentBuilder, localizationData, "MIN_TIME_BETWEEN_READINGS", "Minimum Time between readings:", minTime);
			string retryAttempt = monitorConfigurationSettings == null ? string.Empty : (monitorConfigurationSettings.RetryAttempts.Equals("1") ? yesWord : noWord);
			WriteValueWithTranslation(contentBuilder, localizationData, "RETRY_ATTEMPTS", "Retry attempts:", retryAttempt);

			// These three settings are already booleans, so they map directly to ON or OFF without
			// a string comparison.
			string manualReading = monitorConfigurationSettings == null ? string.Empty : (monitorConfigurationSettings.IsManualReadingSelected ? yesWord : noWord);
			WriteValueWithTranslation(contentBuilder, localizationData, "MANUAL_READINGS", "Manual readings:", manualReading);
			string brachial = monitorConfigurationSettings == null ? string.Empty : (monitorConfigurationSettings.IsBrachialBloodPressureSelected ? yesWord : noWord);
			WriteValueWithTranslation(contentBuilder, localizationData, "BRACHIAL_BP_ONLY", "Brachial BP Only:", brachial);
			string central = monitorConfigurationSettings == null ? string.Empty : (monitorConfigurationSettings.IsCentralBloodPressureSelected ? yesWord : noWord);
			WriteValueWithTranslation(contentBuilder, localizationData, "BRACHIAL_BP_WITH_CENTRAL_BP", "Brachial BP w/ Central BP:", central);
			string audibleAlerts = monitorConfigurationSettings == null ? string.Empty : (monitorConfigurationSettings.AudibleAlerts.Equals("1") ? yesWord : noWord);
			WriteValueWithTranslation(contentBuilder, localizationData, "AUDIBLE_ALERTS", "Audible Alerts:", audibleAlerts);
			string eventMarkings = monitorConfigurationSettings == null ? string.Empty : (monitorConfigurationSettings.EventMarking.Equals("1") ? yesWord : noWord);
			WriteValueWithTranslation(contentBuilder, localizationData, "Event_Markings", "Event Markings:", eventMarkings);
			string dnButton = monitorConfigurationSettings == null ? string.Empty : (monitorConfigurationSettings.DayNightButton.Equals("1") ? yesWord : noWord);
			WriteValueWithTranslation(contentBuilder, localizationData, "DAY_NIGHT_BUTTON", "Day/night button:", dnButton);
			string displayResults = monitorConfigurationSettings == null ? string.Empty : (monitorConfigurationSettings.DisplayResults.Equals("1") ? yesWord : noWord);
			WriteValueWithTranslation(contentBuilder, localizationData, "DISPLAY_RESULTS", "Display Results:", displayResults);
			// Extra time periods and dose response sequences are written only for non-empty lists,
			// so an empty list produces no count row and no header.
			if (patientProgram.AdditionalTimePeriods != null && patientProgram.AdditionalTimePeriods.Count > 0)
			{
				WriteAdditionalTimePeriods(contentBuilder, localizationData, patientProgram);
			}
			if (patientProgram.DosageResponseSequences != null && patientProgram.DosageResponseSequences.Count > 0)
			{
				WriteDosageResponses(contentBuilder, localizationData, patientProgram);
			}
			//QC DATA
			if (monitorConfigurationSettings != null && monitorConfigurationSettings.IsQualityControlAdded.Equals("True"))
			{
				// Quality-control rows are written only when the settings exist and
				// IsQualityControlAdded is exactly "True". The comparison is ordinal and
				// case-sensitive, so "true" does not match.
				WriteQualityControl(contentBuilder, localizationData, monitorConfigurationSettings);
			}

			// The two empty lines separate this section from the statistics or demographics that
			// may follow.
			contentBuilder.AppendLine();
			contentBuilder.AppendLine();
		}

		/// <summary>
		/// Writes five label/value rows of quality-control figures. The values are copied as
		/// stored, without formatting.
		/// </summary>
		private void WriteQualityControl(StringBuilder sb, LocalizationData localizationData, LANDENEXMonitorConfigurationSettings monitorConfigurationSettings)
		{
			var reviewStart = monitorConfigurationSettings == null ? string.Empty : monitorConfigurationSettings.QCReviewPeriodStart;
			WriteValueWithTranslation(sb, localizationData, "QC_Review_Period_Start", "QC review period Start:", reviewStart);
			var reviewEnd = monitorConfigurationSettings == null ? string.Empty : monitorConfigurationSettings.QCReviewPeriodEnd;
			WriteValueWithTranslation(sb, localizationData, "QC_Review_Period_End", "QC review period End:", reviewEnd);
			var scheduled = monitorConfigurationSettings == null ? string.Empty : monitorConfigurationSettings.ReadingCapturePercent;
			WriteValueWithTranslation(sb, localizationData, "Scheduled_Readings_Captured", "Scheduled readings captured:", scheduled);
			var hour = monitorConfigurationSettings == null ? string.Empty : monitorConfigurationSettings.ReadingCapturePerHour;
			WriteValueWithTranslation(sb, localizationData, "READINGS_CAPTURED_PER_HOUR", "readings captured per hour:", hour);
			var hourReading = monitorConfigurationSettings == null ? string.Empty : monitorConfigurationSettings.HoursReading;
			WriteValueWithTranslation(sb, localizationData, "HOURS_CONTAINING_READINGS", "hours containing readings:", hourReading);
		}

		/// <summary>
		/// Writes a count row, then a localized four-column header, then one row per sequence.
		/// Name, duration, samples and time are written exactly as stored.
		/// </summary>
		private void WriteDosageResponses(StringBuilder sb, LocalizationData localizationData, LANDENEXPatientProgram patientProgram)
		{
			WriteValueWithTranslation(sb, localizationData, "Number_Of_Dose_Response_Sequences_Configured", "Number of dose response sequences(configured):", patientProgram.DosageResponseSequences.Count.ToString());
			var headers = new[]
			{
				localizationData.GetLocalizedValue("Name", "Name", typeof(Properties.Resources)),
				localizationData.GetLocalizedValue("Duration", "Duration", typeof(Properties.Resources)),
				localizationData.GetLocalizedValue("Samples", "Samples", typeof(Properties.Resources)),
				localizationData.GetLocalizedValue("Time", "Time", typeof(Properties.Resources)),
			};
			sb.AppendLine(string.Join(_delimiter, headers));
			foreach (DosageResponseSequence item in patientProgram.DosageResponseSequences)
			{
				var record = new[] { item.Name, item.Duration, item.Samples, item.Time };
				sb.AppendLine(string.Join(_delimiter, record));
			}
		}

		/// <summary>
		/// Writes a count row, a localized header, and one row per period. Start and end times use
		/// the custom pattern hh\:mm, where the backslash makes the colon a literal separator.
		/// </summary>
		private void WriteAdditionalTimePeriods(StringBuilder sb, LocalizationData localizationData, LANDENEXPatientProgram patientProgram)
		{
			WriteValueWithTranslation(sb, localizationData, "Number_Of_Time_Periods", "Number of time periods:", patientProgram.AdditionalTimePeriods.Count.ToString());
			var headers = new[]
			{
				localizationData.GetLocalizedValue("StartTime", "Start Time", typeof(Properties.Resources)),
				localizationData.GetLocalizedValue("EndTime", "End Time", typeof(Properties.Resources)),
				localizationData.GetLocalizedValue("BrachialBPInterval", "Brachial BP Interval", typeof(Properties.Resources)),
				localizationData.GetLocalizedValue("CentralBPInterval", "Central BP Interval", typeof(Properties.Resources)),
			};
			sb.AppendLine(string.Join(_delimiter, headers));
			foreach (SpecialTimePeriod item in patientProgram.AdditionalTimePeriods)
			{
				var fields = new[]
				{
					item.StartTime.ToString(@"hh\:mm"), item.EndTime.ToString(@"hh\:mm"), item.BrachialBPInterval.ToString(), item.CentralBPInterval.ToString()
				};
				sb.AppendLine(string.Join(_delimiter, fields));
			}
		}

		/// <summary>
		/// Looks up the label by key, falling back to the given default text, and writes it with
		/// the value on one delimited line. For example, with a comma delimiter, "Max Pressure:"
		/// and "X" give "Max Pressure:,X".
		/// </summary>
		private void WriteValueWithTranslation(StringBuilder sb,
			LocalizationData localizationData,
			string key,
			string defaultText,
			string value)
		{
			var text = localizationData.GetLocalizedValue(key, defaultText, typeof(Properties.Resources));
			sb.AppendLine(String.Join(_delimiter, new[] { text, value }));
		}

		/// <summary>
		/// Each of the six flags adds its own independent section, filtered from the brachial data.
		/// The sections come in a fixed order: edited all, awake and asleep, then omitted all,
		/// awake and asleep. One record can appear in several sections.
		/// </summary>
		private void WriteRecords(LANDENEXPatientProgram patientProgram, StringBuilder contentBuilder, List<string> statisticsHeader)
		{
			if (_asciiConfiguration.IsAllEditedBps)
			{
				// IsTagged and IsAwake are compared case-insensitively with the lowered bool text
				// "true" or "false". A record whose IsTagged holds other text falls into neither
				// the edited nor the omitted lists. These fields must be non-null, because ToLower
				// is called on them.
				var allEditedRecords = patientProgram.BrachialBPData.Where(bpData => bpData.IsTagged.ToLower() == false.ToString().ToLower())
					.ToList();
				WriteBPDataRecord(contentBuilder, "Edited BP Data Record Count", patientProgram, allEditedRecords, statisticsHeader);
			}
			if (_asciiConfiguration.IsAllAwakeEditedBps)
			{
				var allAwakeEditedRecords = patientProgram.BrachialBPData.Where(p => p.IsTagged.ToLower() == false.ToString().ToLower() &&
				   p.IsAwake.ToLower() == true.ToString().ToLower()).ToList();
				WriteBPDataRecord(contentBuilder, "Edited Awake BP Data Record Count", patientProgram, allAwakeEditedRecords, statisticsHeader);
			}

			if (_asciiConfiguration.IsAllAsleepEditedBps)
			{
				var allAsleepEditedRecords = patientProgram.BrachialBPData.Where(p => p.IsTagged.ToLower() == false.ToString().ToLower() && p.IsAwake.ToLower() == false.ToString().ToLower()).ToList();
				WriteBPDataRecord(contentBuilder, "Edited Asleep BP Data Record Count", patientProgram,
								  allAsleepEditedRecords, statisticsHeader);
			}

			if (_asciiConfiguration.IsAllOmittedBps)
			{
				var allOmittedBpsRecords = patientProgram.BrachialBPData.Where(bpData => bpData.IsTagged.ToLower() == true.ToString().ToLower())
					.ToList();
				WriteBPDataRecord(contentBuilder, "Omitted BP Data Record Count", patientProgram, allOmittedBpsRecords, statisticsHeader);
			}
			if (_asciiConfiguration.IsAllAwakeOmittedBps)
			{
				var allAwakeOmittedBpsRecords = patientProgram.BrachialBPData.Where(p => p.IsTagged.ToLower() == true.ToString().ToLower() && p.IsAwake.ToLower() == true.ToString().ToLower()).ToList();
				WriteBPDataRecord(contentBuilder, "Omitted Awake BP Data Record Count", patientProgram, allAwakeOmittedBpsRecords, statisticsHeader);
			}

			if (_asciiConfiguration.IsAllAsleepOmittedBps)
			{
				var allAsleepOmittedBpsRecords = patientProgram.BrachialBPData.Where(p => p.IsTagged.ToLower() == true.ToString().ToLower() && p.IsAwake.ToLower() == false.ToString().ToLower()).ToList();
				WriteBPDataRecord(contentBuilder, "Omitted Asleep BP Data Record Count", patientProgram,
								  allAsleepOmittedBpsRecords, statisticsHeader);
			}
		}

		/// <summary>
		/// Writes the section title, the record count, the shared column header, and then one line
		/// per record. The records passed here come from ToList, so the count line shows the list's
		/// own count.
		/// </summary>
		private void WriteBPDataRecord(StringBuilder contentBuilder, string text, LANDENEXPatientProgram patientProgram, List<AWPBPData> records, List<string> statisticsHeader)
		{
			contentBuilder.AppendLine(text);
			contentBuilder.AppendLine(records != null ? records.Count.ToString() : "0");
			contentBuilder.AppendLine(string.Join(_delimiter, statisticsHeader));
			BuildRecordLines(contentBuilder, records, patientProgram.CentralBPData);
			contentBuilder.AppendLine();
			contentBuilder.AppendLine();
		}

		/// <summary>
		/// For each brachial record, finds the first central record with the same RecordId by
		/// linear search. When the central collection is null, every line is built with no central
		/// record.
		/// </summary>
		private void BuildRecordLines(StringBuilder contentBuilder, List<AWPBPData> brachialRecords, IEnumerable<LANDENEXCentralBPData> centralRecords)
		{
			foreach (var record in brachialRecords)
			{
				var centralRecord = centralRecords != null ? centralRecords.FirstOrDefault(central => central.RecordId == record.RecordId) : null;
				contentBuilder.AppendLine(BuildRecordLine(record, centralRecord));
			}
		}

		/// <summary>
		/// Field order must match CreateStatisticHeaders: index, a constant "0" reason, four
		/// brachial values, the optional central values, five date parts, EC, the optional cEC and
		/// cQC, tag and comment. A delimiter follows every field, including the last, so each line
		/// ends with one.
		/// </summary>
		private string BuildRecordLine(AWPBPData record, LANDENEXCentralBPData centralRecord)
		{
			var sb = new StringBuilder();
			sb.Append(string.Format("{0}{1}", record.RecordId, _delimiter));
			sb.Append("0" + _delimiter);
			WriteRecordResult(sb, record);
			if (_asciiConfiguration.IsIncludeCBP)
			{
				WriteCentralRecordResult(sb, record, centralRecord);
			}
			WriteReadingDate(sb, record.ReadingDate);
			// The error code column is filled only when the code parses to a number above zero.
			// Then the original string is written, so "0" or unparseable text gives an empty
			// field.
			sb.Append((GetErrorCode(record) > 0 ? record.ErrorCode : string.Empty) + _delimiter);
			if (_asciiConfiguration.IsIncludeCBP)
			{
				// A missing central record writes empty cEC and cQC fields, keeping the column
				// count unchanged.
				sb.Append((centralRecord?.ErrorCode ?? string.Empty) + _delimiter);
				sb.Append((centralRecord?.QualityControl ?? string.Empty) + _delimiter);
			}
			bool tagresult;
			//True means record is tagged.
			bool.TryParse(record.IsTagged, out tagresult);
			//Tag is 0 if record is not tagged.
			sb.Append(string.Format("{0}{1}", tagresult ? 1 : 0, _delimiter));
			sb.Append(record.DiaryComment + _delimiter);
			return sb.ToString();
		}

		/// <summary>
		/// Parses the reading date with StringToDate and writes five numeric fields with no zero
		/// padding. DateTime.Hour is on a 24-hour clock, so 14:05 writes 14 and then 5.
		/// </summary>
		private void WriteReadingDate(StringBuilder sb, string readingDateString)
		{
			DateTime readingDate = HelperFunctions.StringToDate(readingDateString);
			sb.Append(string.Format("{0}{1}", readingDate.Hour, _delimiter));
			sb.Append(string.Format("{0}{1}", readingDate.Minute, _delimiter));
			sb.Append(string.Format("{0}{1}", readingDate.Month, _delimiter));
			sb.Append(string.Format("{0}{1}", readingDate.Day, _delimiter));
			sb.Append(string.Format("{0}{1}", readingDate.Year, _delimiter));
		}

		/// <summary>
		/// Chooses one of three outcomes for all eight central fields together: all "--", all
		/// empty, or the stored central values. The "--" case wins over the empty case because it
		/// is tested first.
		/// </summary>
		private void WriteCentralRecordResult(StringBuilder sb, AWPBPData record, LANDENEXCentralBPData centralRecord)
		{
			var errorCode = GetErrorCode(record);
			string
				centralSystolic,
				centralDiastolic,
				centralHeartRate,
				centralPulsePressure,
				centralAugmentationPressure,
				centralAugmentationIndex,
				centralAugmentationIndex75,
				centralMeanArterialPressure;
			// The central checks use null-conditional access, so a missing central record does not
			// match here. The brachial checks compare the exact string "0", while
			// WriteRecordResult parses the number. A permanent-tag error code also selects "--".
			if (centralRecord?.Systolic == "0" ||
				centralRecord?.Diastolic == "0" ||
				record.Systolic.Equals("0") ||
				record.Diastolic.Equals("0") ||
				_permanentTags.Contains(errorCode))
			{
				centralSystolic =
					centralDiastolic =
					centralHeartRate =
					centralPulsePressure =
					centralAugmentationPressure =
					centralAugmentationIndex =
					centralAugmentationIndex75 =
					centralMeanArterialPressure = "--";
			}
			else if (centralRecord == null || _erroneousEvents.Contains(errorCode))
			{
				centralSystolic =
					centralDiastolic =
					centralHeartRate =
					centralPulsePressure =
					centralAugmentationPressure =
					centralAugmentationIndex =
					centralAugmentationIndex75 =
					centralMeanArterialPressure = string.Empty;
			}
			else
			{
				centralSystolic = centralRecord.Systolic;
				centralDiastolic = centralRecord.Diastolic;
				centralHeartRate = centralRecord.HeartRate;
				centralPulsePressure = centralRecord.PulsePressure;
				centralAugmentationPressure = centralRecord.AugmentationPressure;
				centralAugmentationIndex = centralRecord.AugmentationIndex;
				centralAugmentationIndex75 = centralRecord.AugmentationIndex75;
				centralMeanArterialPressure = centralRecord.MeanArterialPressure;
			}

			sb.Append(centralSystolic + _delimiter);
			sb.Append(centralDiastolic + _delimiter);
			sb.Append(centralHeartRate + _delimiter);
			sb.Append(centralPulsePressure + _delimiter);
			// Only the last four central fields turn a stored "9999" into "NC". Systolic,
			// diastolic, heart rate and pulse pressure are written as they are.
			sb.Append((centralAugmentationPressure == "9999" ? "NC" : centralAugmentationPressure) + _delimiter);
			sb.Append((centralAugmentationIndex == "9999" ? "NC" : centralAugmentationIndex) + _delimiter);
			sb.Append((centralAugmentationIndex75 == "9999" ? "NC" : centralAugmentationIndex75) + _delimiter);
			sb.Append((centralMeanArterialPressure == "9999" ? "NC" : centralMeanArterialPressure) + _delimiter);
		}

		/// <summary>
		/// Parses systolic, diastolic and heart rate, with a failed parse giving 0. If any check
		/// fails, all four brachial fields, mean pressure included, become "--"; otherwise the
		/// original strings are written. For example, systolic 120, diastolic 80 and heart rate 35
		/// fail the 40 to 200 heart rate check, so all four are "--".
		/// </summary>
		private void WriteRecordResult(StringBuilder sb, AWPBPData record)
		{
			int systolicNumber;
			int.TryParse(record.Systolic, out systolicNumber);
			int diastolicNumber;
			int.TryParse(record.Diastolic, out diastolicNumber);
			int hrNumber;
			int.TryParse(record.HeartRate, out hrNumber);
			string systolic = record.Systolic;
			string diastolic = record.Diastolic;
			string hr = record.HeartRate;
			string meanArterialPressure = record.MeanArterialPressure;
			var errorCode = GetErrorCode(record);
			bool isPermanentTag = _permanentTags.Contains(errorCode);
			// Mean pressure is not range-checked itself, but it is suppressed together with the
			// others. A zero or unparseable value, a permanent tag, or any out-of-range value
			// triggers suppression.
			if (systolicNumber == 0 || diastolicNumber == 0 || isPermanentTag || IsSystolicNotInRange(systolicNumber) || IsDiastolicNotInRange(diastolicNumber) ||
				IsHeartRateNotInRange(hrNumber))
			{
				diastolic = "--";
				systolic = "--";
				hr = "--";
				meanArterialPressure = "--";
			}
			sb.Append(systolic + _delimiter);
			sb.Append(diastolic + _delimiter);
			sb.Append(hr + _delimiter);
			sb.Append(meanArterialPressure + _delimiter);
		}

		/// <summary>
		/// Bounds are inclusive: 25 and 260 are in range, and 24 or 261 are out. Diastolic uses the
		/// same limits.
		/// </summary>
		private bool IsSystolicNotInRange(int sysValue)
		{
			return sysValue < 25 || sysValue > 260;
		}
		private bool IsDiastolicNotInRange(int diaValue)
		{
			return diaValue < 25 || diaValue > 260;
		}
		/// <summary>
		/// The accepted heart rate runs from 40 to 200, inclusive.
		/// </summary>
		private bool IsHeartRateNotInRange(int hrValue)
		{
			return hrValue < 40 || hrValue > 200;
		}

		/// <summary>
		/// Returns the parsed error code, or -1 when the text is null or not an integer. The
		/// callers compare the result with zero and with the two event-code lists.
		/// </summary>
		private int GetErrorCode(AWPBPData record)
		{
			int errorCode;
			if (int.TryParse(record.ErrorCode, out errorCode))
			{
				return errorCode;
			}

			return -1;
		}

		/// <summary>
		/// Builds 14 columns without central BP and 24 with it: 6 leading columns, 8 central
		/// values, 6 date and error columns, 2 central codes, then Tag and Comments.
		/// BuildRecordLine fills them in this exact order.
		/// </summary>
		private List<string> CreateStatisticHeaders()
		{
			var headers = new List<string>
								{
									"Index",
									"Reason",
									"Sys",
									"Dia",
									"HR",
									"Mean"
								};
			if (_asciiConfiguration.IsIncludeCBP)
			{
				headers.AddRange(new[]
									 {
										"cSys",
										"cDia",
										"cHR",
										"cPP",
										"cAP",
										"cAIx",
										"cAIx@75",
										"cMAP"
									 });
			}
			headers.AddRange(new[] {
									"Hour",
									"Minute",
									"Month",
									"Day",
									"Year",
									"EC"});
			if (_asciiConfiguration.IsIncludeCBP)
			{
				headers.AddRange(new[] {
						  "cEC",
						  "cQC"});
			}
			headers.AddRange(new[] {
									"Tag",
									"Comments"});

			return headers;
		}

		/// <summary>
		/// Maps the configured delimiter to comma, space or tab. Any other enum value falls back to
		/// a comma.
		/// </summary>
		private string GetDelimiter()
		{
			string delimiter;
			switch (this._asciiConfiguration.SelectedDelimiters)
			{
				case ExportDelimeters.Comma:
					delimiter = ",";
					break;
				case ExportDelimeters.Space:
					delimiter = " ";
					break;
				case ExportDelimeters.Tab:
					delimiter = "\t";
					break;
				default:
					delimiter = ",";
					break;
			}
			return delimiter;
		}

		/// <summary>
		/// Fills one brachial and one central statistic object for the parameter from the given
		/// readings. It returns four brachial columns, unless the parameter is central-only, plus
		/// four central columns when central BP is included. These counts match the header
		/// builders: 8 or 4 for shared parameters and 4 for central-only ones.
		/// </summary>
		private List<string> GetStatistics(BPParameters parameterType,
										   List<BPRecord> validBPReadings,
										   List<BPRecord> validCentralBPReadings,
										   StatisticsCalculationsModel calculationsModel)
		{
			try
			{
				List<string> statistics = new List<string>();
				var brachialstatistics = new BPReadingsStatistic
				{
					BPParameterType = parameterType
				};
				var centralstatistics = new BPReadingsStatistic
				{
					BPParameterType = parameterType
				};
				// The three central-only parameters set ShowNegativeValues on both objects before
				// they are filled, so negative results are kept for them.
				if (parameterType.Equals(BPParameters.cAIX) ||
					parameterType.Equals(BPParameters.cAIX75) ||
					parameterType.Equals(BPParameters.cAP))
				{
					brachialstatistics.ShowNegativeValues = true;
					centralstatistics.ShowNegativeValues = true;
				}
				// Both fills use BrachialDependentCalculations with a null final argument,
				// whichever period the readings were filtered to.
				calculationsModel.FillBPReadingsStatistics(brachialstatistics, validBPReadings, StatisticType.BrachialDependentCalculations, null);
				calculationsModel.FillBPReadingsStatistics(centralstatistics, validCentralBPReadings, StatisticType.BrachialDependentCalculations,
														   null);
				if (IsCalculateBrachialStatistices(parameterType))
				{
					statistics.AddRange(new[]
					{														 
						     brachialstatistics.DisplayMean,
							 brachialstatistics.MaxWithTime,
							 brachialstatistics.MinWithTime,
							 brachialstatistics.StandardDeviation.ToString()
					});
				}

				if (_asciiConfiguration.IsIncludeCBP)
				{
					statistics.AddRange(new[]
					{
						  centralstatistics.DisplayMean,
						  centralstatistics.MaxWithTime,
						  centralstatistics.MinWithTime,
						  centralstatistics.StandardDeviation.ToString()
					});
				}
				return statistics;
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// True for every parameter except cAP, cAIx and cAIx75. Those three get central columns
		/// only.
		/// </summary>
		private bool IsCalculateBrachialStatistices(BPParameters parameterType)
		{
			return !parameterType.Equals(BPParameters.cAIX) && !parameterType.Equals(BPParameters.cAIX75) && !parameterType.Equals(BPParameters.cAP);
		}

		/// <summary>
		/// Returns four awake labels for the type, plus four central labels for the five shared
		/// types when central BP is included. The three central-only types add just their four
		/// labels, and an unhandled type returns an empty list.
		/// </summary>
		private List<string> CreateAwakeStatisticHeader(BPStatisticType bPStatisticType)
		{
			List<string> statisticHeaders = new List<string>();
			var IsIncludeCBP = _asciiConfiguration.IsIncludeCBP;
			switch (bPStatisticType)
			{
				case BPStatisticType.Sys:

					statisticHeaders.AddRange(new[] { "Awake Sys Mean", "Awake Sys Max", "Awake Sys Min", "Awake Sys Std Dev" });
					if (IsIncludeCBP)
						statisticHeaders.AddRange(new[] { "Awake cSys Mean", "Awake cSys Max", "Awake cSys Min", "Awake cSys Std Dev" });

					break;

				case BPStatisticType.Dia:
					statisticHeaders.AddRange(new[] { "Awake Dia Mean", "Awake Dia Max", "Awake Dia Min", "Awake Dia Std Dev" });
					if (IsIncludeCBP)
						statisticHeaders.AddRange(new[] { "Awake cDia Mean", "Awake cDia Max", "Awake cDia Min", "Awake cDia Std Dev" });

					break;
				case BPStatisticType.HR:
					statisticHeaders.AddRange(new[] { "Awake HR Mean", "Awake HR Max", "Awake HR Min", "Awake HR Std Dev" });
					if (IsIncludeCBP)
						statisticHeaders.AddRange(new[] { "Awake cHR Mean", "Awake cHR Max", "Awake cHR Min", "Awake cHR Std Dev" });
					break;
				case BPStatisticType.PulsePressure:
					statisticHeaders.AddRange(new[] { "Awake Pulse Pressure Mean", "Awake Pulse Pressure Max", "Awake Pulse Pressure Min", "Awake Pulse Pressure Std Dev" });
					if (IsIncludeCBP)
						statisticHeaders.AddRange(new[] { "Awake Central Pulse Pressure Mean", "Awake Central Pulse Pressure Max", "Awake Central Pulse Pressure Min", "Awake Central Pulse Pressure Std Dev" });
					break;
				case BPStatisticType.Mean:
					statisticHeaders.AddRange(new[] { "Awake MAP Mean", "Awake MAP Max", "Awake MAP Min", "Awake MAP Std Dev" });
					if (IsIncludeCBP)
						statisticHeaders.AddRange(new[] { "Awake cMAP Mean", "Awake cMAP Max", "Awake cMAP Min", "Awake cMAP Std Dev" });
					break;
				case BPStatisticType.cAIx:
					statisticHeaders.AddRange(new[] { "Awake cAIX Mean", "Awake cAIX Max", "Awake cAIX Min", "Awake cAIX Std Dev" });

					break;
				case BPStatisticType.cAIx75:

					statisticHeaders.AddRange(new[] { "Awake cAIX@75 Mean", "Awake cAIX@75 Max", "Awake cAIX@75 Min", "Awake cAIX@75 Std Dev" });
					break;
				case BPStatisticType.cAP:
					statisticHeaders.AddRange(new[] { "Awake cAP Mean", "Awake cAP Max", "Awake cAP Min", "Awake cAP Std Dev" });
					break;
			}

			return statisticHeaders;
		}
		/// <summary>
		/// Mirrors the awake header builder with "Asleep" labels. The same rules decide which
		/// central labels are added and which types return nothing.
		/// </summary>
		private List<string> CreateAsleepStatisticHeader(BPStatisticType bPStatisticType)
		{
			List<string> statisticHeaders = new List<string>();
			var IsIncludeCBP = _asciiConfiguration.IsIncludeCBP;
			switch (bPStatisticType)
			{
				case BPStatisticType.Sys:
					statisticHeaders.AddRange(new[] { "Asleep Sys Mean", "Asleep Sys Max", "Asleep Sys Min", "Asleep Sys Std Dev" });
					if (IsIncludeCBP)
						statisticHeaders.AddRange(new[] { "Asleep cSys Mean", "Asleep cSys Max", "Asleep cSys Min", "Asleep cSys Std Dev" });

					break;

				case BPStatisticType.Dia:
					statisticHeaders.AddRange(new[] { "Asleep Dia Mean", "Asleep Dia Max", "Asleep Dia Min", "Asleep Dia Std Dev" });
					if (IsIncludeCBP)
						statisticHeaders.AddRange(new[] { "Asleep cDia Mean", "Asleep cDia Max", "Asleep cDia Min", "Asleep cDia Std Dev" });
					break;
				case BPStatisticType.HR:
					statisticHeaders.AddRange(new[] { "Asleep HR Mean", "Asleep HR Max", "Asleep HR Min", "Asleep HR Std Dev" });
					if (IsIncludeCBP)
						statisticHeaders.AddRange(new[] { "Asleep cHR Mean", "Asleep cHR Max", "Asleep cHR Min", "Asleep cHR Std Dev" });
					break;
				case BPStatisticType.PulsePressure:
					statisticHeaders.AddRange(new[] { "Asleep Pulse Pressure Mean", "Asleep Pulse Pressure Max", "Asleep Pulse Pressure Min", "Asleep Pulse Pressure Std Dev" });
					if (IsIncludeCBP)
						statisticHeaders.AddRange(new[] { "Asleep Central Pulse Pressure Mean", "Asleep Central Pulse Pressure Max", "Asleep Central Pulse Pressure Min", "Asleep Central Pulse Pressure Std Dev" });
					break;
				case BPStatisticType.Mean:
					statisticHeaders.AddRange(new[] { "Asleep MAP Mean", "Asleep MAP Max", "Asleep MAP Min", "Asleep MAP Std Dev" });
					if (IsIncludeCBP)
						statisticHeaders.AddRange(new[] { "Asleep cMAP Mean", "Asleep cMAP Max", "Asleep cMAP Min", "Asleep cMAP Std Dev" });
					break;
				case BPStatisticType.cAIx:
					statisticHeaders.AddRange(new[] { "Asleep cAIX Mean", "Asleep cAIX Max", "Asleep cAIX Min", "Asleep cAIX Std Dev" });
					break;
				case BPStatisticType.cAIx75:
					statisticHeaders.AddRange(new[] { "Asleep cAIX@75 Mean", "Asleep cAIX@75 Max", "Asleep cAIX@75 Min", "Asleep cAIX@75 Std Dev" });
					break;
				case BPStatisticType.cAP:
					statisticHeaders.AddRange(new[] { "Asleep cAP Mean", "Asleep cAP Max", "Asleep cAP Min", "Asleep cAP Std Dev" });
					break;

			}
			return statisticHeaders;
		}
		/// <summary>
		/// Mirrors the awake header builder with "Total" labels, used for the blocks that pass a
		/// null range and StatisticType.Overall.
		/// </summary>
		private List<string> CreateOverallStatisticHeader(BPStatisticType bPStatisticType)
		{
			List<string> statisticHeaders = new List<string>();
			var IsIncludeCBP = _asciiConfiguration.IsIncludeCBP;
			switch (bPStatisticType)
			{
				case BPStatisticType.Sys:
					statisticHeaders.AddRange(new[] { "Total Sys Mean", "Total Sys Max", "Total Sys Min", "Total Sys Std Dev" });
					if (IsIncludeCBP)
						statisticHeaders.AddRange(new[] { "Total cSys Mean", "Total cSys Max", "Total cSys Min", "Total cSys Std Dev" });

					break;
				case BPStatisticType.Dia:
					statisticHeaders.AddRange(new[] { "Total Dia Mean", "Total Dia Max", "Total Dia Min", "Total Dia Std Dev" });
					if (IsIncludeCBP)
						statisticHeaders.AddRange(new[] { "Total cDia Mean", "Total cDia Max", "Total cDia Min", "Total cDia Std Dev" });
					break;
				case BPStatisticType.HR:
					statisticHeaders.AddRange(new[] { "Total HR Mean", "Total HR Max", "Total HR Min", "Total HR Std Dev" });
					if (IsIncludeCBP)
						statisticHeaders.AddRange(new[] { "Total cHR Mean", "Total cHR Max", "Total cHR Min", "Total cHR Std Dev" });
					break;
				case BPStatisticType.PulsePressure:
					statisticHeaders.AddRange(new[] { "Total Pulse Pressure Mean", "Total Pulse Pressure Max", "Total Pulse Pressure Min", "Total Pulse Pressure Std Dev" });
					if (IsIncludeCBP)
						statisticHeaders.AddRange(new[] { "Total Central Pulse Pressure Mean", "Total Central Pulse Pressure Max", "Total Central Pulse Pressure Min", "Total Central Pulse Pressure Std Dev" });
					break;
				case BPStatisticType.Mean:
					statisticHeaders.AddRange(new[] { "Total MAP Mean", "Total MAP Max", "Total MAP Min", "Total MAP Std Dev" });
					if (IsIncludeCBP)
						statisticHeaders.AddRange(new[] { "Total cMAP Mean", "Total cMAP Max", "Total cMAP Min", "Total cMAP Std Dev" });
					break;
				case BPStatisticType.cAIx:
					statisticHeaders.AddRange(new[] { "Total cAIX Mean", "Total cAIX Max", "Total cAIX Min", "Total cAIX Std Dev" });
					break;
				case BPStatisticType.cAIx75:
					statisticHeaders.AddRange(new[] { "Total cAIX@75 Mean", "Total cAIX@75 Max", "Total cAIX@75 Min", "Total cAIX@75 Std Dev" });
					break;
				case BPStatisticType.cAP:
					statisticHeaders.AddRange(new[] { "Total cAP Mean", "Total cAP Max", "Total cAP Min", "Total cAP Std Dev" });
					break;
			}
			return statisticHeaders;
		}

		/// <summary>
		/// Cast&lt;int&gt; unboxes each enum value, which works because the enum's values are
		/// stored as int. The result holds every declared member's value.
		/// </summary>
		private List<int> GetErroneousEventsAsList()
		{
			return Enum.GetValues(typeof(ErroneousEventCode)).Cast<int>().ToList();
		}
		/// <summary>
		/// Lists the integer value of every PermanentTagEventCode member. The record writers check
		/// parsed error codes against this list.
		/// </summary>
		private List<int> GetPermanentTagsAsList()
		{
			return Enum.GetValues(typeof(PermanentTagEventCode)).Cast<int>().ToList();
		}

	}
}
