/*
 * Declares a contract for objects that add their own validation results to a list.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace Minolin.Presentation
{
    public interface ISelfValidate
    {
        void Validate(List<Validate> validate);
    }

    /// <summary>
    /// Outcomes a validation check can record for a control.
    /// </summary>
    public enum Valid
    {
        Sucess,
        Invalid,
        Renge,
        Langth,
        Manadatory,
    }
}
