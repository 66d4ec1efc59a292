// Stand-in for the vendor's P/Invoke wrapper (SATPA_API) around its native plate-recognition
// engine, which can't be had here. It keeps what the caller gives it in memory; with no engine and
// no licence it creates no recognition instance, so no plate or frame event is ever raised.
using System;
using System.Collections.Generic;

namespace Minolin.ParkingManagement.Shared.PlateAPI;

public static class SATPA_API
{
    /// <summary>
    /// Engine event: type (1126 plate, 1127 frame, 1128 end of stream, 1129 frame info ...), stream, plate index.
    /// </summary>
    public delegate void satpa_EVENT_CALLBACK(int event_type, byte stream, int plt_idx);

    /// <summary>
    /// Result of satpa_create when the engine's licence can't be checked.
    /// </summary>
    public const int NotLicensed = -1;

    private static readonly Dictionary<byte, Instance> prvInstances = new();
    private static satpa_EVENT_CALLBACK? prvCallback;

    private sealed class Instance
    {
        public bool Processing;
        public string? Parameters;
        public string? Url;
    }

    public class SLPRParams
    {
        public int plate_buffer_size { get; set; }
        public int num_valid_chars { get; set; }
        public byte detect_multi_plate { get; set; }
        public int difference_threshold { get; set; }
        public int n_frm_skip_on_success { get; set; }
        public int skip_same_plate_frame { get; set; }
        public int vlc_net_cache_time { get; set; }
        public int plate_type { get; set; }
        public byte report_non_standard_plates { get; set; }
        public int medianKernel { get; set; }
        public byte play_audio_from_camera { get; set; }
        public int min_threshold_hist { get; set; }
        public int max_threshold_hist { get; set; }
        public int blur_kernel { get; set; }
        public int economy { get; set; }
        public int char_diffrence { get; set; }
        public int detect_persian_plate { get; set; }
        public int detect_english_plate { get; set; }
        public int custom_country { get; set; }
        public int plate_width { get; set; }
        public int plate_height { get; set; }
        public int frame_width { get; set; }
        public int frame_height { get; set; }
        public float plate_confidence_min { get; set; }
        public float plate_threshold { get; set; }
        public float char_confidence_min { get; set; }
        public float char_threshold { get; set; }
        public int process_on_gpu { get; set; }
        public int gstreamer { get; set; }
    }

    public class SPlateResult
    {
        public float confidence { get; set; }
        public int line_number { get; set; }
        public int n_letter { get; set; }
        public string? plate_english_string { get; set; }
        public int[]? plate_english_string_unicode_indices { get; set; }
        public int[]? plate_string_unicode_indices { get; set; }
        public nint car_image_pointer { get; set; }
    }

    public static void satpa_set_event_callback(satpa_EVENT_CALLBACK callback, int a, int b) => prvCallback = callback;

    /// <summary>
    /// The engine checks its licence here; without the engine no licence is valid, so no instance is created.
    /// </summary>
    public static int satpa_create(byte id, int type, string licence, int b, string? c, int d) => NotLicensed;

    public static int satpa_start_process(byte id, bool start) => With(id, n => n.Processing = start);

    public static int satpa_stop_process(byte id) => With(id, n => n.Processing = false);

    public static int satpa_set_params(byte id, string json) => With(id, n => n.Parameters = json);

    public static int satpa_start_grabbingVLC(byte id, string url, int cache, IntPtr window, int a, int b) => With(id, n => n.Url = url);

    public static int satpa_stop_grabbingVLC(byte id) => With(id, n => n.Url = null);

    /// <summary>
    /// Fills the caller's buffer with the plate JSON; an unknown stream leaves it as it is.
    /// </summary>
    public static int satpa_get_plate(byte stream, int index, string buffer) => With(stream, n => { });

    public static int satpa_get_frame_info(byte stream, ref int width, ref int height, ref int channels, ref int step) => With(stream, n => { });

    public static IntPtr satpa_get_frame(byte stream) => IntPtr.Zero;

    private static int With(byte id, Action<Instance> action)
    {
        if (!prvInstances.TryGetValue(id, out var instance))
            return NotLicensed;
        action(instance);
        return 0;
    }
}
