/*
 * Maps patient and request field names to numeric field codes; InvalidCode is 0, the enum's
 * default, so an unset value reads as InvalidCode.
 */
namespace ElsaFen.LANDENEX.GDTProtocol.Models
{
    public enum PatientFieldCode
    {
        InvalidCode = 0,
        Number = 3000,
        AdditionalName = 3100,
        Name = 3101,
        FirstName = 3102,
        BirthDate = 3103,
        Title = 3104,
        InsuranceNumber = 3105,
        Residence = 3106,
        Street = 3107,
        InsuranceStatus = 3108,
        Gender = 3110,
        Height = 3622,
        Weight = 3623,
        FirstLanguage = 3628,
        DeviceMethodSpecificField = 8402,
        /// <summary>
        /// TestId, ReadingDate and ReadingTime share 8410, 8432 and 8439 with the matching
        /// TestFieldCode members.
        /// </summary>
        TestId = 8410,
        DayTreatment = 6200,
        TimeTreatment = 6201,
        ReadingDate = 8432,
        ReadingTime = 8439,
        CurrentDiagnoses = 6205,
        Results = 6220,
        ThirdPartyResults = 6221,
        Comments = 6227,
        NumberOfFollowingLinesResultTexts = 6226,
        ResultTexts = 6228
    }
}
