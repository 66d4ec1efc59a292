/*
 * Runs licence-plate recognition on video streams through a native SDK and raises a .NET event for
 * each accepted plate. Start gives each stream a byte instance ID, links it to the caller's device
 * ID, sends the recognition parameters as JSON and begins grabbing from a URL. The SDK reports
 * back through one callback, HandleANPREvents, which switches on an integer event code. It reads
 * the plate result as JSON and wraps the frame pixels as a bitmap, using the frame size kept from
 * an earlier frame-info event. It then splits the plate text by layout and invokes
 * PlateEventHandler.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Drawing;
namespace Minolin.ParkingManagement.Shared.PlateAPI;

public class PlateRecognition
{
	[DllImport("kernel32.dll", EntryPoint = "CopyMemory", ExactSpelling = true)]
	public static extern void CopyMemory(nint dest, nint src, uint count);
	/// <summary>
	/// Kept in a field so the delegate given to native code stays reachable; a delegate referenced
	/// only from native code can be garbage-collected while the SDK still calls it.
	/// </summary>
	private readonly SATPA_API.satpa_EVENT_CALLBACK _handleANPREventsDelegate;
	/// <summary>
	/// Maps the SDK stream/instance ID to the caller's device ID; Start fills it and the callback
	/// reads it.
	/// </summary>
	private readonly Dictionary<byte, long> _Devices = [];
	private readonly SATPA_API.SLPRParams _slprParams = new SATPA_API.SLPRParams();
	private readonly SLPRPropertyGrid _slprProperty = new SLPRPropertyGrid();
	/// <summary>
	/// Frame geometry is written by the frame-info event and read when building the bitmap; it
	/// stays zero until that event arrives, and all streams share it, so the latest report applies
	/// to every stream.
	/// </summary>
	private int _frameW;
	private int _frameH;
	private int _frameCh;
	private int _frameStep;
	/// <summary>
	/// Incremented once per Start; being a byte it wraps from 255 to 0, after which TryAdd keeps
	/// the earlier device mapping.
	/// </summary>
	private byte _instanceID = 0;
	public event EventHandler<PlateEventArg>? PlateEventHandler;
	
	public PlateRecognition()
    {
        _handleANPREventsDelegate = new SATPA_API.satpa_EVENT_CALLBACK(HandleANPREvents);
        _slprParams.plate_buffer_size = _slprProperty.plate_buf_size;
        _slprParams.plate_buffer_size = _slprProperty.plate_buf_size;
        _slprParams.num_valid_chars = _slprProperty.num_valid_chars;
        _slprParams.detect_multi_plate = Convert.ToByte(_slprProperty.detect_multi_plate);
        _slprParams.difference_threshold = _slprProperty.diff_thresh;
        _slprParams.n_frm_skip_on_success = _slprProperty.n_frm_skip_on_success;
        _slprParams.skip_same_plate_frame = _slprProperty.skip_same_plate_frm;
        _slprParams.vlc_net_cache_time = _slprProperty.vlc_net_cache_time;
        _slprParams.plate_type = _slprProperty.plate_type;
        _slprParams.report_non_standard_plates = Convert.ToByte(_slprProperty.report_non_standard_plates);
        _slprParams.medianKernel = _slprProperty.medianKernel;
        _slprParams.play_audio_from_camera = Convert.ToByte(_slprProperty.play_audio_from_camera);
        _slprParams.min_threshold_hist = _slprProperty.min_thresh_hist;
        _slprParams.max_threshold_hist = _slprProperty.max_thresh_hist;
        _slprParams.blur_kernel = _slprProperty.blur_kernel;
        _slprParams.economy = _slprProperty.economy;
        _slprParams.char_diffrence = _slprProperty.char_diffrence;
        _slprParams.detect_persian_plate = _slprProperty.detect_persian_plate;
        _slprParams.detect_english_plate = _slprProperty.detect_english_plate;
        _slprParams.custom_country = _slprProperty.custom_country;
        _slprParams.plate_width = _slprProperty.plate_width;
        _slprParams.plate_height = _slprProperty.plate_height;
        _slprParams.frame_width = _slprProperty.frame_width;
        _slprParams.frame_height = _slprProperty.frame_height;
        _slprParams.plate_confidence_min = _slprProperty.plate_confidence_min;
        _slprParams.plate_threshold = _slprProperty.plate_threshold;
        _slprParams.char_confidence_min = _slprProperty.char_confidence_min;
        _slprParams.char_threshold = _slprProperty.char_threshold;
        _slprParams.process_on_gpu = _slprProperty.processor;
        _slprParams.gstreamer = _slprProperty.gstreamer;
        // Install callbacks
        SATPA_API.satpa_set_event_callback(_handleANPREventsDelegate, 0, 0);
    }
    
	/// <summary>
	/// stream is the instance ID assigned in Start; plt_idx selects which plate result of that
	/// stream to fetch.
	/// </summary>
	private void HandleANPREvents(int event_type, byte stream, int plt_idx)
	{
		if (event_type == 1126)
		{
            // A 2000-character buffer the native call fills with the plate result JSON.
            string plate_str = new(' ', 2000);
            SATPA_API.satpa_get_plate(stream, plt_idx, plate_str);
            SATPA_API.SPlateResult? p = JsonSerializer.Deserialize<SATPA_API.SPlateResult>(plate_str);
			// Results that fail to parse or fall below the configured minimum confidence are
			// dropped silently.
			if (p == null || p.confidence < this._slprProperty.min_cnf)
			{
				return;
			}
			// Throws KeyNotFoundException if the stream was never registered by Start.
			long DeviceID = _Devices[stream];
			if (p.plate_english_string != null)
			{
				// The bitmap reads pixels in place from the native pointer using the stored
				// stride; saving it as BMP copies them into a managed array.
				Bitmap image = new Bitmap(_frameW, _frameH, _frameStep, System.Drawing.Imaging.PixelFormat.Format24bppRgb, p.car_image_pointer);
				byte[] imgBytes;
				using (MemoryStream memoryStream = new())
				{
					image.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Bmp);
					imgBytes = memoryStream.ToArray();
				}
				VehicleType type = VehicleType.Standard;
				// A two-line plate counts as a motorcycle; Substring(3, 5) needs at least eight
				// characters or it throws.
				if (p.line_number == 2)
				{
					type = VehicleType.MotorCycle;
					PlateEventHandler?.Invoke(null, new PlateEventArg(
						p.plate_english_string,
						DeviceID,
						type,
						imgBytes,
						p.plate_english_string[..3], p.plate_english_string.Substring(3, 5)));
				}
				else if (p.n_letter == 1)
				{
					// Takes the first two and last five indices, so it needs at least five
					// entries. Each index is cast to one byte. Example: indices for "12" … "34567"
					// give "1234567"; with plateIndices[2] = 'X' the plate becomes "12X34567" and
					// the items are "12", "X", "345", "67".
					byte[] writer = new byte[7];
					var plateUnicodeIndices = p.plate_english_string_unicode_indices;
					var plateIndices = p.plate_string_unicode_indices;
					if (plateUnicodeIndices != null && plateIndices != null)
					{
						var count = plateUnicodeIndices.Length;
						writer[0] = (byte)plateUnicodeIndices[0];
						writer[1] = (byte)plateUnicodeIndices[1];
						writer[2] = (byte)plateUnicodeIndices[count - 5];
						writer[3] = (byte)plateUnicodeIndices[count - 4];
						writer[4] = (byte)plateUnicodeIndices[count - 3];
						writer[5] = (byte)plateUnicodeIndices[count - 2];
						writer[6] = (byte)plateUnicodeIndices[count - 1];
						string plate = Encoding.UTF8.GetString(writer);
						string letter = ((char)plateIndices[2]).ToString();

						PlateEventHandler?.Invoke(null, new PlateEventArg(
							plate.Insert(2, letter),
							DeviceID,
							type,
							imgBytes,
							Encoding.UTF8.GetString(writer, 0, 2),
							letter,
							Encoding.UTF8.GetString(writer, 2, 3),
							Encoding.UTF8.GetString(writer, 5, 2))
						);
					}
				}
				else
				{
					// For other layouts a five-character string counts as a motorcycle and
					// anything else as a truck; the whole string is the only item.
					type = p.plate_english_string.Length == 5 ? VehicleType.MotorCycle : VehicleType.Truck;
					if (p.plate_english_string != null)
						PlateEventHandler?.Invoke(null, new PlateEventArg(
									p.plate_english_string,
									DeviceID,
									type,
									imgBytes,
									p.plate_english_string));
				}
			}
		}
		else if (event_type == 1129)
			SATPA_API.satpa_get_frame_info(stream, ref _frameW, ref _frameH, ref _frameCh, ref _frameStep); //1129
		else if (event_type == 1133)
		{
		}
		else if (event_type == 1128)
		{
			// Processing is stopped before grabbing, with pauses between them; the callback thread
			// blocks about 350 ms.
			SATPA_API.satpa_stop_process(stream);
			Thread.Sleep(250);
			SATPA_API.satpa_stop_grabbingVLC(stream);
			Thread.Sleep(100);
		}
		else if (event_type == 1124)
		{
		}
		else if (event_type == 1127)
		{
			IntPtr frame_data_ptr = SATPA_API.satpa_get_frame(stream);
			if (frame_data_ptr == IntPtr.Zero) return;
		}
		else if (event_type == 1134)
		{
		}
		else if (event_type == 1135)
		{
		}
		else if (event_type == 1136)
		{
		}
	}
    /// <summary>
    /// Registers the device mapping before grabbing starts, so plate events for this stream can
    /// find their device ID.
    /// </summary>
    public void Start(long deviceID, string url)
	{
		SATPA_API.satpa_create(_instanceID,
									0,
									"www.sdk-vendor.example 00000000",
									2, null, 0);
        _Devices.TryAdd(_instanceID, deviceID);
		SATPA_API.satpa_start_process(_instanceID, true);
		// Sends the parameters copied from the property grid in the constructor.
		string json = JsonSerializer.Serialize(_slprParams);
		SATPA_API.satpa_set_params(_instanceID, json);
		SATPA_API.satpa_start_grabbingVLC(_instanceID, url, 200, IntPtr.Zero, 0, 3);
		_instanceID++;
    }
}
/// <summary>
/// Carries one recognised plate. Items holds the plate's parts, and their number and meaning depend
/// on which layout branch raised the event.
/// </summary>
public class PlateEventArg : EventArgs
{
	public PlateEventArg(string plate, long deviceID, VehicleType type, byte[] image, params string[] items)
	{
		Plate = plate;
		Items = items;
		Image = image;
		Type = type;
		DeviceID = deviceID;
	}

	public string Plate { get; private set; }
	public string[] Items { get; private set; }
	public byte[] Image { get; private set; }
	public VehicleType Type { get; private set; }
	public long DeviceID { get; private set; }
}
