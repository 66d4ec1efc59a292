// Stand-in for the vendor SDK's recognition settings object (shown in a property grid in the
// vendor's tools); it carries the values PlateRecognition copies into SLPRParams.
namespace Minolin.ParkingManagement.Shared.PlateAPI;

public class SLPRPropertyGrid
{
    public int plate_buf_size { get; set; } = 10;
    public int num_valid_chars { get; set; } = 8;
    public bool detect_multi_plate { get; set; }
    public int diff_thresh { get; set; } = 2;
    public int n_frm_skip_on_success { get; set; } = 5;
    public int skip_same_plate_frm { get; set; } = 10;
    public int vlc_net_cache_time { get; set; } = 300;
    public int plate_type { get; set; }
    public bool report_non_standard_plates { get; set; }
    public int medianKernel { get; set; } = 3;
    public bool play_audio_from_camera { get; set; }
    public int min_thresh_hist { get; set; }
    public int max_thresh_hist { get; set; } = 255;
    public int blur_kernel { get; set; } = 3;
    public int economy { get; set; }
    public int char_diffrence { get; set; } = 1;
    public int detect_persian_plate { get; set; } = 1;
    public int detect_english_plate { get; set; }
    public int custom_country { get; set; }
    public int plate_width { get; set; } = 200;
    public int plate_height { get; set; } = 50;
    public int frame_width { get; set; } = 1280;
    public int frame_height { get; set; } = 720;
    public float plate_confidence_min { get; set; } = 0.5f;
    public float plate_threshold { get; set; } = 0.5f;
    public float char_confidence_min { get; set; } = 0.5f;
    public float char_threshold { get; set; } = 0.5f;
    public int processor { get; set; }
    public int gstreamer { get; set; }
    /// <summary>
    /// Plates recognised with less confidence are dropped.
    /// </summary>
    public float min_cnf { get; set; } = 0.7f;
}
