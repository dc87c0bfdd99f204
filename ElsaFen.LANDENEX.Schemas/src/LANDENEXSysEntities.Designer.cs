/*
 * The object context of the system database in the form the EF designer generates: built from a
 * connection string whose metadata names the embedded LANDENEXSysModel.csdl/.ssdl/.msl, one
 * ObjectSet per entity set and AddTo where the contexts insert. The assembly attributes declare
 * the associations of the system model.
 */
using System.Data.Metadata.Edm;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using ElsaFen.LANDENEX.Schemas;

[assembly: EdmRelationshipAttribute("ElsaFen.LANDENEX.Schemas", "FK__RoleDetai__Modul__0F975522", "SystemDefinitions", RelationshipMultiplicity.One, typeof(SystemDefinition), "RoleDetail", RelationshipMultiplicity.Many, typeof(RoleDetail), true)]
[assembly: EdmRelationshipAttribute("ElsaFen.LANDENEX.Schemas", "Fk_LANDENEXUser_RoleID", "RoleHeader", RelationshipMultiplicity.One, typeof(RoleHeader), "LANDENEXUsers", RelationshipMultiplicity.Many, typeof(LANDENEXUser), true)]

namespace ElsaFen.LANDENEX.Schemas
{
    /// <summary>
    /// The system database (LANDENEXSys): users, roles and their modules, system and installation parameters, help maps and the schema version.
    /// </summary>
    public partial class LANDENEXSysEntities : ObjectContext
    {
        /// <summary>
        /// Opens the model named by the connection string (its metadata names the embedded LANDENEXSysModel
        /// model files) with the entity container LANDENEXSysEntities.
        /// </summary>
        public LANDENEXSysEntities(string connectionString) : base(connectionString, "LANDENEXSysEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
            OnContextCreated();
        }

        partial void OnContextCreated();

        public ObjectSet<InstallationParameter> InstallationParameters
        {
            get
            {
                if ((_InstallationParameters == null))
                {
                    _InstallationParameters = base.CreateObjectSet<InstallationParameter>("InstallationParameters");
                }
                return _InstallationParameters;
            }
        }
        private ObjectSet<InstallationParameter> _InstallationParameters;

        public ObjectSet<LANDENEXHelpMap> LANDENEXHelpMaps
        {
            get
            {
                if ((_LANDENEXHelpMaps == null))
                {
                    _LANDENEXHelpMaps = base.CreateObjectSet<LANDENEXHelpMap>("LANDENEXHelpMaps");
                }
                return _LANDENEXHelpMaps;
            }
        }
        private ObjectSet<LANDENEXHelpMap> _LANDENEXHelpMaps;

        public ObjectSet<RoleHeader> RoleHeaders
        {
            get
            {
                if ((_RoleHeaders == null))
                {
                    _RoleHeaders = base.CreateObjectSet<RoleHeader>("RoleHeaders");
                }
                return _RoleHeaders;
            }
        }
        private ObjectSet<RoleHeader> _RoleHeaders;

        public ObjectSet<RoleDetail> RoleDetails
        {
            get
            {
                if ((_RoleDetails == null))
                {
                    _RoleDetails = base.CreateObjectSet<RoleDetail>("RoleDetails");
                }
                return _RoleDetails;
            }
        }
        private ObjectSet<RoleDetail> _RoleDetails;

        public ObjectSet<LANDENEXUser> LANDENEXUsers
        {
            get
            {
                if ((_LANDENEXUsers == null))
                {
                    _LANDENEXUsers = base.CreateObjectSet<LANDENEXUser>("LANDENEXUsers");
                }
                return _LANDENEXUsers;
            }
        }
        private ObjectSet<LANDENEXUser> _LANDENEXUsers;

        public ObjectSet<SchemaVersion> SchemaVersion
        {
            get
            {
                if ((_SchemaVersion == null))
                {
                    _SchemaVersion = base.CreateObjectSet<SchemaVersion>("SchemaVersion");
                }
                return _SchemaVersion;
            }
        }
        private ObjectSet<SchemaVersion> _SchemaVersion;

        public ObjectSet<SystemDefinition> SystemDefinitions
        {
            get
            {
                if ((_SystemDefinitions == null))
                {
                    _SystemDefinitions = base.CreateObjectSet<SystemDefinition>("SystemDefinitions");
                }
                return _SystemDefinitions;
            }
        }
        private ObjectSet<SystemDefinition> _SystemDefinitions;

        public ObjectSet<SystemParameter> SystemParameters
        {
            get
            {
                if ((_SystemParameters == null))
                {
                    _SystemParameters = base.CreateObjectSet<SystemParameter>("SystemParameters");
                }
                return _SystemParameters;
            }
        }
        private ObjectSet<SystemParameter> _SystemParameters;

        public void AddToLANDENEXUsers(LANDENEXUser lANDENEXUser)
        {
            base.AddObject("LANDENEXUsers", lANDENEXUser);
        }
    }
}
