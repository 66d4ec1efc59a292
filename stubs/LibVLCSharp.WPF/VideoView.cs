// Stand-in for LibVLCSharp.WPF's VideoView (package LibVLCSharp.WPF, not served): a plain WPF
// control that holds the MediaPlayer it is given; it draws no video.
using System.Windows.Controls;
using LibVLCSharp.Shared;

namespace LibVLCSharp.WPF
{
    public class VideoView : ContentControl
    {
        public MediaPlayer MediaPlayer { get; set; }
    }
}
