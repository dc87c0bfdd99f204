using System.Collections.ObjectModel;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Email.Interface
{
    /// <summary>
    /// What the e-mail view model asks of its view: choosing studies or templates to attach, and messages.
    /// </summary>
    public interface IEmail
    {
        Collection<Patients> OpenFile(Collection<string> attachedPatients);

        void DisplayMessage(string message);

        Collection<ProgramTemplate.ProgramTemplate> DisplayTemplates(Collection<ProgramTemplate.ProgramTemplate> programTemplates);
    }
}
