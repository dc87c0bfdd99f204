/*
 * Declares physician lookup by nullable id or by patient program id, and two SavePhysician
 * overloads: one for a physician returning a long, one for a detail.
 */
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Model
{
    /// <summary>
    /// Physician operations of PhysicianModel.
    /// </summary>
    public interface IPhysicianModel
    {
        LANDENEXPhysician GetById(long? physicianId);

        LandenexPhysicianDetail GetPhysicianDetails(long patientProgramId);

        long SavePhysician(LANDENEXPhysician physician);

        void SavePhysician(LandenexPhysicianDetail theLandenexPhysicianDetail);
    }
}
