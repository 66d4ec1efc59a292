/*
 * Plain data holder for a signed-in user's work group name, full name and thumbnail image bytes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Minolin.Time.Silverlight
{
    public class LoggedInUser
    {
        public string WorkGroupName { get; set; }

        public string FullName { get; set; }

        public byte[] ThumbImage { get; set; }
    }
}
