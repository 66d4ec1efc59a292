/*
 * Stores and reads product activation data under HKLM\SOFTWARE\Calvitro, and hands every serial
 * check to native functions in SystemClient.dll. SaveSerial writes a subkey named after the first
 * serial, holding the install path and the third serial. GetSerialNoOne and
 * GetAbilitiesLimitations later find that subkey by asking Chp whether its name matches a product
 * ID. The latter then decodes the stored serial into ability flags and limitation bytes.
 * GetSerialNoTwo derives a second serial from the first without touching the registry. Registry
 * access runs only on Windows; on other platforms the methods skip it and return a fixed result.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace Minolin.Core;
public static class ActivationHelper
{
	/// <summary>
	/// Every caller here treats a native return value of 0 as success and anything else as an error
	/// code.
	/// </summary>
	[DllImport("SystemClient.dll", CharSet = CharSet.Ansi)]
	private static extern uint GetAL([In, MarshalAs(UnmanagedType.LPStr)] string code, byte[] al, byte length);
	[DllImport("SystemClient.dll", CharSet = CharSet.Ansi)]
	private static extern uint Chp([In, MarshalAs(UnmanagedType.LPStr)] string code, byte[] productID, byte type);
	[DllImport("SystemClient.dll", CharSet = CharSet.Ansi)]
	private static extern uint CheckSerial([In, MarshalAs(UnmanagedType.LPStr)] string code, byte length);
	[DllImport("SystemClient.dll", CharSet = CharSet.Ansi)]
	private static extern uint GetSNo2([In, MarshalAs(UnmanagedType.LPStr)] string code, StringBuilder serial);

	/// <summary>
	/// Finds the product's subkey and passes its stored Serial to GetAL, which fills a buffer of
	/// alLength + 1 bytes. The first four bytes become 32 ability flags. The bytes from index 4 up
	/// to alLength - 1 become limitations. Returns NotActivated when the key or product is absent
	/// or when not on Windows.
	/// </summary>
	public static HResult GetAbilitiesLimitations(int productID, byte alLength, out bool[] abilities, out byte[] limitations, LoggerBase logger = null)
	{
		abilities = null;
		limitations = null;
		HResult hr = HResult.NotActivated;
		if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
		{
			using (RegistryKey Key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Calvitro"))
			{
				if (Key != null)
				{
					// Picks the first subkey name that Chp accepts for the product ID's bytes with
					// type 0.
					var ch = Key.GetSubKeyNames().FirstOrDefault(i => Chp(i, BitConverter.GetBytes(productID), 0) == 0);
					if (ch != null)
					{
						using (RegistryKey subKey = Key.OpenSubKey(ch))
						{
							if (subKey != null)
							{
								string serial = subKey.GetValue("Serial").ToString();
								byte[] AL = new byte[alLength + 1];
								uint res3 = GetAL(serial, AL, (byte)AL.Length);
								if (res3 == 0)
								{
									abilities = BitVector.Extract(BitConverter.ToUInt32(AL, 0), 32);
									byte[] Limitations = new byte[alLength - 4];
									Array.Copy(AL, 4, Limitations, 0, Limitations.Length);
									// Walks back over trailing zero bytes and stops at the last
									// nonzero byte at index 1 or above. For example, [5,3,7,0,0,0]
									// moves count from 5 down to 2.
									int count = Limitations.Length - 1;
									for (int n = count; n > 0; n--)
									{
										if (Limitations[n] > 0)
											break;
										count--;
									}
									count--;
									limitations = new byte[count];
									Array.Copy(Limitations, limitations, limitations.Length);
									hr = HResult.Succeed;
								}
								else
								{
									// The native code is cast straight to HResult, so codes with
									// no named member pass through unchanged.
									hr = (HResult)res3;
									logger?.AddLog($"Get third serial error hresult : {res3:X}", LoggingLevel.Level1);
								}
							}
							else
								logger?.AddLog("Serial removed from registry", LoggingLevel.Level1);
						}
					}
					else
						logger?.AddLog($"Product: {productID} not found", LoggingLevel.Level1);
				}
				else
					logger?.AddLog("Calvitro key not found", LoggingLevel.Level1);
			}
		}
		return hr;
	}

	/// <summary>
	/// Returns the matching subkey name itself, which is the first serial that SaveSerial used as
	/// the key name. Returns NotFound if the Calvitro key is missing, and InvalidSerial if no
	/// subkey matches.
	/// </summary>
	public static AResult GetSerialNoOne(int productID, out string serial, LoggerBase logger = null)
	{
		serial = null;
		AResult ar = AResult.InvalidSerial;
		if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
		{
			using (RegistryKey Key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Calvitro"))
			{
				if (Key != null)
				{
					foreach (var item in Key.GetSubKeyNames())
					{
						var res = Chp(item, BitConverter.GetBytes(productID), 0);
						if (res is 0)
						{
							serial = item;
							ar = AResult.Success;
							break;
						}
						else
							logger?.AddLog($"Check serial error hresult : {res:X}", LoggingLevel.Level1);
					}
				}
				else
				{
					ar = AResult.NotFound;
					logger?.AddLog("Calvitro key removed from registry", LoggingLevel.Level1);
				}
			}
		}
		return ar;
	}

	public static AResult GetSerialNoTwo(string serialOne, out string serialTwo)
	{
		// The capacity of 21 sizes the buffer that GetSNo2 writes the second serial into.
		StringBuilder sb = new StringBuilder(21);
		var res = GetSNo2(serialOne, sb);
		if (res is 0)
		{
			serialTwo = sb.ToString();
			return AResult.Success;
		}
		serialTwo = null;
		return AResult.InvalidSerial;
	}

	public static AResult SaveSerial(string serialOne, string serialThree, byte alLength)
	{
		// The third serial is validated against alLength before any registry write happens.
		var thirdSerial = CheckSerial(serialThree, alLength);
		if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
		{
			try
			{
				if (thirdSerial is 0)
				{
					using (RegistryKey Key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Calvitro"))
					{
						// The subkey name and the Serial value are exactly what GetSerialNoOne and
						// GetAbilitiesLimitations read back.
						using (RegistryKey NewKey = Key.CreateSubKey(serialOne))
						{
							NewKey.SetValue("Path", AppDomain.CurrentDomain.BaseDirectory);
							NewKey.SetValue("Serial", serialThree);
						}
					}
					return AResult.Success;
				}
				return AResult.InvalidSerial;
			}
			catch
			{
				// Any registry exception, such as lacking write rights to HKLM, is reported as
				// AccessDenied.
				return AResult.AccessDenied;
			}
		}
		return AResult.Success;
	}
}
