/*
 * Maps patient fields of a File6302 line by line. The field code is read as a PatientFieldCode,
 * the value is converted by the content parser and stored on file6302.Patient, and codes with no
 * case are passed to the next mapper. In GDTInterpreter this is the first link, so every line
 * reaches it before HeaderMapper. A later line with the same code overwrites an earlier one.
 */
using ElsaFen.LANDENEX.GDTProtocol.Exceptions;
using ElsaFen.LANDENEX.GDTProtocol.Mappers;
using ElsaFen.LANDENEX.GDTProtocol.Models;

namespace ElsaFen.LANDENEX.GDTProtocol.GDT6302.Mappers
{
    public class PatientMapper : IMapper<File6302>
    {
        private readonly IMapper<File6302> _nextMapper;
        private readonly IContentParser _contentParser;

        public PatientMapper(IMapper<File6302> nextMapper, IContentParser contentParser)
        {
            _nextMapper = nextMapper;
            _contentParser = contentParser;
        }

        public void Map(File6302 file6302, string content)
        {
            switch (_contentParser.ParseCode<PatientFieldCode>(content))
            {
                case PatientFieldCode.Number:
                    file6302.Patient.Id = _contentParser.ParseContent(content);
                    break;
                case PatientFieldCode.AdditionalName:
                    file6302.Patient.AdditionalName = _contentParser.ParseContent(content);
                    break;
                case PatientFieldCode.Name:
                    file6302.Patient.Name = _contentParser.ParseContent(content);
                    break;
                case PatientFieldCode.FirstName:
                    file6302.Patient.FirstName = _contentParser.ParseContent(content);
                    break;
                case PatientFieldCode.BirthDate:
                    // BirthDate expects ddMMyyyy after the prefix; anything else throws
                    // ParseFailedException with the full line.
                    file6302.Patient.BirthDate = _contentParser.ParseContentAsDate(content);
                    break;
                case PatientFieldCode.Title:
                    file6302.Patient.Title = _contentParser.ParseContent(content);
                    break;
                case PatientFieldCode.InsuranceNumber:
                    file6302.Patient.InsuranceNumber = _contentParser.ParseContent(content);
                    break;
                case PatientFieldCode.Residence:
                    file6302.Patient.Residence = _contentParser.ParseContent(content);
                    break;
                case PatientFieldCode.Street:
                    file6302.Patient.Street = _contentParser.ParseContent(content);
                    break;
                case PatientFieldCode.InsuranceStatus:
                    // A non-numeric value that names no member throws ParseFailedException, while
                    // an undefined number is accepted as is.
                    file6302.Patient.InsuranceStatus = _contentParser.ParseContentAsEnum<InsuranceStatus>(content);
                    break;
                case PatientFieldCode.Gender:
                    file6302.Patient.Gender = _contentParser.ParseContentAsEnum<Gender>(content);
                    break;
                case PatientFieldCode.Height:
                    // Height and weight accept either a comma or a dot as the decimal separator.
                    file6302.Patient.HeightInCm = _contentParser.ParseContentAsFloat(content);
                    break;
                case PatientFieldCode.Weight:
                    file6302.Patient.WeightInKg = _contentParser.ParseContentAsFloat(content);
                    break;
                case PatientFieldCode.FirstLanguage:
                    file6302.Patient.FirstLanguage = _contentParser.ParseContent(content);
                    break;
                case PatientFieldCode.DeviceMethodSpecificField:
                    file6302.Patient.MethodSpecificField = _contentParser.ParseContent(content);
                    break;
                case PatientFieldCode.TestId:
                    file6302.Patient.TestId = _contentParser.ParseContent(content);
                    break;
                case PatientFieldCode.InvalidCode:
                    // Thrown here, so such a line never reaches HeaderMapper.
                    throw new InvalidCodeException(content);
                default:
                    // Header codes and anything unknown continue down the chain.
                    _nextMapper.Map(file6302, content);
                    break;
            }
        }
    }
}
