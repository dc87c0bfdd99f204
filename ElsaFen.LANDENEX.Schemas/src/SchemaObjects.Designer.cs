namespace ElsaFen.LANDENEX.Schemas
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ElsaFen.LANDENEX.Schemas", Name="SchemaVersion")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class SchemaVersion : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new SchemaVersion object.
        /// </summary>
        /// <param name="major">Initial value of the Major property.</param>
        /// <param name="minor">Initial value of the Minor property.</param>
        /// <param name="revision">Initial value of the Revision property.</param>
        /// <param name="applied">Initial value of the Applied property.</param>
        public static SchemaVersion CreateSchemaVersion(global::System.Int32 major, global::System.Int32 minor, global::System.Int32 revision, global::System.DateTime applied)
        {
            SchemaVersion schemaVersion = new SchemaVersion();
            schemaVersion.Major = major;
            schemaVersion.Minor = minor;
            schemaVersion.Revision = revision;
            schemaVersion.Applied = applied;
            return schemaVersion;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 Major
        {
            get
            {
                return this._Major;
            }
            set
            {
                if (this._Major != value)
                {
                    this.OnMajorChanging(value);
                    this.ReportPropertyChanging("Major");
                    this._Major = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Major");
                    this.OnMajorChanged();
                }
            }
        }
        private global::System.Int32 _Major = default(global::System.Int32);
        partial void OnMajorChanging(global::System.Int32 value);
        partial void OnMajorChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 Minor
        {
            get
            {
                return this._Minor;
            }
            set
            {
                if (this._Minor != value)
                {
                    this.OnMinorChanging(value);
                    this.ReportPropertyChanging("Minor");
                    this._Minor = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Minor");
                    this.OnMinorChanged();
                }
            }
        }
        private global::System.Int32 _Minor = default(global::System.Int32);
        partial void OnMinorChanging(global::System.Int32 value);
        partial void OnMinorChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 Revision
        {
            get
            {
                return this._Revision;
            }
            set
            {
                if (this._Revision != value)
                {
                    this.OnRevisionChanging(value);
                    this.ReportPropertyChanging("Revision");
                    this._Revision = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Revision");
                    this.OnRevisionChanged();
                }
            }
        }
        private global::System.Int32 _Revision = default(global::System.Int32);
        partial void OnRevisionChanging(global::System.Int32 value);
        partial void OnRevisionChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime Applied
        {
            get
            {
                return this._Applied;
            }
            set
            {
                this.OnAppliedChanging(value);
                this.ReportPropertyChanging("Applied");
                this._Applied = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Applied");
                this.OnAppliedChanged();
            }
        }
        private global::System.DateTime _Applied = new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified);
        partial void OnAppliedChanging(global::System.DateTime value);
        partial void OnAppliedChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Comment
        {
            get
            {
                return this._Comment;
            }
            set
            {
                this.OnCommentChanging(value);
                this.ReportPropertyChanging("Comment");
                this._Comment = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Comment");
                this.OnCommentChanged();
            }
        }
        private global::System.String _Comment;
        partial void OnCommentChanging(global::System.String value);
        partial void OnCommentChanged();

        #endregion

    
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ElsaFen.LANDENEX.Schemas", Name="SystemDefinition")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class SystemDefinition : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new SystemDefinition object.
        /// </summary>
        /// <param name="moduleID">Initial value of the ModuleID property.</param>
        public static SystemDefinition CreateSystemDefinition(global::System.Guid moduleID)
        {
            SystemDefinition systemDefinition = new SystemDefinition();
            systemDefinition.ModuleID = moduleID;
            return systemDefinition;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid ModuleID
        {
            get
            {
                return this._ModuleID;
            }
            set
            {
                if (this._ModuleID != value)
                {
                    this.OnModuleIDChanging(value);
                    this.ReportPropertyChanging("ModuleID");
                    this._ModuleID = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ModuleID");
                    this.OnModuleIDChanged();
                }
            }
        }
        private global::System.Guid _ModuleID;
        partial void OnModuleIDChanging(global::System.Guid value);
        partial void OnModuleIDChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this.OnDescriptionChanging(value);
                this.ReportPropertyChanging("Description");
                this._Description = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Description");
                this.OnDescriptionChanged();
            }
        }
        private global::System.String _Description;
        partial void OnDescriptionChanging(global::System.String value);
        partial void OnDescriptionChanged();

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("ElsaFen.LANDENEX.Schemas", "FK__RoleDetai__Modul__0F975522", "RoleDetail")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Objects.DataClasses.EntityCollection<RoleDetail> RoleDetails
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<RoleDetail>("ElsaFen.LANDENEX.Schemas.FK__RoleDetai__Modul__0F975522", "RoleDetail");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<RoleDetail>("ElsaFen.LANDENEX.Schemas.FK__RoleDetai__Modul__0F975522", "RoleDetail", value);
                }
            }
        }

        #endregion

    
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="ElsaFen.LANDENEX.Schemas", Name="SystemParameter")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class SystemParameter : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new SystemParameter object.
        /// </summary>
        /// <param name="sysParamKey">Initial value of the SysParamKey property.</param>
        /// <param name="sysSection">Initial value of the SysSection property.</param>
        /// <param name="paramValue">Initial value of the ParamValue property.</param>
        /// <param name="paramDescription">Initial value of the ParamDescription property.</param>
        public static SystemParameter CreateSystemParameter(global::System.String sysParamKey, global::System.String sysSection, global::System.String paramValue, global::System.String paramDescription)
        {
            SystemParameter systemParameter = new SystemParameter();
            systemParameter.SysParamKey = sysParamKey;
            systemParameter.SysSection = sysSection;
            systemParameter.ParamValue = paramValue;
            systemParameter.ParamDescription = paramDescription;
            return systemParameter;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String SysParamKey
        {
            get
            {
                return this._SysParamKey;
            }
            set
            {
                if (this._SysParamKey != value)
                {
                    this.OnSysParamKeyChanging(value);
                    this.ReportPropertyChanging("SysParamKey");
                    this._SysParamKey = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("SysParamKey");
                    this.OnSysParamKeyChanged();
                }
            }
        }
        private global::System.String _SysParamKey;
        partial void OnSysParamKeyChanging(global::System.String value);
        partial void OnSysParamKeyChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String SysSection
        {
            get
            {
                return this._SysSection;
            }
            set
            {
                this.OnSysSectionChanging(value);
                this.ReportPropertyChanging("SysSection");
                this._SysSection = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("SysSection");
                this.OnSysSectionChanged();
            }
        }
        private global::System.String _SysSection;
        partial void OnSysSectionChanging(global::System.String value);
        partial void OnSysSectionChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ParamValue
        {
            get
            {
                return this._ParamValue;
            }
            set
            {
                this.OnParamValueChanging(value);
                this.ReportPropertyChanging("ParamValue");
                this._ParamValue = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("ParamValue");
                this.OnParamValueChanged();
            }
        }
        private global::System.String _ParamValue;
        partial void OnParamValueChanging(global::System.String value);
        partial void OnParamValueChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String ParamDescription
        {
            get
            {
                return this._ParamDescription;
            }
            set
            {
                this.OnParamDescriptionChanging(value);
                this.ReportPropertyChanging("ParamDescription");
                this._ParamDescription = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("ParamDescription");
                this.OnParamDescriptionChanged();
            }
        }
        private global::System.String _ParamDescription;
        partial void OnParamDescriptionChanging(global::System.String value);
        partial void OnParamDescriptionChanged();

        #endregion

    
    }
    #endregion

}
