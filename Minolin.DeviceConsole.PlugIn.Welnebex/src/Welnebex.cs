/*
 * Device plug-in class registered under the name Welnebex that overrides the operations of
 * WelnebexServer. BeginOperation, CheckAndReconnect and EndOperation return OperationDone without
 * contacting anything. The other Result-returning overrides return OperationFailed and do no other
 * work. Their out parameters are set to null or to new empty instances.
 */
using System;
using System.Collections.Generic;
using Minolin.DeviceConsole.Service.PlugIn;
using Solmevel.PlugInManagement;

namespace Minolin.DeviceConsole.PlugIn.Welnebex
{
	/// <summary>
	/// The attributes register the class under a plug-in name and identifier, and suppress two
	/// analyzer rules about the IDisposable pattern.
	/// </summary>
	[PlugInAttribute("Welnebex"), PluginIDAttribute("fiK1UzDmpDLCrPUFg4me2zGGp6XYQm5FZZseEnBHdGarQbix6eeAQbIsN2k6Cd2QotZ03MrBLaHL6FpARKabr07jBTVultrnvh1llYsVvvH6TPmiyYj659/63BjI5lSz"), System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Design", "CA1063:ImplementIDisposableCorrectly", Justification = "<Pending>"), System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Usage", "CA1816:Dispose methods should call SuppressFinalize", Justification = "<Pending>")]
	public class Welnebex : WelnebexServer
	{
		/// <summary>
		/// Returns OperationDone at once, with no device work.
		/// </summary>
		public override Result BeginOperation()
		{
			return Result.OperationDone;
		}

		public override Result CheckAndReconnect()
		{
			return Result.OperationDone;
		}

		public override void CleanError()
		{
			
		}

		public override Result ClearTraffics()
		{
			return Result.OperationFailed;
		}

		/// <summary>
		/// Unlike most out parameters in this class, traffics is set to null rather than to an
		/// empty list, so it must not be used unless the result is checked first.
		/// </summary>
		public override Result ConvertFileTraffic(byte[] treafficData, out List<TrafficLog> traffics)
		{
			traffics = null;
			return Result.OperationFailed;
		}

		public override Result DeleteEmployee(List<long> employeeCodes)
		{
			return Result.OperationFailed;
		}

		public override Result DisplayMessage(string message)
		{
			return Result.OperationFailed;
		}

		public override Result EndOperation()
		{
			return Result.OperationDone;

		}

		/// <summary>
		/// commandName and commandData are ignored, and commandOutput is always set to null.
		/// </summary>
		public override Result ExecuteDeviceCommand(string commandName, string commandData, out string commandOutput)
		{
			commandOutput = null;
			return Result.OperationFailed;
		}

		/// <summary>
		/// A new empty list is returned through the out parameter even though the result reports
		/// failure.
		/// </summary>
		public override Result GetCustomTrafficTypes(out List<CustomTrafficType> customTraffics)
		{
			customTraffics = new List<CustomTrafficType>();
			return Result.OperationFailed;
		}

		public override Result GetSupportedStandardTrafficTypes(out List<TrafficType> types)
		{
			types = new List<TrafficType>();
			return Result.OperationFailed;
		}

		public override Result GetEmployeeExtraPropartySchema(string culture, out SettingInfo extraProparty)
		{
			extraProparty = new SettingInfo();
			return Result.OperationFailed;
		}

		/// <summary>
		/// The culture is ignored, and a new empty list is returned on every call.
		/// </summary>
		public override List<PlugInError> GetError(string culture)
		{
			return new List<PlugInError>();
		}

		public override Result GetSpecialSettings(List<string> settingRequest, out Dictionary<string, string> setting)
		{
			setting = new Dictionary<string, string>();
			return Result.OperationFailed;
		}

		public override Result GetSpecialSettingSchema(string culture, out SettingInfo settingSchema)
		{
			settingSchema = new SettingInfo();
			return Result.OperationFailed;
		}

		public override Result SendCardPattern(List<Service.PlugIn.SmartCardKey> keys)
		{
			return Result.OperationFailed;
		}

		public override Result SetSpecialSetting(Dictionary<string, string> setting)
		{
			return Result.OperationFailed;
		}

		public override Result SetTimeZone(TimeZoneInfo timeZone)
		{
			return Result.OperationFailed;
		}

		/// <summary>
		/// The progress callback is never invoked, and fileName is not read.
		/// </summary>
		public override Result UpdateDevice(string fileName, Action<double> progress)
		{
			return Result.OperationFailed;
		}
	}
}
