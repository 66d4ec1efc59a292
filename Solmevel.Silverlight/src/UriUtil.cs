/*
 * Resolves a relative URI against the folder of the HTML page that hosts the app.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Solmevel.Silverlight
{
    public static class UriUtil
    {
        public static Uri ConvertToAbsolute(this Uri destination)
        {
            String currentPath = System.Windows.Browser.HtmlPage.Document.DocumentUri.ToString();
            // Keeps everything up to and including the last slash, so ".../app/page.html" becomes
            // ".../app/" and "data.xml" resolves inside "app".
            currentPath = currentPath.Substring(0, currentPath.LastIndexOf('/') + 1);
            return new Uri(new Uri(currentPath), destination);
        }

        /// <summary>
        /// Same as the Uri overload, but takes the relative part as a string.
        /// </summary>
        public static Uri ConvertToAbsolute(String destination)
        {
            String currentPath = System.Windows.Browser.HtmlPage.Document.DocumentUri.ToString();
            currentPath = currentPath.Substring(0, currentPath.LastIndexOf('/') + 1);
            return new Uri(new Uri(currentPath), destination);
        }
    }
}
