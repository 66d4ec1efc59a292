/*
 * Pairs a control with the validation outcome recorded for it.
 */
using System.Windows.Controls;

namespace Minolin.Presentation
{
    public class Validate
    {
        public Control Control { get; set; }

        public Valid Valid { get; set; }
    }
}
