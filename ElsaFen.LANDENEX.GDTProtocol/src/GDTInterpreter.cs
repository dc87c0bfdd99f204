/*
 * Reads GDT text into typed file objects. The text is split into CRLF-delimited lines and the
 * first line's value is checked against the expected file type. Every line is then fed to a chain
 * of mappers that starts with the patient mapper, falls through to the header mapper and ends in a
 * mapper that ignores unknown codes. One stateless ContentParser is shared by all mappers and by
 * the used-type lookup.
 */
using System.Collections.Generic;
using System.Linq;
using ElsaFen.LANDENEX.GDTProtocol.Exceptions;
using ElsaFen.LANDENEX.GDTProtocol.GDT6302;
using ElsaFen.LANDENEX.GDTProtocol.GDT6302.Mappers;
using ElsaFen.LANDENEX.GDTProtocol.GDT6311;
using ElsaFen.LANDENEX.GDTProtocol.Mappers;
using ElsaFen.LANDENEX.GDTProtocol.Models;

namespace ElsaFen.LANDENEX.GDTProtocol
{
    public class GDTInterpreter : IGDTInterpreter
    {
        private readonly ContentParser _contentParser;
        private readonly UsedTypeMapper usedTypeMapper;

        public GDTInterpreter()
        {
            _contentParser = new ContentParser();
            usedTypeMapper = new UsedTypeMapper(_contentParser);
        }

        public GDTFile GetGDTFileType(string fileContent)
        {
            return GetGDTFileType(GetLines(fileContent));
        }

        public UsedType GetUsedType(string fileContent)
        {
            // Returns the first set-type line's value, or Unknown when no line carries one; a
            // set-type line with an unparsable value throws.
            foreach (var line in GetLines(fileContent))
            {
                var usedType = usedTypeMapper.Map(line);
                if (usedType != UsedType.Unknown)
                    return usedType;
            }

            return UsedType.Unknown;
        }

        private GDTFile GetGDTFileType(IEnumerable<string> contents)
        {
            // Assumes the first line is the sentence identifier; empty input has no lines, so
            // First throws InvalidOperationException.
            var firstContent = contents.First();
            return _contentParser.ParseContentAsEnum<GDTFile>(firstContent);
        }

        public File6302 Interpret6302File(string fileContent)
        {
            // The chain is built from its end: the header mapper points at the ignoring mapper,
            // and the patient mapper points at the header mapper.
            var headerMapper = new HeaderMapper(new UnknownGDTCodeMapper<File6302>(), _contentParser);
            var patientMapper = new PatientMapper(headerMapper, _contentParser);
            return InterpretFile(fileContent, GDTFile.NewStudyRequest, patientMapper);
        }

        public File6311 Interpret6311File(string fileContent)
        {
            var headerMapper = new ElsaFen.LANDENEX.GDTProtocol.GDT6311.Mappers.HeaderMapper(new UnknownGDTCodeMapper<File6311>(), _contentParser);
            var patientMapper = new ElsaFen.LANDENEX.GDTProtocol.GDT6311.Mappers.PatientMapper(headerMapper, _contentParser);
            return InterpretFile(fileContent, GDTFile.ReviewStudyDataRequest, patientMapper);
        }

        private T InterpretFile<T>(string fileContent, GDTFile gdtFile, IMapper<T> mapper) where T : new()
        {
            var contents = GetLines(fileContent);
            // The type check happens before any mapping, so a wrong file type throws without
            // returning a partial result.
            ValidateGoodFileType(contents, gdtFile);
            var file6310 = new T();
            foreach (var content in contents)
            {
                mapper.Map(file6310, content);
            }

            return file6310;
        }

        private static IEnumerable<string> GetLines(string fileContent)
        {
            // Blank lines, such as the one after a trailing CRLF, are dropped; the result is an
            // array, so enumerating it twice is fine.
            return fileContent.Split(new[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        private void ValidateGoodFileType(IEnumerable<string> contents, GDTFile expectedGDTFile)
        {
            var currentGDTFile = GetGDTFileType(contents);

            if (currentGDTFile != expectedGDTFile)
            {
                throw new InvalidGDTFileTypeException(expectedGDTFile, currentGDTFile);
            }
        }
    }
}
