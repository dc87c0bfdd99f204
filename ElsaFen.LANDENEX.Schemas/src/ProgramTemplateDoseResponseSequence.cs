/*
 * Maps one dose-response sequence row of a program template for Entity Framework and WCF. Each
 * setter reports the change to the tracker before and after storing the value, and required
 * strings are null-checked when assigned. The template link goes through the relationship manager,
 * and the duration and both interval strings are listed by name as encrypted properties.
 */
using ElsaFen.LANDENEX.Encrypter.Encrypter;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ElsaFen.LANDENEX.Schemas
{

	[Serializable]
	[EdmEntityType(NamespaceName = "LANDENEXModel", Name = "ProgramTemplateDoseResponseSequence")]
	[DataContract(IsReference = true)]
	public class ProgramTemplateDoseResponseSequence : EntityObject, IEncryptedObject
	{
		/// <summary>
		/// Association and target role passed to the relationship manager; they must name the same
		/// association and role as the attribute on ProgramTemplate below.
		/// </summary>
		private const string TemplateRelationship = "LANDENEXModel.Fk_ProgramTemplate_Add_TimePeriods_TemplateID";
		private const string TemplateRole = "ProgramTemplates";

		private long _DoseResponseSequencesID;
		private long _TemplateID;
		private string _Duration;
		private string _BrachialBPInterval;
		private string _CentralBPInterval;

		public ProgramTemplateDoseResponseSequence()
		{
		}

		/// <summary>
		/// Builds an unattached instance through the setters, so a null duration or interval throws
		/// ConstraintException here rather than at save time.
		/// </summary>
		public static ProgramTemplateDoseResponseSequence CreateProgramTemplateDoseResponseSequence(long doseResponseSequencesID, long templateID, string duration, string brachialBPInterval, string centralBPInterval)
		{
			return new ProgramTemplateDoseResponseSequence
			{
				DoseResponseSequencesID = doseResponseSequencesID,
				TemplateID = templateID,
				Duration = duration,
				BrachialBPInterval = brachialBPInterval,
				CentralBPInterval = centralBPInterval
			};
		}

		[EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
		[DataMember]
		public long DoseResponseSequencesID
		{
			get { return _DoseResponseSequencesID; }
			set
			{
				// The guard skips change reporting when the same key is reassigned; changing the
				// key of an entity the context tracks is rejected by the tracker.
				if (_DoseResponseSequencesID != value)
				{
					ReportPropertyChanging("DoseResponseSequencesID");
					_DoseResponseSequencesID = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("DoseResponseSequencesID");
				}
			}
		}

		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		[DataMember]
		public long TemplateID
		{
			get { return _TemplateID; }
			set
			{
				// Non-key setters have no equality guard, so assigning the same value still raises
				// both notifications.
				ReportPropertyChanging("TemplateID");
				_TemplateID = StructuralObject.SetValidValue(value);
				ReportPropertyChanged("TemplateID");
			}
		}

		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		[DataMember]
		public string Duration
		{
			get { return _Duration; }
			set
			{
				ReportPropertyChanging("Duration");
				// Passing false makes SetValidValue reject null with ConstraintException; both
				// interval setters below follow the same rule.
				_Duration = StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("Duration");
			}
		}

		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		[DataMember]
		public string BrachialBPInterval
		{
			get { return _BrachialBPInterval; }
			set
			{
				ReportPropertyChanging("BrachialBPInterval");
				_BrachialBPInterval = StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("BrachialBPInterval");
			}
		}

		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		[DataMember]
		public string CentralBPInterval
		{
			get { return _CentralBPInterval; }
			set
			{
				ReportPropertyChanging("CentralBPInterval");
				_CentralBPInterval = StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("CentralBPInterval");
			}
		}

		[XmlIgnore]
		[SoapIgnore]
		[DataMember]
		[EdmRelationshipNavigationProperty("LANDENEXModel", "Fk_ProgramTemplate_Add_TimePeriods_TemplateID", "ProgramTemplates")]
		public ProgramTemplate ProgramTemplate
		{
			// Resolves the related template on every access; Value is null when no template is
			// loaded or set.
			get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ProgramTemplate>(TemplateRelationship, TemplateRole).Value; }
			set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ProgramTemplate>(TemplateRelationship, TemplateRole).Value = value; }
		}

		[Browsable(false)]
		[DataMember]
		public EntityReference<ProgramTemplate> ProgramTemplateReference
		{
			get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ProgramTemplate>(TemplateRelationship, TemplateRole); }
			set
			{
				// A null assignment is ignored and the current reference kept; a non-null one,
				// such as one set by DataContract deserialization, is handed to
				// InitializeRelatedReference.
				if (value != null)
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference(TemplateRelationship, TemplateRole, value);
				}
			}
		}

		/// <summary>
		/// Names must match the property names exactly; renaming Duration or either interval
		/// without updating this list drops that property from the encrypted set.
		/// </summary>
		public IEnumerable<string> GetEncryptedStringProperties()
		{
			return new List<string> { "Duration", "BrachialBPInterval", "CentralBPInterval" };
		}

		/// <summary>
		/// No date property of this entity is encrypted, so the result is always empty.
		/// </summary>
		public IEnumerable<string> GetEncryptedDateProperties()
		{
			return Enumerable.Empty<string>();
		}
	}

}
