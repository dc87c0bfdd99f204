using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;


namespace ElsaFen.LANDENEX.Email
{
    /// <summary>
    /// This class stores component details like FileName, Path, Header, PatientID
    /// Filename and path uses to attach a file,
    /// header and patient ID uses to display the Email component name in listview.
    /// this class is used to collect the attachment details from the user.
    /// </summary>
    public class Attachment
    {
        /// <summary>
        /// Attachment - Constructor
        /// </summary>       
        public Attachment()
        {
            PatientProgramIds = new Collection<long>();  
        }

        /// <summary>
        ///  Filename property stores the Filename of the Attachment files
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        ///  Header property stores the Header of the Attachment file(s)
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        /// PatientProgramIds - List of PatientProgramId.
        /// </summary>
        public Collection<long> PatientProgramIds { get; set; }

        /// <summary>
        /// PatientID - represents the patient id or the program template name
        /// </summary>
        public string PatientID { get; set; }
    }
}
