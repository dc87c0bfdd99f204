/*
 * Hands out database context objects typed as their operation-contract interfaces, so callers
 * depend only on those interfaces. Each getter constructs and returns a new instance on every
 * call; nothing is cached or reused between calls.
 */
using ElsaFen.LANDENEX.AuditTrail;
using ElsaFen.LANDENEX.Model.DBContextOperationContracts;
using ElsaFen.LANDENEX.Schemas;
using ElsaFen.LANDENEX.Schemas.DBContext.LANDENEXSys;

namespace ElsaFen.LANDENEX.Model.DBContextFactory
{
    /// <summary>
    /// Static and without fields, so the getters share no state and can be called in any order;
    /// swapping an implementation means changing only the constructed type in its getter.
    /// </summary>
    public static class DbContextFactory
    {
        /// <summary>
        /// Gets the user management dB context.
        /// </summary>
        public static IUserManagementDBContext GetUserManagementDBContext()
        {
            return new UserManagementDBContext();
        }

        /// <summary>
        /// Gets the authentication dB context.
        /// </summary>
        public static IAuthenticationDBContext GetAuthenticationDBContext()
        {
            return new AuthenticationDBContext();
        }

        public static IProgramMonitorDBContext GetProgramMonitorDBContext()
        {
            return new ProgramMonitorDBContext();
        }

        public static IConfigurationDBContext GetConfigurationDBContext()
        {
            return new ConfigurationDBContext();
        }

        public static IGroupDbContext GetGroupDBContext()
        {
            return new GroupDbContext();
        }

        public static IABPMStudyDBContext GetABPMStudyDBContext()
        {
            return new ABPMStudyDBContext();
        }

        /// <summary>
        /// Gets the patient program 
        /// </summary>
        public static IPatientProgramDBContext GetPatientProgramDBcontext()
        {
            // Unlike the other getters, this name ends in a lowercase "context", so callers must
            // use this exact spelling.
            return new PatientProgramDBContext();
        }
        public static IPhysicianDbContext GetPhysicianDBContext()
        {
            return new PhysicianDbContext();
        }

        public static IPatientDbContext GetPatientDBContext()
        {
            return new PatientDbContext();
        }

        public static IHelpMapDBContext GetHelpMapDBContext()
        {
            // Constructs the class named HelpMapDBConext and returns it as IHelpMapDBContext.
            return new HelpMapDBConext();
        }

        public static ISystemParametersDBContext GetSystemParametersDBContext()
        {
            return new SystemParametersDBContext();

        }
        public static ISchemaVersionDBContext GetSchemaVersionDBContext()
        {
            return new SchemaVersionDBContext();
        }
        public static IOrderDBContext GetOrderDBContext()
        {
            return new OrderDBContext();
        }
    }



}
