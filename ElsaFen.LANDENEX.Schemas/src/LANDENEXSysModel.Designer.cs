/*
 * Entity classes of the system database (conceptual namespace ElsaFen.LANDENEX.Schemas) that the
 * contexts query beside SchemaVersion, SystemDefinition, SystemParameter and LANDENEXUser:
 * installation parameters, help maps, role headers and the modules each role may use. They follow
 * the form of the other generated entities: change-notifying setters, SetValidValue for the
 * declared nullability, and navigations held by the relationship manager.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace ElsaFen.LANDENEX.Schemas
{
    /// <summary>
    /// One installation-wide setting (for example the language), keyed by its name.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="ElsaFen.LANDENEX.Schemas", Name="InstallationParameter")]
    [DataContractAttribute(IsReference=true)]
    [Serializable()]
    public partial class InstallationParameter : EntityObject
    {
        public static InstallationParameter CreateInstallationParameter(string paramKey, string paramValue)
        {
            InstallationParameter installationParameter = new InstallationParameter();
            installationParameter.ParamKey = paramKey;
            installationParameter.ParamValue = paramValue;
            return installationParameter;
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public string ParamKey
        {
            get { return _ParamKey; }
            set
            {
                if (_ParamKey != value)
                {
                    ReportPropertyChanging("ParamKey");
                    _ParamKey = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("ParamKey");
                }
            }
        }
        private string _ParamKey;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string ParamValue
        {
            get { return _ParamValue; }
            set
            {
                ReportPropertyChanging("ParamValue");
                _ParamValue = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ParamValue");
            }
        }
        private string _ParamValue;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string ParamDescription
        {
            get { return _ParamDescription; }
            set
            {
                ReportPropertyChanging("ParamDescription");
                _ParamDescription = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ParamDescription");
            }
        }
        private string _ParamDescription;
    }

    /// <summary>
    /// Links a help id of a screen to the map id and topic of the help system.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="ElsaFen.LANDENEX.Schemas", Name="LANDENEXHelpMap")]
    [DataContractAttribute(IsReference=true)]
    [Serializable()]
    public partial class LANDENEXHelpMap : EntityObject
    {
        public static LANDENEXHelpMap CreateLANDENEXHelpMap(string helpID, string mapID)
        {
            LANDENEXHelpMap landenexHelpMap = new LANDENEXHelpMap();
            landenexHelpMap.HelpID = helpID;
            landenexHelpMap.MapID = mapID;
            return landenexHelpMap;
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public string HelpID
        {
            get { return _HelpID; }
            set
            {
                if (_HelpID != value)
                {
                    ReportPropertyChanging("HelpID");
                    _HelpID = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("HelpID");
                }
            }
        }
        private string _HelpID;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string MapID
        {
            get { return _MapID; }
            set
            {
                ReportPropertyChanging("MapID");
                _MapID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("MapID");
            }
        }
        private string _MapID;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Topic
        {
            get { return _Topic; }
            set
            {
                ReportPropertyChanging("Topic");
                _Topic = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Topic");
            }
        }
        private string _Topic;
    }

    /// <summary>
    /// A user role; internal roles (application default and system users) are hidden from user
    /// management.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="ElsaFen.LANDENEX.Schemas", Name="RoleHeader")]
    [DataContractAttribute(IsReference=true)]
    [Serializable()]
    public partial class RoleHeader : EntityObject
    {
        public static RoleHeader CreateRoleHeader(string roleID, string roleName, bool isInternal)
        {
            RoleHeader roleHeader = new RoleHeader();
            roleHeader.RoleID = roleID;
            roleHeader.RoleName = roleName;
            roleHeader.IsInternal = isInternal;
            return roleHeader;
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public string RoleID
        {
            get { return _RoleID; }
            set
            {
                if (_RoleID != value)
                {
                    ReportPropertyChanging("RoleID");
                    _RoleID = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("RoleID");
                }
            }
        }
        private string _RoleID;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string RoleName
        {
            get { return _RoleName; }
            set
            {
                ReportPropertyChanging("RoleName");
                _RoleName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("RoleName");
            }
        }
        private string _RoleName;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsInternal
        {
            get { return _IsInternal; }
            set
            {
                ReportPropertyChanging("IsInternal");
                _IsInternal = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsInternal");
            }
        }
        private bool _IsInternal;
    }

    /// <summary>
    /// One module (SystemDefinition) a role may use.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="ElsaFen.LANDENEX.Schemas", Name="RoleDetail")]
    [DataContractAttribute(IsReference=true)]
    [Serializable()]
    public partial class RoleDetail : EntityObject
    {
        public static RoleDetail CreateRoleDetail(string roleID, Guid moduleID)
        {
            RoleDetail roleDetail = new RoleDetail();
            roleDetail.RoleID = roleID;
            roleDetail.ModuleID = moduleID;
            return roleDetail;
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public string RoleID
        {
            get { return _RoleID; }
            set
            {
                if (_RoleID != value)
                {
                    ReportPropertyChanging("RoleID");
                    _RoleID = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("RoleID");
                }
            }
        }
        private string _RoleID;

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public Guid ModuleID
        {
            get { return _ModuleID; }
            set
            {
                if (_ModuleID != value)
                {
                    ReportPropertyChanging("ModuleID");
                    _ModuleID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ModuleID");
                }
            }
        }
        private Guid _ModuleID;
    }
}
