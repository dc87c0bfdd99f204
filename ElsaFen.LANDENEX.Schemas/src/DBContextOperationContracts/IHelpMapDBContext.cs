/*
 * Contract of the help-map context. The models (Model) reach the database through it without
 * depending on the Entity Framework contexts of this assembly.
 */
using System.Collections.Generic;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Model.DBContextOperationContracts
{
    public interface IHelpMapDBContext
    {
        IEnumerable<HelpMap> GetHelpMap();
    }
}
