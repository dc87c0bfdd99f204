using System.Text;

namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// File options for export file.
    /// </summary>
    public enum ExportFileOptions
    {
        /// <summary>
        /// ASCII file
        /// </summary>
        Ascii,

        /// <summary>
        /// .gdt file
        /// </summary>
        Gdt,
        Hl7,

        // Other names callers use for the same formats (the XML export writes the HL7 file).
        ASCII = Ascii,
        GDT = Gdt,
        XML = Hl7
    }

    public enum UserManagementOptions
    {
        None,
        NewUser,
        DeleteUser,
        ResetPassword,
        ChangeRole,
    }

    /// <summary>
    /// Export Delimeter field.
    /// </summary>
    public enum ExportDelimeters
    {
        /// <summary>
        /// None.
        /// </summary>
        None,

        /// <summary>
        /// Comma.
        /// </summary>
        Comma,

        /// <summary>
        /// Space.
        /// </summary>
        Space,

        /// <summary>
        /// Tab.
        /// </summary>
        Tab
    }
}
