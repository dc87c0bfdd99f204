/*
 * Maps a reason row whose only column, the string Reason1, is also its entity key, with change
 * notification around each assignment.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace ElsaFen.LANDENEX.Schemas
{
    /// <summary>
    /// This class is used to store Reason data from the database
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "LANDENEXModel", Name = "Reason")]
    [DataContract(IsReference = true)]
    public class Reason : EntityObject
    {
        private string _Reason1;

        public Reason()
        {
        }

        public static Reason CreateReason(string reason1)
        {
            return new Reason { Reason1 = reason1 };
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public string Reason1
        {
            get { return _Reason1; }
            set
            {
                // Reassigning the same text skips notification; null throws ConstraintException,
                // so CreateReason(null) fails.
                if (_Reason1 != value)
                {
                    ReportPropertyChanging("Reason1");
                    _Reason1 = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Reason1");
                }
            }
        }
    }
}
