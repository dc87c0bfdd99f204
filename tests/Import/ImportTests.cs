/*
 * Runs GDT files and exported patient files through the import code. GDT tests write a file in a
 * chosen code page into a per-test temp folder and import it with GDTImportService. The service is
 * wired to in-memory fakes that record saved patients and deleted files and give scripted
 * reconciliation answers. Asserts check the returned file type, what got saved and whether the
 * file was deleted. The landenex4 tests chain StandardImporterHandler to
 * CustomEncryptionImporterHandler and count password prompts across plain and AES-zipped files.
 * Dispose removes the folder with everything written into it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Files;
using ElsaFen.LANDENEX.Domain.Patients.Models;
using ElsaFen.LANDENEX.Domain.Serialization;
using ElsaFen.LANDENEX.Domain.Wrappers;
using ElsaFen.LANDENEX.Encrypter;
using ElsaFen.LANDENEX.GDTProtocol;
using ElsaFen.LANDENEX.GDTProtocol.GDT6302;
using ElsaFen.LANDENEX.GDTProtocol.GDT6311;
using ElsaFen.LANDENEX.Import.Exceptions;
using ElsaFen.LANDENEX.Import.GDTImport;
using ElsaFen.LANDENEX.Import.Handlers;
using ElsaFen.LANDENEX.PatientInformation.Services;
using Ionic.Zip;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.Import
{
    public class ImportTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance; xUnit makes one instance per test, so tests never share files.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "import-tests-" + Guid.NewGuid().ToString("N"));
        private readonly Patients _patients = new Patients();
        private readonly Deleter _deleter = new Deleter();
        private readonly Reconciler _reconciler = new Reconciler();

        public ImportTests() { Directory.CreateDirectory(_dir); }

        public void Dispose() { Directory.Delete(_dir, true); }

        /// <summary>
        /// Every lookup returns Stored whatever the id, and each save is recorded and answers with
        /// the patient's own id. Members the import should not reach throw NotSupportedException,
        /// so an unexpected call fails the test.
        /// </summary>
        private class Patients : IPatientModel
        {
            public LANDENEXPatient Stored = new LANDENEXPatient();
            public List<LANDENEXPatient> Saved = new List<LANDENEXPatient>();
            public LANDENEXPatient GetPatientByExternalId(string id) { return Stored; }
            public long CreateOrSavePatient(LANDENEXPatient p) { Saved.Add(p); return p.LandenexPatientID; }
            public bool SavePatient(LANDENEXPatientProgram p) { throw new NotSupportedException(); }
            public bool IsPatientInUse(long id) { throw new NotSupportedException(); }
            public bool IsExternalPatientIdUnique(long id, string p) { throw new NotSupportedException(); }
            public Collection<string> GetReasonsForTest() { throw new NotSupportedException(); }
            public LANDENEXPatient GetPatientByLandenexPatientID(long id) { throw new NotSupportedException(); }
            public IEnumerable<string> GetGroupNames() { throw new NotSupportedException(); }
        }

        private class Deleter : IDeleteFileService
        {
            /// <summary>
            /// Both delete calls only record the path, so tests see a deletion either way and
            /// nothing leaves the disk until Dispose.
            /// </summary>
            public List<string> Deleted = new List<string>();
            public void DeleteFile(string path) { Deleted.Add(path); }
            public void DeleteFileAsync(string path) { Deleted.Add(path); }
        }

        private class Reconciler : IPatientReconciliationService
        {
            /// <summary>
            /// Match returns the scripted flag; DisplayMisMatches returns the scripted Output,
            /// which decides cancelling, the chosen id and the merged patient.
            /// </summary>
            public bool Matches = true;
            public PatientReconciliationOutput Output;
            public bool Match(LANDENEXPatient target, LANDENEXPatient source) { return Matches; }
            public PatientReconciliationOutput DisplayMisMatches(LANDENEXPatient target, LANDENEXPatient source, string text) { return Output; }
        }

        /// <summary>
        /// Builds one GDT line: a three-digit line length, a four-digit field code, the content and
        /// CRLF. The 9 covers the 3 + 4 digits and the 2 line-end characters, so Line(3000, "77")
        /// is "011" + "3000" + "77" + CRLF, 11 characters.
        /// </summary>
        private static string Line(int code, string content) { return string.Format("{0:D3}{1:D4}{2}\r\n", content.Length + 9, code, content); }

        private string WriteGdt(string type, string usedType, Encoding encoding, string body)
        {
            // The header holds the record type (field 8000), two fixed fields, the 9206
            // character-set field only when usedType is given, and 9218, followed by the test's
            // body.
            string text = Line(8000, type) + Line(8315, "ABPM") + Line(8316, "PRAXIS") + (usedType == null ? "" : Line(9206, usedType)) + Line(9218, "02.10") + body;
            string path = Path.Combine(_dir, Guid.NewGuid().ToString("N") + ".gdt");
            // The whole text is encoded in the given code page, so non-ASCII letters come back
            // intact only if the reader picks the same one.
            File.WriteAllBytes(path, encoding.GetBytes(text));
            return path;
        }

        private GDTImportService Service()
        {
            // A real FileWrapper and GDTInterpreter, with the fakes standing for everything that
            // stores, deletes or asks the user.
            return new GDTImportService(new FileWrapper(), new GDTInterpreter(), _patients, _deleter, _reconciler);
        }

        [Fact]
        public void Gdt6311ReviewRequestIsReadAndTheFileDeleted()
        {
            // Field 3000 gives the id, 3101 the name, and 8432 with 8439 the reading date and time
            // in ddMMyyyy and HHmmss form.
            string path = WriteGdt("6311", "3", Encoding.GetEncoding(1252), Line(3000, "77") + Line(3101, "Müller") + Line(8432, "16032024") + Line(8439, "083000"));

            var file = Assert.IsType<File6311>(Service().ImportFile(path));

            Assert.Equal("77", file.Patient.Id);
            Assert.Equal("Müller", file.Patient.Name);
            Assert.Equal(new DateTime(2024, 3, 16, 8, 30, 0), file.Patient.ReadingDate);
            // A review request is deleted once read but saves no patient.
            Assert.Equal(new[] { path }, _deleter.Deleted);
            Assert.Empty(_patients.Saved);
        }

        [Theory]
        [InlineData("2", 437, "Müller")]   // IBM code page 437
        [InlineData("3", 1252, "Müller")]  // Windows 1252
        [InlineData(null, 437, "Müller")]  // no 9206: read as 437
        [InlineData("1", 1252, "M?ller")]  // 7-bit: read as ASCII
        public void GdtFileIsReadInTheCharacterSetOfField9206(string usedType, int codePage, string expectedName)
        {
            // Encoding and field 9206 vary independently, so a wrongly chosen character set shows
            // up in the name.
            string path = WriteGdt("6311", usedType, Encoding.GetEncoding(codePage), Line(3000, "77") + Line(3101, "Müller"));

            var file = (File6311)Service().ImportFile(path);

            Assert.Equal(expectedName, file.Patient.Name);
        }

        [Theory]
        [InlineData(true, false)]  // same data as stored: file patient saved under the stored id
        [InlineData(false, false)] // differences: the reconciled patient is saved
        [InlineData(false, true)]  // reconciliation cancelled: nothing saved, file kept
        public void Gdt6302RequestSavesTheKnownPatientAfterReconciliation(bool matches, bool cancelled)
        {
            // The stored patient answers to external id P1 with id 5; the file names the same
            // external id with another last name.
            _patients.Stored = new LANDENEXPatient { LandenexPatientID = 5, ExternalPatientId = "P1", PatientLastName = "Old" };
            _reconciler.Matches = matches;
            // PatientId 9 is set on the output, not on MergedPatient, so the expected id 9 for a
            // mismatch comes from the output's id.
            _reconciler.Output = new PatientReconciliationOutput { Cancelled = cancelled, PatientId = 9, MergedPatient = new LANDENEXPatient { ExternalPatientId = "P1", PatientLastName = "Merged" } };
            string path = WriteGdt("6302", "2", Encoding.GetEncoding(437), Line(3000, "P1") + Line(3101, "New") + Line(3103, "01021970"));

            if (cancelled)
            {
                // Cancelling ends the import with an exception before any save or deletion,
                // leaving the file in place.
                Assert.Throws<ReconciliationCancelledException>(() => Service().ImportFile(path));
                Assert.Empty(_patients.Saved);
                Assert.Empty(_deleter.Deleted);
                return;
            }

            Assert.IsType<File6302>(Service().ImportFile(path));
            var saved = _patients.Saved.Single();
            // Matching saves the file's patient (New) under the stored id 5; a mismatch saves the
            // merged patient (Merged) under 9; either way the file is deleted once.
            Assert.Equal(matches ? "New" : "Merged", saved.PatientLastName);
            Assert.Equal(matches ? 5 : 9, saved.LandenexPatientID);
            Assert.Single(_deleter.Deleted);
        }

        [Fact]
        public void Gdt6302ForANewPatientCreatesIt()
        {
            // Stored is still the empty default patient, whose id is 0, so the file's patient is
            // saved with id 0 and its own external id.
            string path = WriteGdt("6302", "3", Encoding.GetEncoding(1252), Line(3000, "P2") + Line(3101, "Neu") + Line(3103, "01021970"));

            Service().ImportFile(path);

            var saved = _patients.Saved.Single();
            Assert.Equal(0, saved.LandenexPatientID);
            Assert.Equal("P2", saved.ExternalPatientId);
        }

        [Fact]
        public void GdtStudyDataTransferIsRefusedAndKept()
        {
            string path = WriteGdt("6310", "3", Encoding.GetEncoding(1252), Line(3000, "77"));

            // Type 6310 is refused with its own exception, and the file is kept.
            Assert.Throws<UnsupportedGDTFileTypeException>(() => Service().ImportFile(path));
            Assert.Empty(_deleter.Deleted);
        }

        private static PatientData Study(string lastName)
        {
            var data = new PatientData();
            // One study whose last name the assertions use to tell the files apart.
            data.Studies.Add(new LANDENEXPatientProgram { PatientLastName = lastName, StudyReference = "R-1" });
            return data;
        }

        private FileInfo WriteZipped(string name, PatientData data, string password)
        {
            string path = Path.Combine(_dir, name + ".landenex4");
            using (var zip = new ZipFile())
            using (var stream = data.SerializeToStream())
            {
                // Rewound so the zip entry is read from the start of the serialized data.
                stream.Position = 0;
                zip.Password = password;
                // WinZip AES-256 under the given password, with one entry named after the file.
                zip.Encryption = EncryptionAlgorithm.WinZipAes256;
                zip.AddEntry(name, stream);
                zip.Save(path);
            }
            return new FileInfo(path);
        }

        [Fact]
        public void Landenex4FilesAreReadPlainOrAsPasswordZipWithOnePromptPerBatch()
        {
            string plain = Path.Combine(_dir, "plain.landenex4");
            // The plain file is the StandardEncrypter stream's bytes written straight out, with no
            // zip around them.
            using (var stream = new StandardEncrypter().EncryptToStream(Study("Plain")))
            {
                File.WriteAllBytes(plain, ((MemoryStream)stream).ToArray());
            }
            FileInfo zipped1 = WriteZipped("z1", Study("Zip1"), "pw");
            FileInfo zipped2 = WriteZipped("z2", Study("Zip2"), "pw");
            int prompts = 0;
            var importer = new StandardImporterHandler();
            var custom = new CustomEncryptionImporterHandler();
            // Each prompt is counted and answered with the right password.
            custom.Prompt += () => { prompts++; return "pw"; };
            // The standard handler tries first and passes files it can't read on to the custom
            // one.
            importer.SetSuccessor(custom);

            Assert.Equal("Plain", importer.Import(new FileInfo(plain)).Studies.Single().PatientLastName);
            Assert.Equal(0, prompts);
            Assert.Equal("Zip1", importer.Import(zipped1).Studies.Single().PatientLastName);
            Assert.Equal("Zip2", importer.Import(zipped2).Studies.Single().PatientLastName);
            // The password given for the first zip is reused for the second, so the batch needs
            // only one prompt.
            Assert.Equal(1, prompts);

            // Reset forgets the password, so the next zip asks again.
            importer.Reset();
            importer.Import(zipped1);
            Assert.Equal(2, prompts);
        }

        [Theory]
        [InlineData("wrong")] // bad password
        [InlineData("")]      // prompt cancelled
        public void Landenex4ZipThatCannotBeOpenedFailsTheFile(string answer)
        {
            FileInfo zipped = WriteZipped("z", Study("Zip"), "pw");
            var importer = new StandardImporterHandler();
            var custom = new CustomEncryptionImporterHandler();
            custom.Prompt += () => answer;
            importer.SetSuccessor(custom);

            // The exception carries the file that failed, so callers can report which one it was.
            var ex = Assert.Throws<FailedImportedFileException>(() => importer.Import(zipped));
            Assert.Equal(zipped.FullName, ex.File.FullName);
        }

        [Fact]
        public void Landenex4WrongPasswordIsAskedAgainForTheNextFile()
        {
            FileInfo zipped1 = WriteZipped("w1", Study("Zip1"), "pw");
            FileInfo zipped2 = WriteZipped("w2", Study("Zip2"), "pw");
            var answers = new Queue<string>(new[] { "wrong", "pw" });
            var importer = new StandardImporterHandler();
            var custom = new CustomEncryptionImporterHandler();
            custom.Prompt += () => answers.Dequeue();
            importer.SetSuccessor(custom);

            Assert.Throws<FailedImportedFileException>(() => importer.Import(zipped1));
            Assert.Equal("Zip2", importer.Import(zipped2).Studies.Single().PatientLastName);
            // Both answers were used: the wrong one failed the first file and wasn't kept, so the
            // next file prompted again and opened.
            Assert.Empty(answers);
        }
    }
}
