/*
 * Maps test field names to numeric field codes with InvalidCode 0; Id, ReadingDate and ReadingTime
 * carry the same numbers as PatientFieldCode's TestId, ReadingDate and ReadingTime.
 */
namespace ElsaFen.LANDENEX.GDTProtocol.Models
{
    public enum TestFieldCode
    {
        InvalidCode = 0,
        Id = 8410,
        TestName = 8411,
        TestMaterialId = 8428,
        TestMaterialIndex = 8429,
        TestMaterialLabel = 8430,
        TestMaterialSpecification = 8431,
        DataStreamUnits = 8437,
        DataStreams = 8438,
        TestStatus = 8418,
        ResultValue = 8420,
        Unit = 8421,
        ReadingDate = 8432,
        ReadingTime = 8439,
        StandardValueText = 8460,
        LowerThresholdStandardValue = 8461,
        UpperThresholdStandardValue = 8462,
        Comments = 8470,
        ResultsTexts = 8480,
        Signature = 8990
    }
}
