/*
 * Declares DenotativeReport as a partial class with an empty parameterless constructor.
 */
using Minolin.Time.Report.Abstract;
using Minolin.Time.Framework;
using Minolin.Time.Process;
namespace Minolin.Time.Report
{
    public partial class DenotativeReport
    {
        public DenotativeReport()
        {

        }
    }
}
