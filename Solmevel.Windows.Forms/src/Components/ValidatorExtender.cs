using System.ComponentModel;

namespace Solmevel.Windows.Forms.Components
{
    /// <summary>
    /// The form's validation component for the IValidatable controls; the other extenders do not
    /// extend it. The library uses it only by its type.
    /// </summary>
    public class ValidatorExtender : Component
    {
    }
}
