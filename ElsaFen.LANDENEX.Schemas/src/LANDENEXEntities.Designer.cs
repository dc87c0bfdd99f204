/*
 * The object context of the studies database in the form the EF designer generates: built from a
 * connection string whose metadata names the embedded LANDENEXModel.csdl/.ssdl/.msl, one ObjectSet
 * per entity set of the conceptual model and an AddTo method for each set the contexts insert
 * into. The assembly attributes declare the model's associations so that EF can load the
 * navigation properties of the entity classes.
 */
using System.Data.Metadata.Edm;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using ElsaFen.LANDENEX.Schemas;

[assembly: EdmSchemaAttribute()]
[assembly: EdmRelationshipAttribute("LANDENEXModel", "FK_Order_InterpretingPhysician", "Physician", RelationshipMultiplicity.ZeroOrOne, typeof(Physician), "Order", RelationshipMultiplicity.Many, typeof(Order), true)]
[assembly: EdmRelationshipAttribute("LANDENEXModel", "FK_Order_Patients", "Patient", RelationshipMultiplicity.One, typeof(Patient), "Order", RelationshipMultiplicity.Many, typeof(Order), true)]
[assembly: EdmRelationshipAttribute("LANDENEXModel", "FK_Order_ReferringPhysician", "Physician", RelationshipMultiplicity.ZeroOrOne, typeof(Physician), "Order", RelationshipMultiplicity.Many, typeof(Order), true)]
[assembly: EdmRelationshipAttribute("LANDENEXModel", "FK_PatientProgramDoseResponseSequences_PatientPrograms", "PatientPrograms", RelationshipMultiplicity.One, typeof(PatientProgram), "PatientProgramDoseResponseSequences", RelationshipMultiplicity.Many, typeof(PatientProgramDoseResponseSequence), true)]
[assembly: EdmRelationshipAttribute("LANDENEXModel", "FK_PatientThreshold_CentralThreshold", "CentralThresholds", RelationshipMultiplicity.One, typeof(CentralThreshold), "PatientThreshold", RelationshipMultiplicity.Many, typeof(PatientThreshold), true)]
[assembly: EdmRelationshipAttribute("LANDENEXModel", "FK_ProgramMonitorConfigurationSettings_PatientPrograms", "PatientPrograms", RelationshipMultiplicity.One, typeof(PatientProgram), "PatientProgramMonitorConfiguration", RelationshipMultiplicity.Many, typeof(PatientProgramMonitorConfiguration), true)]
[assembly: EdmRelationshipAttribute("LANDENEXModel", "FK__Configura__Confi__4BAC3F29", "Configurations", RelationshipMultiplicity.One, typeof(Configuration), "ConfigurationDetail", RelationshipMultiplicity.Many, typeof(ConfigurationDetail), true)]
[assembly: EdmRelationshipAttribute("LANDENEXModel", "FK__PatientPr__Patie__4CA06362", "PatientPrograms", RelationshipMultiplicity.One, typeof(PatientProgram), "PatientProgramBrachialBPdata", RelationshipMultiplicity.Many, typeof(PatientProgramBrachialBPdata), true)]
[assembly: EdmRelationshipAttribute("LANDENEXModel", "FK__PatientPr__Patie__4D94879B", "PatientPrograms", RelationshipMultiplicity.One, typeof(PatientProgram), "PatientProgramCentralBPData", RelationshipMultiplicity.Many, typeof(PatientProgramCentralBPData), true)]
[assembly: EdmRelationshipAttribute("LANDENEXModel", "FK__PatientPr__Patie__4E88ABD4", "PatientPrograms", RelationshipMultiplicity.One, typeof(PatientProgram), "PatientProgramPreStudyBPReading", RelationshipMultiplicity.Many, typeof(PatientProgramPreStudyBPReading), true)]
[assembly: EdmRelationshipAttribute("LANDENEXModel", "FK__PatientPr__Patie__4F7CD00D", "PatientPrograms", RelationshipMultiplicity.One, typeof(PatientProgram), "PatientProgramCentralWaveformBPData", RelationshipMultiplicity.Many, typeof(PatientProgramCentralWaveformBPData), true)]
[assembly: EdmRelationshipAttribute("LANDENEXModel", "FK__PatientPr__Patie__52593CB8", "PatientPrograms", RelationshipMultiplicity.One, typeof(PatientProgram), "PatientProgramEventCode", RelationshipMultiplicity.Many, typeof(PatientProgramEventCode), true)]
[assembly: EdmRelationshipAttribute("LANDENEXModel", "Fk_PatientProgram_AdditionalTimePeriod_Patient_Program", "PatientPrograms", RelationshipMultiplicity.One, typeof(PatientProgram), "PatientProgramAdditionalTimePeriod", RelationshipMultiplicity.Many, typeof(PatientProgramAdditionalTimePeriod), true)]
[assembly: EdmRelationshipAttribute("LANDENEXModel", "Fk_PatientProgram_Interpreting_PhysicianID", "Physicians", RelationshipMultiplicity.ZeroOrOne, typeof(Physician), "PatientPrograms", RelationshipMultiplicity.Many, typeof(PatientProgram), true)]
[assembly: EdmRelationshipAttribute("LANDENEXModel", "Fk_PatientProgram_Patient", "Patients", RelationshipMultiplicity.One, typeof(Patient), "PatientPrograms", RelationshipMultiplicity.Many, typeof(PatientProgram), true)]
[assembly: EdmRelationshipAttribute("LANDENEXModel", "Fk_PatientProgram_PatientProgramMedication", "PatientProgramMedication", RelationshipMultiplicity.ZeroOrOne, typeof(PatientProgramMedication), "PatientPrograms", RelationshipMultiplicity.Many, typeof(PatientProgram), true)]
[assembly: EdmRelationshipAttribute("LANDENEXModel", "Fk_PatientProgram_Referring_PhysicianID", "Physicians", RelationshipMultiplicity.ZeroOrOne, typeof(Physician), "PatientPrograms", RelationshipMultiplicity.Many, typeof(PatientProgram), true)]
[assembly: EdmRelationshipAttribute("LANDENEXModel", "Fk_PatientProgram_TimeSlice_Patient_Program", "PatientProgram", RelationshipMultiplicity.One, typeof(PatientProgram), "PatientProgramTimeSlice", RelationshipMultiplicity.Many, typeof(PatientProgramTimeSlice), true)]
[assembly: EdmRelationshipAttribute("LANDENEXModel", "Fk_PatientThreshold_Patient", "Patients", RelationshipMultiplicity.One, typeof(Patient), "PatientThreshold", RelationshipMultiplicity.Many, typeof(PatientThreshold), true)]
[assembly: EdmRelationshipAttribute("LANDENEXModel", "Fk_PatientThreshold_Threshold", "Thresholds", RelationshipMultiplicity.One, typeof(Threshold), "PatientThreshold", RelationshipMultiplicity.Many, typeof(PatientThreshold), true)]
[assembly: EdmRelationshipAttribute("LANDENEXModel", "Fk_Prescribe_Additional_TimePeriods_PrescribeID", "PatientProgramPrescribe", RelationshipMultiplicity.One, typeof(PatientProgramPrescribe), "PrescribeAdditionalTimePeriod", RelationshipMultiplicity.Many, typeof(PrescribeAdditionalTimePeriod), true)]
[assembly: EdmRelationshipAttribute("LANDENEXModel", "Fk_Prescribe_Dose_Response_Sequences_PrescribeID", "PatientProgramPrescribe", RelationshipMultiplicity.One, typeof(PatientProgramPrescribe), "PrescribeDoseResponseSequence", RelationshipMultiplicity.Many, typeof(PrescribeDoseResponseSequence), true)]
[assembly: EdmRelationshipAttribute("LANDENEXModel", "Fk_ProgramTemplate_Add_TimePeriods_TemplateID", "ProgramTemplates", RelationshipMultiplicity.One, typeof(ProgramTemplate), "ProgramTemplateDoseResponseSequence", RelationshipMultiplicity.Many, typeof(ProgramTemplateDoseResponseSequence), true)]
[assembly: EdmRelationshipAttribute("LANDENEXModel", "Fk_ProgramTemplate_Addtional_TimePeriods_TemplateID", "ProgramTemplates", RelationshipMultiplicity.One, typeof(ProgramTemplate), "ProgramTemplateAddtionalTimePeriod", RelationshipMultiplicity.Many, typeof(ProgramTemplateAddtionalTimePeriod), true)]

namespace ElsaFen.LANDENEX.Schemas
{
    /// <summary>
    /// The studies database (LANDENEX): patients, studies with their readings, thresholds, configurations, templates, physicians and orders.
    /// </summary>
    public partial class LANDENEXEntities : ObjectContext
    {
        /// <summary>
        /// Opens the model named by the connection string (its metadata names the embedded LANDENEXModel
        /// model files) with the entity container LANDENEXEntities.
        /// </summary>
        public LANDENEXEntities(string connectionString) : base(connectionString, "LANDENEXEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
            OnContextCreated();
        }

        partial void OnContextCreated();

        public ObjectSet<CentralThreshold> CentralThresholds
        {
            get
            {
                if ((_CentralThresholds == null))
                {
                    _CentralThresholds = base.CreateObjectSet<CentralThreshold>("CentralThresholds");
                }
                return _CentralThresholds;
            }
        }
        private ObjectSet<CentralThreshold> _CentralThresholds;

        public ObjectSet<PatientProgramCentralWaveformBPData> PatientProgramCentralWaveformBPDatas
        {
            get
            {
                if ((_PatientProgramCentralWaveformBPDatas == null))
                {
                    _PatientProgramCentralWaveformBPDatas = base.CreateObjectSet<PatientProgramCentralWaveformBPData>("PatientProgramCentralWaveformBPDatas");
                }
                return _PatientProgramCentralWaveformBPDatas;
            }
        }
        private ObjectSet<PatientProgramCentralWaveformBPData> _PatientProgramCentralWaveformBPDatas;

        public ObjectSet<PatientProgramDoseResponseSequence> PatientProgramDoseResponseSequences
        {
            get
            {
                if ((_PatientProgramDoseResponseSequences == null))
                {
                    _PatientProgramDoseResponseSequences = base.CreateObjectSet<PatientProgramDoseResponseSequence>("PatientProgramDoseResponseSequences");
                }
                return _PatientProgramDoseResponseSequences;
            }
        }
        private ObjectSet<PatientProgramDoseResponseSequence> _PatientProgramDoseResponseSequences;

        public ObjectSet<Configuration> Configurations
        {
            get
            {
                if ((_Configurations == null))
                {
                    _Configurations = base.CreateObjectSet<Configuration>("Configurations");
                }
                return _Configurations;
            }
        }
        private ObjectSet<Configuration> _Configurations;

        public ObjectSet<ConfigurationDetail> ConfigurationDetails
        {
            get
            {
                if ((_ConfigurationDetails == null))
                {
                    _ConfigurationDetails = base.CreateObjectSet<ConfigurationDetail>("ConfigurationDetails");
                }
                return _ConfigurationDetails;
            }
        }
        private ObjectSet<ConfigurationDetail> _ConfigurationDetails;

        public ObjectSet<Dosage> Dosages
        {
            get
            {
                if ((_Dosages == null))
                {
                    _Dosages = base.CreateObjectSet<Dosage>("Dosages");
                }
                return _Dosages;
            }
        }
        private ObjectSet<Dosage> _Dosages;

        public ObjectSet<Frequency> Frequencies
        {
            get
            {
                if ((_Frequencies == null))
                {
                    _Frequencies = base.CreateObjectSet<Frequency>("Frequencies");
                }
                return _Frequencies;
            }
        }
        private ObjectSet<Frequency> _Frequencies;

        public ObjectSet<Group> Groups
        {
            get
            {
                if ((_Groups == null))
                {
                    _Groups = base.CreateObjectSet<Group>("Groups");
                }
                return _Groups;
            }
        }
        private ObjectSet<Group> _Groups;

        public ObjectSet<Medication> Medications
        {
            get
            {
                if ((_Medications == null))
                {
                    _Medications = base.CreateObjectSet<Medication>("Medications");
                }
                return _Medications;
            }
        }
        private ObjectSet<Medication> _Medications;

        public ObjectSet<Order> Orders
        {
            get
            {
                if ((_Orders == null))
                {
                    _Orders = base.CreateObjectSet<Order>("Orders");
                }
                return _Orders;
            }
        }
        private ObjectSet<Order> _Orders;

        public ObjectSet<ProgramTemplate> ProgramTemplates
        {
            get
            {
                if ((_ProgramTemplates == null))
                {
                    _ProgramTemplates = base.CreateObjectSet<ProgramTemplate>("ProgramTemplates");
                }
                return _ProgramTemplates;
            }
        }
        private ObjectSet<ProgramTemplate> _ProgramTemplates;

        public ObjectSet<ProgramTemplateAddtionalTimePeriod> ProgramTemplateAddtionalTimePeriods
        {
            get
            {
                if ((_ProgramTemplateAddtionalTimePeriods == null))
                {
                    _ProgramTemplateAddtionalTimePeriods = base.CreateObjectSet<ProgramTemplateAddtionalTimePeriod>("ProgramTemplateAddtionalTimePeriods");
                }
                return _ProgramTemplateAddtionalTimePeriods;
            }
        }
        private ObjectSet<ProgramTemplateAddtionalTimePeriod> _ProgramTemplateAddtionalTimePeriods;

        public ObjectSet<Physician> Physicians
        {
            get
            {
                if ((_Physicians == null))
                {
                    _Physicians = base.CreateObjectSet<Physician>("Physicians");
                }
                return _Physicians;
            }
        }
        private ObjectSet<Physician> _Physicians;

        public ObjectSet<PrescribeAdditionalTimePeriod> PrescribeAdditionalTimePeriods
        {
            get
            {
                if ((_PrescribeAdditionalTimePeriods == null))
                {
                    _PrescribeAdditionalTimePeriods = base.CreateObjectSet<PrescribeAdditionalTimePeriod>("PrescribeAdditionalTimePeriods");
                }
                return _PrescribeAdditionalTimePeriods;
            }
        }
        private ObjectSet<PrescribeAdditionalTimePeriod> _PrescribeAdditionalTimePeriods;

        public ObjectSet<PrescribeDoseResponseSequence> PrescribeDoseResponseSequences
        {
            get
            {
                if ((_PrescribeDoseResponseSequences == null))
                {
                    _PrescribeDoseResponseSequences = base.CreateObjectSet<PrescribeDoseResponseSequence>("PrescribeDoseResponseSequences");
                }
                return _PrescribeDoseResponseSequences;
            }
        }
        private ObjectSet<PrescribeDoseResponseSequence> _PrescribeDoseResponseSequences;

        public ObjectSet<Patient> Patients
        {
            get
            {
                if ((_Patients == null))
                {
                    _Patients = base.CreateObjectSet<Patient>("Patients");
                }
                return _Patients;
            }
        }
        private ObjectSet<Patient> _Patients;

        public ObjectSet<PatientProgram> PatientPrograms
        {
            get
            {
                if ((_PatientPrograms == null))
                {
                    _PatientPrograms = base.CreateObjectSet<PatientProgram>("PatientPrograms");
                }
                return _PatientPrograms;
            }
        }
        private ObjectSet<PatientProgram> _PatientPrograms;

        public ObjectSet<PatientProgramAdditionalTimePeriod> PatientProgramAdditionalTimePeriods
        {
            get
            {
                if ((_PatientProgramAdditionalTimePeriods == null))
                {
                    _PatientProgramAdditionalTimePeriods = base.CreateObjectSet<PatientProgramAdditionalTimePeriod>("PatientProgramAdditionalTimePeriods");
                }
                return _PatientProgramAdditionalTimePeriods;
            }
        }
        private ObjectSet<PatientProgramAdditionalTimePeriod> _PatientProgramAdditionalTimePeriods;

        public ObjectSet<PatientProgramBrachialBPdata> PatientProgramBrachialBPdatas
        {
            get
            {
                if ((_PatientProgramBrachialBPdatas == null))
                {
                    _PatientProgramBrachialBPdatas = base.CreateObjectSet<PatientProgramBrachialBPdata>("PatientProgramBrachialBPdatas");
                }
                return _PatientProgramBrachialBPdatas;
            }
        }
        private ObjectSet<PatientProgramBrachialBPdata> _PatientProgramBrachialBPdatas;

        public ObjectSet<PatientProgramCentralBPData> PatientProgramCentralBPDatas
        {
            get
            {
                if ((_PatientProgramCentralBPDatas == null))
                {
                    _PatientProgramCentralBPDatas = base.CreateObjectSet<PatientProgramCentralBPData>("PatientProgramCentralBPDatas");
                }
                return _PatientProgramCentralBPDatas;
            }
        }
        private ObjectSet<PatientProgramCentralBPData> _PatientProgramCentralBPDatas;

        public ObjectSet<PatientProgramEventCode> PatientProgramEventCodes
        {
            get
            {
                if ((_PatientProgramEventCodes == null))
                {
                    _PatientProgramEventCodes = base.CreateObjectSet<PatientProgramEventCode>("PatientProgramEventCodes");
                }
                return _PatientProgramEventCodes;
            }
        }
        private ObjectSet<PatientProgramEventCode> _PatientProgramEventCodes;

        public ObjectSet<PatientProgramMedication> PatientProgramMedications
        {
            get
            {
                if ((_PatientProgramMedications == null))
                {
                    _PatientProgramMedications = base.CreateObjectSet<PatientProgramMedication>("PatientProgramMedications");
                }
                return _PatientProgramMedications;
            }
        }
        private ObjectSet<PatientProgramMedication> _PatientProgramMedications;

        public ObjectSet<PatientProgramMonitorConfiguration> PatientProgramMonitorConfigurations
        {
            get
            {
                if ((_PatientProgramMonitorConfigurations == null))
                {
                    _PatientProgramMonitorConfigurations = base.CreateObjectSet<PatientProgramMonitorConfiguration>("PatientProgramMonitorConfigurations");
                }
                return _PatientProgramMonitorConfigurations;
            }
        }
        private ObjectSet<PatientProgramMonitorConfiguration> _PatientProgramMonitorConfigurations;

        public ObjectSet<PatientProgramPreStudyBPReading> PatientProgramPreStudyBPReadings
        {
            get
            {
                if ((_PatientProgramPreStudyBPReadings == null))
                {
                    _PatientProgramPreStudyBPReadings = base.CreateObjectSet<PatientProgramPreStudyBPReading>("PatientProgramPreStudyBPReadings");
                }
                return _PatientProgramPreStudyBPReadings;
            }
        }
        private ObjectSet<PatientProgramPreStudyBPReading> _PatientProgramPreStudyBPReadings;

        public ObjectSet<PatientProgramPrescribe> PatientProgramPrescribes
        {
            get
            {
                if ((_PatientProgramPrescribes == null))
                {
                    _PatientProgramPrescribes = base.CreateObjectSet<PatientProgramPrescribe>("PatientProgramPrescribes");
                }
                return _PatientProgramPrescribes;
            }
        }
        private ObjectSet<PatientProgramPrescribe> _PatientProgramPrescribes;

        public ObjectSet<PatientProgramTimeSlice> PatientProgramTimeSlice
        {
            get
            {
                if ((_PatientProgramTimeSlice == null))
                {
                    _PatientProgramTimeSlice = base.CreateObjectSet<PatientProgramTimeSlice>("PatientProgramTimeSlice");
                }
                return _PatientProgramTimeSlice;
            }
        }
        private ObjectSet<PatientProgramTimeSlice> _PatientProgramTimeSlice;

        public ObjectSet<PatientThreshold> PatientThresholds
        {
            get
            {
                if ((_PatientThresholds == null))
                {
                    _PatientThresholds = base.CreateObjectSet<PatientThreshold>("PatientThresholds");
                }
                return _PatientThresholds;
            }
        }
        private ObjectSet<PatientThreshold> _PatientThresholds;

        public ObjectSet<PediatricsBPStandard> PediatricsBPStandards
        {
            get
            {
                if ((_PediatricsBPStandards == null))
                {
                    _PediatricsBPStandards = base.CreateObjectSet<PediatricsBPStandard>("PediatricsBPStandards");
                }
                return _PediatricsBPStandards;
            }
        }
        private ObjectSet<PediatricsBPStandard> _PediatricsBPStandards;

        public ObjectSet<ProgramTemplateDoseResponseSequence> ProgramTemplateDoseResponseSequences
        {
            get
            {
                if ((_ProgramTemplateDoseResponseSequences == null))
                {
                    _ProgramTemplateDoseResponseSequences = base.CreateObjectSet<ProgramTemplateDoseResponseSequence>("ProgramTemplateDoseResponseSequences");
                }
                return _ProgramTemplateDoseResponseSequences;
            }
        }
        private ObjectSet<ProgramTemplateDoseResponseSequence> _ProgramTemplateDoseResponseSequences;

        public ObjectSet<Reason> Reasons
        {
            get
            {
                if ((_Reasons == null))
                {
                    _Reasons = base.CreateObjectSet<Reason>("Reasons");
                }
                return _Reasons;
            }
        }
        private ObjectSet<Reason> _Reasons;

        public ObjectSet<Threshold> Thresholds
        {
            get
            {
                if ((_Thresholds == null))
                {
                    _Thresholds = base.CreateObjectSet<Threshold>("Thresholds");
                }
                return _Thresholds;
            }
        }
        private ObjectSet<Threshold> _Thresholds;

        public void AddToCentralThresholds(CentralThreshold centralThreshold)
        {
            base.AddObject("CentralThresholds", centralThreshold);
        }

        public void AddToPatientProgramCentralWaveformBPDatas(PatientProgramCentralWaveformBPData patientProgramCentralWaveformBPData)
        {
            base.AddObject("PatientProgramCentralWaveformBPDatas", patientProgramCentralWaveformBPData);
        }

        public void AddToPatientProgramDoseResponseSequences(PatientProgramDoseResponseSequence patientProgramDoseResponseSequence)
        {
            base.AddObject("PatientProgramDoseResponseSequences", patientProgramDoseResponseSequence);
        }

        public void AddToConfigurations(Configuration configuration)
        {
            base.AddObject("Configurations", configuration);
        }

        public void AddToConfigurationDetails(ConfigurationDetail configurationDetail)
        {
            base.AddObject("ConfigurationDetails", configurationDetail);
        }

        public void AddToDosages(Dosage dosage)
        {
            base.AddObject("Dosages", dosage);
        }

        public void AddToFrequencies(Frequency frequency)
        {
            base.AddObject("Frequencies", frequency);
        }

        public void AddToGroups(Group group)
        {
            base.AddObject("Groups", group);
        }

        public void AddToMedications(Medication medication)
        {
            base.AddObject("Medications", medication);
        }

        public void AddToOrders(Order order)
        {
            base.AddObject("Orders", order);
        }

        public void AddToProgramTemplates(ProgramTemplate programTemplate)
        {
            base.AddObject("ProgramTemplates", programTemplate);
        }

        public void AddToProgramTemplateAddtionalTimePeriods(ProgramTemplateAddtionalTimePeriod programTemplateAddtionalTimePeriod)
        {
            base.AddObject("ProgramTemplateAddtionalTimePeriods", programTemplateAddtionalTimePeriod);
        }

        public void AddToPhysicians(Physician physician)
        {
            base.AddObject("Physicians", physician);
        }

        public void AddToPrescribeAdditionalTimePeriods(PrescribeAdditionalTimePeriod prescribeAdditionalTimePeriod)
        {
            base.AddObject("PrescribeAdditionalTimePeriods", prescribeAdditionalTimePeriod);
        }

        public void AddToPrescribeDoseResponseSequences(PrescribeDoseResponseSequence prescribeDoseResponseSequence)
        {
            base.AddObject("PrescribeDoseResponseSequences", prescribeDoseResponseSequence);
        }

        public void AddToPatients(Patient patient)
        {
            base.AddObject("Patients", patient);
        }

        public void AddToPatientPrograms(PatientProgram patientProgram)
        {
            base.AddObject("PatientPrograms", patientProgram);
        }

        public void AddToPatientProgramAdditionalTimePeriods(PatientProgramAdditionalTimePeriod patientProgramAdditionalTimePeriod)
        {
            base.AddObject("PatientProgramAdditionalTimePeriods", patientProgramAdditionalTimePeriod);
        }

        public void AddToPatientProgramEventCodes(PatientProgramEventCode patientProgramEventCode)
        {
            base.AddObject("PatientProgramEventCodes", patientProgramEventCode);
        }

        public void AddToPatientProgramMedications(PatientProgramMedication patientProgramMedication)
        {
            base.AddObject("PatientProgramMedications", patientProgramMedication);
        }

        public void AddToPatientProgramMonitorConfigurations(PatientProgramMonitorConfiguration patientProgramMonitorConfiguration)
        {
            base.AddObject("PatientProgramMonitorConfigurations", patientProgramMonitorConfiguration);
        }

        public void AddToPatientProgramPreStudyBPReadings(PatientProgramPreStudyBPReading patientProgramPreStudyBPReading)
        {
            base.AddObject("PatientProgramPreStudyBPReadings", patientProgramPreStudyBPReading);
        }

        public void AddToPatientProgramPrescribes(PatientProgramPrescribe patientProgramPrescribe)
        {
            base.AddObject("PatientProgramPrescribes", patientProgramPrescribe);
        }

        public void AddToPatientProgramTimeSlice(PatientProgramTimeSlice patientProgramTimeSlice)
        {
            base.AddObject("PatientProgramTimeSlice", patientProgramTimeSlice);
        }

        public void AddToPatientThresholds(PatientThreshold patientThreshold)
        {
            base.AddObject("PatientThresholds", patientThreshold);
        }

        public void AddToProgramTemplateDoseResponseSequences(ProgramTemplateDoseResponseSequence programTemplateDoseResponseSequence)
        {
            base.AddObject("ProgramTemplateDoseResponseSequences", programTemplateDoseResponseSequence);
        }

        public void AddToReasons(Reason reason)
        {
            base.AddObject("Reasons", reason);
        }

        public void AddToThresholds(Threshold threshold)
        {
            base.AddObject("Thresholds", threshold);
        }
    }
}
