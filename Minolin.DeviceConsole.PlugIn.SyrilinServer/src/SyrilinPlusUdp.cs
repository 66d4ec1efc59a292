/*
 * Registers a UDP device plug-in that uses Unicode, accepts firmware 6.0.6 or later and answers
 * the device's server-mode requests. On the first server-mode message it builds one
 * ServerModeRequest and hooks its three callbacks to the identification, verification and
 * user-authentication events. Each later message from the configured device address gets a reply,
 * and its card, finger, password or always-verify data goes to the matching handler. Cards travel
 * through the sRFID field of the user info.
 */
namespace Minolin.DeviceConsole.PlugIn.SyrilinServer
{
	using Solmevel;
	using Solmevel.PlugInManagement;
	using Service.PlugIn;
	using System;
	using System.Linq;
	using VelteVia;

	[PlugIn("SyrilinPlusUDP")]
	[PluginID("DVKrcGrGQDV/ojtZpp32Pxqvk/tIFfioL0aGnAYfQKnjYUs4E0ZI8R8yrdetI1PjjeB5a4YqRnwQ0esim610PMerg/QtQ4zQE35tJwKwhsOBXULvD6eyImT3SruX9T3c4FHYB0QxznB/u5E1ETd0zQ==")]
	public sealed class SyrilinPlusUdp : SyrilinUdpBase
	{
		[ResourceBound("Syrilin Plus UDP")]
		string prvDescription = "";
		public override string Description => prvDescription;
		public override ushort PortConnection => base.PortConnection;
		ServerModeRequest prvRequest;
		const int DisplayMessageTimeout = 2; // Second

		public SyrilinPlusUdp()
		{
			// Sets CCommands to Unicode when the plug-in is built, in line with the Encoding
			// override below.
			CCommands.Encoding = CUDP.EncodingType.UNICODE;
		}

		protected override void OnServerModeDevice(byte[] data, CUDP.ServerModeDataType dataType, ulong? personelCode, CUDP.ServerModeCommand command, string IP)
		{
			// Built on the first message and then reused, so the handlers below are attached only
			// once.
			if (prvRequest == null)
			{
				prvRequest = new ServerModeRequest(SyrilinSDK, IPDevice, PortDevice, 6000);
				// An employee code of 0 from the event means no match and is returned as a null
				// code.
				prvRequest.OneToN += (info, type) =>
				{
					var args = new IdentificationRequestEventArgs(info, type);
					OnIdentificationRequest(args);
					return new ServerModeRequest.Result()
					{
						Code = args.EmployeeCode != 0 ? args.EmployeeCode : (long?)null,
						Mode = args.IdentificationMode
					};
				};
				prvRequest.OneToOne += (info, type, code) =>
				{
					var args = new VerifyRequestEventArgs(info, type, code);
					OnVerifyRequest(args);
					return new ServerModeRequest.Result()
					{
						Code = args.EmployeeCode,
						IsIdentify = args.IsIdentify
					};
				};
				prvRequest.User += (code) =>
				{
					var args = new UserAuthenticationRequestEventArgs(code);
					OnUserAuthenticationRequest(args);
					return new ServerModeRequest.Result()
					{
						Code = args.EmployeeCode,
						IsAdmin = args.IsAdmin,
						Mode = args.IdentificationMode,
						Name = args.FullName
					};
				};
			}
			try
			{
				// Messages from any other address are dropped without a reply.
				if (IP == IPDevice)
				{
					// Every command from the device gets this reply before the switch, including
					// commands that have no case.
					prvRequest.SendResult(command);
					switch (command)
					{
						case CUDP.ServerModeCommand.VERIFY_DEVICE_ADMIN:
							clsUserInfo retinfo = new clsUserInfo();
							DeviceAdminRequestEventArgs adminArgs = new DeviceAdminRequestEventArgs();
							// Answers at once with an empty clsUserInfo and both boolean flags
							// false, and raises no event.
							SyrilinSDK.ServerModeSendResultToDevice(IPDevice, PortDevice, false, BlockingTimeout, DisplayMessageTimeout, CUDP.ServerModeCommand.VERIFY_DEVICE_ADMIN, false, retinfo);
							break;
						case CUDP.ServerModeCommand.MAPPING_CARD_IDENTIFY:
							{
								// Raw bytes are first converted to the card form and then matched
								// one-to-many; the other mapping cases follow the same pattern.
								prvRequest.CardOneToN(prvRequest.ConvertCard(data));
								break;
							}
						case CUDP.ServerModeCommand.MAPPING_CARD_VERIFY:
							{
								prvRequest.CardOneToOne(prvRequest.ConvertCard(data));
								break;
							}
						case CUDP.ServerModeCommand.MAPPING_FINGER_IDENTIFY:
							{
								prvRequest.FingerOneToN(prvRequest.ConvertFinger(data));
								break;
							}
						case CUDP.ServerModeCommand.MAPPING_FINGER_VERIFY:
							{
								prvRequest.FingerOneToOne(prvRequest.ConvertFinger(data));
								break;
							}
						case CUDP.ServerModeCommand.MAPPING_PASSWORD_VERIFY:
							{
								prvRequest.PasswordOneToOne(prvRequest.ConvertPassword(data));
								break;
							}
						case CUDP.ServerModeCommand.MAPPING_ALWAYS_VERIFY:
							{
								// A null personelCode throws here and ends up in the catch below
								// as an error message.
								var args = new UserAuthenticationRequestEventArgs((long)personelCode.Value);
								OnUserAuthenticationRequest(args);
								if (args.Find)
								{
									prvRequest.Verification = new UserVerification(args.EmployeeCode, args.IdentificationMode);
									if (!prvRequest.HandleRequest(ServerModeRequest.HandleType.User))
									{
										// Verification is cleared before the device is asked to
										// retry, so a failed attempt does not stay as the current
										// verification.
										prvRequest.Verification = null;
										prvRequest.SendTryAgain();
									}
								}
								else
								{
									prvRequest.SendTryAgain();
								}
							}
							break;
					}
				}
			}
			catch (Exception e)
			{
				// Exceptions end as an error message that includes the data type, and they are not
				// rethrown.
				SendMessage($"ServerMode Exception Message:{e.Message} InnerException:{e.InnerException?.Message} dataType:{dataType}", MessageType.Error);
			}
		}

		bool OnGetAdmin()
		{
			SyrilinSDK.ShowInputBox("شناسه خود را وارد کنید", "", null, 8, IPDevice, PortDevice, true, 10000, 1, out string id);
			long code = 0;
			// Text that does not parse as a nonzero long returns false.
			if (long.TryParse(id, out code))
			{
				if (code != 0)
				{
					var args = new UserAuthenticationRequestEventArgs(code);
					OnUserAuthenticationRequest(args);
					// Only a found admin replaces Verification; otherwise the Identified value of
					// the existing Verification is returned.
					if (args.Find && args.IsAdmin)
					{
						prvRequest.Verification = new UserVerification(args.EmployeeCode, args.IdentificationMode, true);
						prvRequest.HandleRequest(ServerModeRequest.HandleType.None);
					}
					return prvRequest.Verification.Identified;
				}
			}
			return false;
		}

		public override CUDP.EncodingType Encoding => CUDP.EncodingType.UNICODE;

		/// <summary>
		/// For example, 6.0.5 is rejected while 6.0.6 and 6.1.0 pass.
		/// </summary>
		public override bool IsCorrectFirmware(System.Version version)
		{
			// Needs version 6.0.6 or later.
			return version >= new System.Version(6, 0, 6);
		}

		public override bool SetCard(ref clsUserInfo userInfo, ref DeviceIdentificationType typeI, Employee employee)
		{
			// Only the first Card identification info is used.
			var te = employee.IdentificationInfos.FirstOrDefault(n => n.IdentificationType == DeviceIdentificationType.Card);
			if (te != null)
			{
				string cart = CommonUtility.ConvertCardsFromBinaryStrings(te.IdentificationData).FirstOrDefault();
				if (cart != null)
				{
					userInfo.sRFID = cart;
				}
				// Returns true whenever card info exists, even when no card string comes out and
				// sRFID stays unchanged.
				return true;
			}
			else
				return false;
		}

		public override string GetCard(ref clsUserInfo userInfo)
		{
			return userInfo.sRFID;
		}
	}
}
