using System.IO;

using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Import.Handlers
{
    abstract class PatientStudyImportHandler
    {
        protected PatientStudyImportHandler Successor;

        public abstract PatientData Import(FileInfo file);

        /// <summary>
        /// Helper method to set the next handler in the chain of responsibility
        /// </summary>
        /// <param name="successor">Reference to the next handler in the chain</param>
        public void SetSuccessor(PatientStudyImportHandler successor)
        {
            this.Successor = successor;
        }

        public virtual void Reset()
        {
            this.Successor?.Reset();
        }
    }
}
