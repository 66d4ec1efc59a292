/*
 * Gives the partial GroupReport class a public no-argument constructor that sets nothing.
 */
using System.Data.SqlClient;

using Minolin.Common;
using Minolin.Time.Framework;
using Minolin.Time.Process;

namespace Minolin.Time.Report
{
    public partial class GroupReport
    {
        public GroupReport()
        {
        }
    }
}
