/*
 * Holds one database schema version as major, minor and revision numbers, with when it was applied
 * and a comment.
 */
using System;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Version of the database schema.
    /// </summary>
    public class SchemaVersion
    {
        public int Major { get; set; }

        public int Minor { get; set; }

        public int Revision { get; set; }

        public DateTime Applied { get; set; }

        public string Comment { get; set; }
    }
}
