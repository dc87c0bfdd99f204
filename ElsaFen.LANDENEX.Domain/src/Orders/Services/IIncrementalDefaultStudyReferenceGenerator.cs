/*
 * Declares making a default study reference from an external patient id.
 */
namespace ElsaFen.LANDENEX.Domain.Orders.Services
{
    public interface IIncrementalDefaultStudyReferenceGenerator
    {
        string Generate(string externalPatientId);
    }
}
