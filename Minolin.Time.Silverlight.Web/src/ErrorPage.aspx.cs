/*
 * Code-behind for the error page, which does nothing on load.
 */
using System;
using System.Web.UI;

namespace Minolin.Time.Silverlight.Web
{
    public partial class ErrorPage : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
