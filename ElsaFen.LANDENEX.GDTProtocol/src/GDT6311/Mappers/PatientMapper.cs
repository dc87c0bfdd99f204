/*
 * Parses one patient line of a 6311 file into File6311.Patient, acting as one link in a chain of
 * mappers in the same way as HeaderMapper. The date and time of treatment, and of reading, arrive
 * as separate lines. Each pair is merged into a single DateTime, so either line can come first
 * without losing the other's part. Unhandled codes go to the next mapper, and InvalidCode throws.
 */
using System;
using ElsaFen.LANDENEX.GDTProtocol.Models;
using ElsaFen.LANDENEX.GDTProtocol.Mappers;
using ElsaFen.LANDENEX.GDTProtocol.Exceptions;

namespace ElsaFen.LANDENEX.GDTProtocol.GDT6311.Mappers
{
    public class PatientMapper : IMapper<File6311>
    {
        private readonly IMapper<File6311> _nextMapper;
        private readonly IContentParser _contentParser;

        public PatientMapper(IMapper<File6311> nextMapper, IContentParser contentParser)
        {
            _nextMapper = nextMapper;
            _contentParser = contentParser;
        }

        public void Map(File6311 file, string content)
        {
            switch (_contentParser.ParseCode<PatientFieldCode>(content))
            {
                case PatientFieldCode.Number:
                    file.Patient.Id = _contentParser.ParseContent(content);
                    break;
                case PatientFieldCode.AdditionalName:
                    file.Patient.AdditionalName = _contentParser.ParseContent(content);
                    break;
                case PatientFieldCode.Name:
                    file.Patient.Name = _contentParser.ParseContent(content);
                    break;
                case PatientFieldCode.FirstName:
                    file.Patient.FirstName = _contentParser.ParseContent(content);
                    break;
                case PatientFieldCode.BirthDate:
                    file.Patient.BirthDate = _contentParser.ParseContentAsDate(content);
                    break;
                case PatientFieldCode.Title:
                    file.Patient.Title = _contentParser.ParseContent(content);
                    break;
                case PatientFieldCode.DayTreatment:
                    // A date line keeps whatever time of day is already stored; if nothing is
                    // stored yet, the time becomes midnight.
                    file.Patient.TreatmentDate = MergeDateAndTime(_contentParser.ParseContentAsDate(content), file.Patient.TreatmentDate);
                    break;
                case PatientFieldCode.TimeTreatment:
                    // A time line keeps the stored date. If the time arrives before any date, the
                    // date part is year 1, month 1, day 1 until a later date line replaces it.
                    file.Patient.TreatmentDate = MergeDateAndTime(file.Patient.TreatmentDate, _contentParser.ParseContentAsTime(content));
                    break;
                case PatientFieldCode.ReadingDate:
                    file.Patient.ReadingDate = MergeDateAndTime(_contentParser.ParseContentAsDate(content), file.Patient.ReadingDate);
                    break;
                case PatientFieldCode.ReadingTime:
                    // Reading date and time follow the same merge rule as treatment date and time.
                    file.Patient.ReadingDate = MergeDateAndTime(file.Patient.ReadingDate, _contentParser.ParseContentAsTime(content));
                    break;
                case PatientFieldCode.DeviceMethodSpecificField:
                    file.Patient.MethodSpecificField = _contentParser.ParseContent(content);
                    break;
                case PatientFieldCode.InvalidCode:
                    throw new InvalidCodeException(content);
                default:
                    _nextMapper.Map(file, content);
                    break;
            }
        }

        /// <summary>
        /// Builds a DateTime from the calendar date of one value and the hour, minute and second of
        /// the other. A missing date defaults to year 1, month 1, day 1, and a missing time to
        /// 00:00:00. Fractions of a second are dropped.
        /// </summary>
        private DateTime MergeDateAndTime(DateTime? date, DateTime? time)
        {
            int year = 1, month = 1, day = 1;
            int hour = 0, minute = 0, second = 0;

            if (date.HasValue)
            {
                year = date.Value.Year;
                month = date.Value.Month;
                day = date.Value.Day;
            }

            if (time.HasValue)
            {
                hour = time.Value.Hour;
                minute = time.Value.Minute;
                second = time.Value.Second;
            }

            // Always returns a value, so after any date or time line the nullable property is no
            // longer null.
            return new DateTime(year, month, day, hour, minute, second);
        }
    }
}
