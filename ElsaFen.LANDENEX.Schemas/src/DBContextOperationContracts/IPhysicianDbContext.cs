/*
 * Contract of the physician context. The models (Model) reach the database through it without
 * depending on the Entity Framework contexts of this assembly.
 */
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Model.DBContextOperationContracts
{
    public interface IPhysicianDbContext
    {
        LANDENEXPhysician GetById(long physicianId);
        LandenexPhysicianDetail GetPhysicianDetails(long patientProgramId);
        void SavePhysician(LandenexPhysicianDetail theLandenexPhysicianDetail);
        long SavePhysician(LANDENEXPhysician landenexPhysician);
    }
}
