/*
 * Tests the domain services against hand-written IGroupModel and IOrderModel implementations and
 * small built-up studies and patients. The areas covered are tag filling from a study, patient
 * merging, group filtering, serialization round trips, unique file names, helper extensions and
 * order creation with default study references. Each test class builds its own fixtures, so the
 * classes share no state. The order model keeps added and updated orders in separate lists that
 * the assertions read back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Files;
using ElsaFen.LANDENEX.Domain.Groups.Models;
using ElsaFen.LANDENEX.Domain.Groups.Services;
using ElsaFen.LANDENEX.Domain.Helpers;
using ElsaFen.LANDENEX.Domain.Orders.Models;
using ElsaFen.LANDENEX.Domain.Orders.Services;
using ElsaFen.LANDENEX.Domain.Patients.Models;
using ElsaFen.LANDENEX.Domain.Patients.Services;
using ElsaFen.LANDENEX.Domain.Serialization;
using ElsaFen.LANDENEX.Domain.XML;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.Domain
{
    public class XmlTagsReplacerTests
    {
        /// <summary>
        /// Three brachial readings cover an awake reading, an asleep reading, and a tagged reading
        /// with an error code. The only central reading shares RecordId 2, so only the second
        /// brachial reading gets central values.
        /// </summary>
        private static LANDENEXPatientProgram Study()
        {
            var study = new LANDENEXPatientProgram
            {
                ExternalPatientID = "P-7", PatientFirstName = "Ann", PatientLastName = "Smith & Co", Gender = "Female", BirthDate = "1960-03-21"
            };
            study.ReferringPhysician.LastName = "Doe";
            study.ReferringPhysician.FirstName = "Jo";
            study.BrachialBPData.Add(new AWPBPData { RecordId = 1, ReadingDate = "2020-01-02 09:05:00", Systolic = "121", IsTagged = "false", IsAwake = "true" });
            study.BrachialBPData.Add(new AWPBPData { RecordId = 2, ReadingDate = "2020-01-02 14:30:00", Systolic = "133", IsTagged = "false", IsAwake = "false" });
            study.BrachialBPData.Add(new AWPBPData { RecordId = 3, ReadingDate = "2020-01-02 15:00:00", Systolic = "0", IsTagged = "true", IsAwake = "false", ErrorCode = "E8" });
            study.CentralBPData.Add(new LANDENEXCentralBPData { RecordId = 2, Systolic = "118", AugmentationIndex = "9999" });
            return study;
        }

        [Fact]
        public void Export_template_tags_are_filled_from_the_study()
        {
            // Most tags use the %@%{...} form, and the last name uses the %@%[...] form. The
            // ReadingSetAll markers enclose the text that is repeated once per reading.
            var template = "<p id=\"%@%{PatientID}\" n=\"%@%[PatientLastName]\" s=\"%@%{PatientSexId}\" b=\"%@%{PatientBirthDate}\" r=\"%@%{ReferringPhysician}\"/>" +
                           "<all n=\"%@%{ReadingCountAll}\">%@%{ReadingSetAllStart}<r no=\"%@%{ReadingNo}\" t=\"%@%{TimeOfReading}\" x=\"%@%{ReadingDateTimeXML}\" s=\"%@%{Systolic}\" cs=\"%@%{cSys}\" ai=\"%@%{cAIx}\"/>%@%{ReadingSetAllEnd}</all>";

            var xml = new XMLTagsReplacerService().ReplaceXmlTags(Study(), template);

            // The ampersand is escaped, Female becomes F, and the birth date loses its leading
            // zeros as 1960/3/21. The physician is written as last name then first name with a
            // trailing space, and ReadingCountAll counts all three readings.
            Assert.StartsWith("<p id=\"P-7\" n=\"Smith &amp; Co\" s=\"F\" b=\"1960/3/21\" r=\"Doe Jo \"/><all n=\"3\">", xml);
            // Reading 1 has no central match, so cSys and cAIx are empty. ReadingDateTimeXML packs
            // the date and time down to minutes, so 2020-01-02 09:05 becomes 202001020905.
            Assert.Contains("<r no=\"1\" t=\"09:05:00\" x=\"202001020905\" s=\"121\" cs=\"\" ai=\"\"/>", xml);
            // Reading 2 takes cSys 118 from the central data, and its augmentation index of 9999
            // is written as NC.
            Assert.Contains("<r no=\"2\" t=\"14:30:00\" x=\"202001021430\" s=\"133\" cs=\"118\" ai=\"NC\"/>", xml);
            Assert.DoesNotContain("%@%", xml);
        }

        /// <summary>
        /// From the study, reading 1 is awake, reading 2 is asleep and untagged, and reading 3 is
        /// tagged with error code E8. The Editted set holds readings 1 and 2, so it must give
        /// 2:1,2, as its output.
        /// </summary>
        [Theory]
        [InlineData("Awake", "1")]
        [InlineData("Asleep", "2")]
        [InlineData("Omitted", "3")]
        [InlineData("Editted", "1,2")]
        public void Reading_sections_take_only_their_readings(string set, string numbers)
        {
            // For Awake this builds
            // %@%{ReadingCountAwake}:%@%{ReadingSetAwakeStart}%@%{ReadingNo},%@%{ReadingSetAwakeEnd}.
            // The output is the count, a colon, and each reading number followed by a comma.
            var template = $"%@%{{ReadingCount{set}}}:%@%{{ReadingSet{set}Start}}%@%{{ReadingNo}},%@%{{ReadingSet{set}End}}";

            var xml = new XMLTagsReplacerService().ReplaceXmlTags(Study(), template);

            Assert.Equal($"{numbers.Split(',').Length}:{numbers},", xml);
        }

        [Fact]
        public void Dose_sections_repeat_per_sequence_with_their_readings()
        {
            var study = Study();
            // The dose section repeats once per sequence. Name becomes Sequence plus the
            // SequenceId, Time is the start time to the minute, and the inner set lists SrNo 7 at
            // 16:15:00 with systolic 140. The study's brachial readings must not appear inside it.
            var sequence = new DosageResponseSequence { SequenceId = 4, StartTime = new DateTime(2020, 1, 2, 16, 0, 0) };
            sequence.DosageResponseReadings.Add(new BPDataReading { SrNo = 7, ReadingDateTime = new DateTime(2020, 1, 2, 16, 15, 0), BrachialSysValueDisplay = "140" });
            study.DosageResponseSequences.Add(sequence);

            var xml = new XMLTagsReplacerService().ReplaceXmlTags(study,
                "%@%{DoseSetStart}<d n=\"%@%{Name}\" t=\"%@%{Time}\">%@%{ReadingSetStart}<r %@%{ReadingNo} %@%{TimeOfReading} %@%{Systolic}/>%@%{ReadingSetEnd}</d>%@%{DoseSetEnd}");

            Assert.Equal("<d n=\"Sequence 4\" t=\"16:00\"><r 7 16:15:00 140/></d>", xml);
        }
    }

    public class PatientServicesTests
    {
        private static LANDENEXPatient Patient(string first, string city, string phone) =>
            new LANDENEXPatient { PatientFirstName = first, City = city, Phone1 = phone };

        [Theory]
        [InlineData(MergeOptions.KeepPatientFromDatabase, "Ann")]
        [InlineData(MergeOptions.KeepOriginalPatientData, "Ann")]
        [InlineData(MergeOptions.UseImportedPatient, "Anna")]
        [InlineData(MergeOptions.UseImportedPatientData, "Anna")]
        public void Imported_patient_is_merged_into_the_stored_one_by_option(MergeOptions option, string first)
        {
            // The stored patient has no phone and the imported one has an empty city. Whichever
            // side wins the first name, the result keeps Rome and gains 777.
            var stored = Patient("Ann", "Rome", null);
            var imported = Patient("Anna", "", "777");

            // For every option, Merge writes into the stored instance and returns that same
            // instance.
            var merged = new PatientMergerService().Merge(stored, imported, option);

            // the chosen side wins, but an empty field is filled from the other side
            Assert.Same(stored, merged);
            Assert.Equal(new[] { first, "Rome", "777" }, new[] { merged.PatientFirstName, merged.City, merged.Phone1 });
        }

        private class GroupModel : IGroupModel
        {
            /// <summary>
            /// Fails the test if the service asks for anything but All, so the group filtering has
            /// to happen in PatientGroupsService. It returns patient 1 in Cardio with studies 10
            /// and 11, patient 2 in Unassigned with order 5, and patient 3 in Renal with neither.
            /// </summary>
            public IEnumerable<Patients> GetPatientsByGroup(DefaultGroups defaultGroups, string groupName = "")
            {
                Assert.Equal(DefaultGroups.All, defaultGroups);
                var withStudy = new Patients { Id = 1, ActualPatientId = "A", GroupName = "Cardio" };
                withStudy.Studies.Add(new PatientStudy { PatientProgramId = 10 });
                withStudy.Studies.Add(new PatientStudy { PatientProgramId = 11 });
                var withOrder = new Patients { Id = 2, ActualPatientId = "B", GroupName = "Unassigned" };
                withOrder.Orders.Add(new LANDENEXOrder { Id = 5 });
                return new[] { withStudy, withOrder, new Patients { Id = 3, ActualPatientId = "C", GroupName = "Renal" } };
            }
        }

        /// <summary>
        /// With this data, Renal and Cardio each match one patient by group name. Patient 1 alone
        /// has studies, patient 2 alone has an order and sits in Unassigned, and SearchGroup
        /// returns no one.
        /// </summary>
        [Theory]
        [InlineData(DefaultGroups.All, "", "1,2,3")]
        [InlineData(DefaultGroups.AllPatientsGroup, "", "1,2,3")]
        [InlineData(DefaultGroups.Groups, "Renal", "3")]
        [InlineData(DefaultGroups.Custom, "Cardio", "1")]
        [InlineData(DefaultGroups.Studies, "", "1")]
        [InlineData(DefaultGroups.Unassigned, "", "2")]
        [InlineData(DefaultGroups.Worklist, "", "2")]
        [InlineData(DefaultGroups.SearchGroup, "", "")]
        public void Patient_list_is_filtered_by_group(DefaultGroups group, string subGroup, string ids)
        {
            var patients = new PatientGroupsService(new GroupModel()).GetPatientsByGroup(group, subGroup);

            Assert.Equal(ids, string.Join(",", patients.Select(p => p.Id)));
        }

        [Fact]
        public void Removing_studies_and_orders_drops_them_from_the_group_lists()
        {
            // The model builds new patients on every call. The empty lists expected afterwards
            // therefore require the service to keep the patients it loaded and apply the removals
            // to them.
            var service = new PatientGroupsService(new GroupModel());

            service.RemoveStudiesFromPatientByExternalId("A", new long[] { 10, 11 });
            service.RemoveOrdersFromPatientByExternalId("B", new[] { 5 });

            Assert.Empty(service.GetPatientsByGroup(DefaultGroups.Studies));
            Assert.Empty(service.GetPatientsByGroup(DefaultGroups.Worklist));
        }
    }

    public class SerializationAndFilesTests
    {
        [Fact]
        public void PatientData_round_trips_through_a_stream()
        {
            // The study gets a reading and a time period, so the round trip covers nested lists, a
            // TimeSpan and a byte interval as well as plain strings.
            var study = new LANDENEXPatientProgram { ExternalPatientID = "P-9", PatientLastName = "Roe" };
            study.BrachialBPData.Add(new AWPBPData { RecordId = 1, Systolic = "128" });
            study.AdditionalTimePeriods.Add(new SpecialTimePeriod { SequenceName = "Nap", StartTime = TimeSpan.FromHours(13), BrachialBPInterval = 15 });
            var data = new PatientData { CheckSum = "abc" };
            data.Studies.Add(study);

            using (Stream stream = data.SerializeToStream())
            {
                // The returned stream is read without rewinding it, so this passes only if
                // SerializeToStream hands it back positioned at the start.
                var copy = stream.DeserializeFromStream<PatientData>();

                var copyStudy = copy.Studies.Single();
                Assert.Equal(new[] { "abc", "P-9", "Roe", "128" }, new[] { copy.CheckSum, copyStudy.ExternalPatientID, copyStudy.PatientLastName, copyStudy.BrachialBPData[0].Systolic });
                var period = copyStudy.AdditionalTimePeriods.Single();
                Assert.Equal(("Nap", TimeSpan.FromHours(13), (byte)15), (period.SequenceName, period.StartTime, period.BrachialBPInterval));
            }
        }

        [Fact]
        public void A_stream_holding_other_types_than_a_study_is_refused()
        {
            using (var stream = new MemoryStream())
            {
                // A Hashtable is written with BinaryFormatter directly. Reading it back through
                // DeserializeFromStream, even as object, is expected to throw
                // SerializationException.
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, new System.Collections.Hashtable { { "k", "v" } });
                Assert.Throws<System.Runtime.Serialization.SerializationException>(() => stream.DeserializeFromStream<object>());
            }
        }

        [Fact]
        public void Time_periods_are_written_under_their_legacy_helper_type_name()
        {
            // The raw bytes are searched for type names. The list must be written under the
            // ElsaFen.LANDENEX.Helper name rather than the DataComponents one, and it must still
            // read back as SpecialTimePeriod.
            using (var stream = (MemoryStream)SerializationUtility.SerializeToStream(new List<SpecialTimePeriod> { new SpecialTimePeriod { SequenceName = "X" } }))
            {
                var text = Encoding.UTF8.GetString(stream.ToArray());
                Assert.Contains("ElsaFen.LANDENEX.Helper.SpecialTimePeriod", text);
                Assert.DoesNotContain("DataComponents.SpecialTimePeriod,", text);
                Assert.Equal("X", SerializationUtility.DeserializeFromStream<List<SpecialTimePeriod>>(stream).Single().SequenceName);
            }
        }

        [Fact]
        public void A_taken_file_name_gets_the_next_free_number()
        {
            // A fresh directory under the temp path keeps other files from affecting the
            // numbering. The finally block removes it even when an assertion fails.
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                File.WriteAllText(Path.Combine(dir, "study.xml"), "");
                File.WriteAllText(Path.Combine(dir, "study_1.xml"), "");
                var service = UniqueFileService.Create();

                // study.xml and study_1.xml are taken, so the first free suffix is _2. A name not
                // on disk is returned unchanged.
                Assert.Equal(Path.Combine(dir, "study_2.xml"), service.MakeFileUnique(Path.Combine(dir, "study.xml")));
                Assert.Equal(Path.Combine(dir, "free.xml"), service.MakeFileUnique(Path.Combine(dir, "free.xml")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Helper_extensions_parse_dates_and_list_central_intervals()
        {
            // StringToDate parses the text and ClearSeconds drops the 09 seconds, giving 07:08:00.
            Assert.Equal(new DateTime(2021, 5, 6, 7, 8, 0), "2021-05-06 07:08:09".StringToDate().ClearSeconds());
            // The list starts with the given label, and for an interval of 40 it continues with
            // 40, 80 and 120 mins. An interval of 0 yields only the label.
            Assert.Equal(new[] { "none", "40 mins", "80 mins", "120 mins" }, HelperFunctions.GetCentralIntervalValues(40, "none"));
            Assert.Equal(new[] { "none" }, HelperFunctions.GetCentralIntervalValues(0, "none"));
        }

        [Fact]
        public void Coefficient_of_variation_of_a_mean_below_one_is_not_zero()
        {
            // A deviation of 0.25 on a mean of 0.5 gives 0.25 / 0.5 × 100 = 50, compared to six
            // decimal places.
            Assert.Equal(50, HelperFunctions.GetCoefficientOfVariation(0.25, 0.5), 6);
        }
    }

    public class OrderServiceTests
    {
        /// <summary>
        /// Saved and updated orders go to separate lists. The methods that throw are ones these
        /// tests expect OrderService and the reference generator never to call.
        /// </summary>
        private class OrderModel : IOrderModel
        {
            public readonly List<LANDENEXOrder> Orders = new List<LANDENEXOrder>();
            public readonly List<LANDENEXOrder> Updated = new List<LANDENEXOrder>();
            public void SaveOrder(LANDENEXOrder order) => Orders.Add(order);
            public void UpdateOrder(LANDENEXOrder order) => Updated.Add(order);
            public LANDENEXOrder GetOrder(long patientId, string reference) => Orders.FirstOrDefault(o => o.LANDENEXPatientId == patientId && o.StudyReference == reference);
            public IEnumerable<LANDENEXOrder> GetOrdersByExternalPatientId(string id) => Orders.Where(o => o.ExternalPatientId == id);
            public IEnumerable<LANDENEXOrder> GetOrdersByStudyReference(string reference) => throw new NotSupportedException();
            public IEnumerable<LANDENEXOrder> GetOrdersByPatientId(long id) => throw new NotSupportedException();
            public bool DeleteOrders(IEnumerable<int> ids) => throw new NotSupportedException();
        }

        /// <summary>
        /// The defaults give a stored patient with id 4, a note, and a physician whose ID text 12
        /// becomes ReferringPhysicianId.
        /// </summary>
        private static LANDENEXPatient Patient(long id = 4, string note = "fasting") =>
            new LANDENEXPatient { LandenexPatientID = id, ExternalPatientId = "E-1", Note1 = note, ReferringPhysician = new LANDENEXPhysician { ID = "12" } };

        private static (OrderService Service, OrderModel Model) Create()
        {
            var model = new OrderModel();
            // Patient E-1 already holds the references ending in 1 and 3, and patient E-2 holds
            // the one ending in 2.
            model.Orders.Add(new LANDENEXOrder { ExternalPatientId = "E-1", StudyReference = "FgDxPvccwCpAyPAd1" });
            model.Orders.Add(new LANDENEXOrder { ExternalPatientId = "E-1", StudyReference = "FgDxPvccwCpAyPAd3" });
            model.Orders.Add(new LANDENEXOrder { ExternalPatientId = "E-2", StudyReference = "FgDxPvccwCpAyPAd2" });
            return (new OrderService(model, new IncrementalDefaultStudyReferenceGenerator(model)), model);
        }

        [Fact]
        public void New_order_without_reference_gets_the_next_free_default_reference()
        {
            var (service, model) = Create();

            var result = service.CreateOrUpdateOrderWithPatientInfo(Patient(), null);

            Assert.Equal(DeviceAction.ProgramDevice, result.DeviceAction);
            Assert.Same(model.Orders.Last(), result.Order);
            // The expected reference ends in 2 even though E-2 holds that one, so only E-1's own
            // orders count when the next free default is picked. The physician ID text parses to
            // 12 and the note is copied.
            Assert.Equal(("FgDxPvccwCpAyPAd2", 4L, 12L, "fasting"), (result.Order.StudyReference, result.Order.LANDENEXPatientId, result.Order.ReferringPhysicianId.Value, result.Order.Note1));
            // A generated default reference has no displayed form, so GetDisplayedStudyReference
            // returns null.
            Assert.Null(IncrementalDefaultStudyReferenceGenerator.GetDisplayedStudyReference(result.Order.StudyReference));
        }

        /// <summary>
        /// With no physician and no note, a stored patient still programs the device but gets no
        /// order. Patient id 0 with a note is treated as not stored, so the user is informed
        /// instead. In both cases the model keeps its three orders.
        /// </summary>
        [Theory]
        [InlineData(4L, null, DeviceAction.ProgramDevice, false)]
        [InlineData(0L, "x", DeviceAction.InformUser, false)]
        public void Patients_without_order_fields_or_not_stored_make_no_order(long id, string note, DeviceAction action, bool hasOrder)
        {
            var (service, model) = Create();
            var patient = Patient(id, note);
            patient.ReferringPhysician = null;

            var result = service.CreateOrUpdateOrderWithPatientInfo(patient, "R1");

            Assert.Equal((action, hasOrder, 3), (result.DeviceAction, result.Order != null, model.Orders.Count));
        }

        [Fact]
        public void An_existing_order_for_the_reference_is_updated_not_added()
        {
            var (service, model) = Create();
            service.CreateOrUpdateOrderWithPatientInfo(Patient(), "R1");

            // The same patient and reference R1 are sent again. The first call added a fourth
            // order, and this call must find that order and pass it to UpdateOrder with the new
            // note.
            var result = service.CreateOrUpdateOrderWithPatientInfo(Patient(note: "after meal"), "R1");

            Assert.Equal(4, model.Orders.Count);
            Assert.Equal("after meal", model.Updated.Single().Note1);
            // The stored reference of the updated order is still shown as R1.
            Assert.Equal("R1", IncrementalDefaultStudyReferenceGenerator.GetDisplayedStudyReference(result.Order.StudyReference));
        }
    }
}
