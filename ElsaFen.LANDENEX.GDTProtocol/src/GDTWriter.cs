/*
 * Turns a File6310 into GDT text by running section writers in a fixed order over one
 * StringBuilder: header, patient, archive file, tests, categories, and finally file size. The file
 * size writer runs last and gets only the builder, so it works on the already complete text.
 * Create wires the default writers together, sharing one ContentWriter and one ValidatorService
 * among them.
 */
using System.Text;
using ElsaFen.LANDENEX.GDTProtocol.GDT6310;
using ElsaFen.LANDENEX.GDTProtocol.GDT6310.Writers;
using ElsaFen.LANDENEX.GDTProtocol.Services;

namespace ElsaFen.LANDENEX.GDTProtocol
{
    public class GDTWriter : IGDTWriter
    {
        private readonly IHeaderWriter _headerWriter;
        private readonly IPatientWriter _patientWriter;
        private readonly IArchiveFileWriter _archiveFileWriter;
        private readonly ITestWriter _testWriter;
        private readonly ICategoryWriter _categoryWriter;
        private readonly IFileSizeWriter _fileSizeWriter;

        /// <summary>
        /// Parameter order differs from field order: the patient writer comes first and the header
        /// writer second.
        /// </summary>
        public GDTWriter(IPatientWriter patientWriter, IHeaderWriter headerWriter, IArchiveFileWriter archiveFileWriter,
            ITestWriter testWriter, ICategoryWriter categoryWriter, IFileSizeWriter fileSizeWriter)
        {
            _headerWriter = headerWriter;
            _patientWriter = patientWriter;
            _archiveFileWriter = archiveFileWriter;
            _testWriter = testWriter;
            _categoryWriter = categoryWriter;
            _fileSizeWriter = fileSizeWriter;
        }

        public string WriteFile(File6310 file6310, bool shouldValidateField)
        {
            var builder = new StringBuilder();
            // shouldValidateField is passed unchanged to each section writer.
            _headerWriter.Write(builder, file6310.Header, shouldValidateField);
            _patientWriter.Write(builder, file6310.Patient, shouldValidateField);
            _archiveFileWriter.Write(builder, file6310.ArchiveFile, shouldValidateField);
            _testWriter.Write(builder, file6310.Tests, shouldValidateField);
            _categoryWriter.Write(builder, file6310.Categories, shouldValidateField);
            _fileSizeWriter.Write(builder);

            return builder.ToString();
        }

        public static GDTWriter Create()
        {
            var contentWriter = new ContentWriter();
            var resultTextWriter = new ResultTextWriter(contentWriter);
            var validatorService = new ValidatorService();
            var headerWriter = new HeaderWriter(contentWriter, validatorService);
            // Only the patient writer also receives the result text writer.
            var patientWriter = new PatientWriter(contentWriter, resultTextWriter, validatorService);
            var archiveFileWriter = new ArchiveFileWriter(contentWriter, validatorService);
            var testWriter = new TestWriter(contentWriter, validatorService);
            var categoryWriter = new CategoryWriter(contentWriter, validatorService);
            var fileSizeWriter = new FileSizeWriter(contentWriter);
            return new GDTWriter(patientWriter, headerWriter, archiveFileWriter, testWriter, categoryWriter, fileSizeWriter);
        }
    }
}
