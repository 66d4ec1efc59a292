/*
 * Hosts the WPF application object and a set of public static fields shared across the program:
 * service binding limits, a session token, the signed-in user, a timer, and ability and limitation
 * tables. A static constructor sets the message-box icon once, before the App instance is built.
 * Static helpers turn server Result codes into Persian user messages, hash passwords into SHA-1
 * digests, and convert Arabic-script letters to their Persian forms.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows;
using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;

namespace Minolin.CreditManagement.UI
{
	public partial class App : Application
	{
		/// <summary>
		/// Every size limit is int.MaxValue (2147483647), so buffer and message sizes are
		/// effectively uncapped, and a send may run for up to ten minutes before timing out.
		/// </summary>
		public static readonly Solmevel.ServiceModel.BindingOptionsClass BindingOptions = new Solmevel.ServiceModel.BindingOptionsClass
		{
			MaxBufferPoolSize = 2147483647L,
			MaxBufferSize = 2147483647,
			MaxReceivedMessageSize = 2147483647L,
			SendTimeout = new TimeSpan(0, 10, 0)
		};
		/// <summary>
		/// These fields start as null and are not assigned in this class, so code that reads them
		/// must handle null until something sets them.
		/// </summary>
		public static byte[] Token;
		public static User CurrentUser;
		public static Timer CheckingTimer;
		public static bool[] Abilities;
		public static Dictionary<string, uint> Limitations;

		/// <summary>
		/// Runs once, before the first use of App. It reads the icon from the assembly's compiled
		/// WPF resource set, where the stream key is the lower-case resource path.
		/// </summary>
		static App()
		{
			var resourceManager = new ResourceManager("Minolin.CreditManagement.UI.g", Assembly.GetExecutingAssembly());
			using (var unmanagedMemoryStream = resourceManager.GetStream("icon/mainicon.ico"))
			{
				ExMessageBoxWpf.IconWindow = new Bitmap(unmanagedMemoryStream);
			}
		}

		public App()
		{
			InitializeComponent();
		}

		/// <summary>
		/// A null argument means no server reply arrived and yields the connection-failure text.
		/// For example, GetMessage() returns that text, and GetMessage(Result.NotFound) returns the
		/// not-found text.
		/// </summary>
		public static string GetMessage(Result? result = null)
		{
			string message;
			if (!result.HasValue)
			{
				message = "ارتباط با سرور با خطا مواجه شد";
			}
			else
			{
				switch (result.Value)
				{
					// Success and state-only codes map to null, meaning there is nothing to show
					// the user.
					case Result.Done:
					case Result.Suspended:
						message = null;
						break;
					case Result.Existed:
						message = "آیتم موردنظر موجود می باشد";
						break;
					case Result.PrinterIsNotConnected:
						message = "پرینتر متصل نمی باشد";
						break;
					case Result.DataBaseError:
						message = "پایگاه داده با خطا مواجه شد";
						break;
					case Result.CardReaderIsBusy:
						message = "دستگاه کارت خوان برای آیتم دیگر استفاده شده است";
						break;
					case Result.TokenError:
						message = "اعتبار کاربری شما مخدوش شده است، لطفا مجددا وارد برنامه شوید";
						break;
					case Result.Previous:
						message = null;
						break;
					case Result.NoAccess:
						message = "شما اجازه انجام این عملیات را ندارید";
						break;
					case Result.None:
						message = null;
						break;
					case Result.CardHasDebit:
						message = "کارت مورد نظر تراکنش کسر از اعتبار ندارد";
						break;
					case Result.OutOfLocation:
					case Result.ErrorInAction:
					case Result.Delete:
						message = null;
						break;
					case Result.RchargeError:
						message = "امکان لغو استرداد به دلیل شارژ مجدد پس از استرداد وجود ندارد";
						break;
					case Result.UserOrPassError:
						message = "نام کاربری یا رمز عبور اشتباه می باشد";
						break;
					case Result.NotFound:
						message = "آیتم مورد نظر پیدا نشده یا قبلا حذف شده است";
						break;
					case Result.NoChange:
						message = null;
						break;
					case Result.UserLocked:
						message = "کاربر قفل می باشد";
						break;
					case Result.CantCancelAction:
						message = "لغو آیتم موردنظر امکان پذیر نمی باشد";
						break;
					case Result.Connected:
					case Result.Disconnected:
						message = null;
						break;
					case Result.UserDisabled:
						message = "کاربر غیر فعال می باشد";
						break;
					case Result.UserBeingUsed:
						message = "کاربر هم اکنون در حال استفاده می باشد";
						break;
					case Result.WrongPassword:
						message = "رمز عبور اشتباه می باشد";
						break;
					case Result.ComponentUsing:
						message = "حذف آیتم مورد نظر به دلیل استفاده در سیستم امکان پذیر نمی باشد";
						break;
					case Result.Assigned:
						message = "کارت مورد نظر قبلا تخصیص داده شده است";
						break;
					case Result.CardHasExpired:
						message = "کارت منقضی شده است";
						break;
					case Result.RchargeCantCancel:
						message = "امکان لغو شارژ وجود ندارد";
						break;
					case Result.TransferCantCancel:
						message = "امکان لغو انتقال وجود ندارد";
						break;
					case Result.CantDelete:
						message = "امکان حذف آیتم وجود ندارد";
						break;
					case Result.CantReset:
						message = "امکان تمدید اعتبار زمانی وجود ندارد";
						break;
					case Result.MainCreditZero:
						message = "مبلغ شارژ اصلی برابر صفر می باشد";
						break;
					case Result.CardHasNoLimit:
						message = "اعتبار زمانی شارژ نامحدود می باشد";
						break;
					case Result.DeviceBeingUsed:
						message = "دستگاه انتخاب شده.به آیتم تخصیص داده شده است.امکان ویرایش به محلی وجود ندارد.";
						break;
					case Result.DeviceIsLocal:
						message = "دستگاه محلی می باشد";
						break;
					case Result.LessThanMinValue:
						message = "مبلغ وارد شده کوچکتر از حد مجاز در تنظیمات برنامه می باشد";
						break;
					case Result.LocalPrinterIsNotAllow:
						message = " پرینتر محلی شما به غیر محلی ویرایش شده است.";
						break;
					case Result.OtherNotAllow:
						message = "به علت محدودیت سریال اجازه انجام این عملیات را ندارید";
						break;
					case Result.NotActive:
						message = "برنامه فعالسازی نشده است.";
						break;
					case Result.EditNotAllowed:
						message = "امکان ویرایش این تراکنش وجود ندارد.";
						break;
					case Result.UnsufficientBalance:
						message = "مبلغ اعتبار کافی نیست.";
						break;
					// A code with no case here falls back to its enum member name, so an unlisted
					// Result still produces some text, though not in Persian.
					default:
						message = result.Value.ToString();
						break;
				}
			}
			return message;
		}

		/// <summary>
		/// The digest is SHA-1 over the UTF-8 bytes and is always 20 bytes. The same password
		/// always gives the same digest. A null password makes GetBytes throw
		/// ArgumentNullException.
		/// </summary>
		public static byte[] HashPassword(string password)
		{
			var bytes = Encoding.UTF8.GetBytes(password);
			var sha = new SHA1Managed();
			return sha.ComputeHash(bytes);
		}

		/// <summary>
		/// Null input returns null through the null-conditional operator. Otherwise the method
		/// trims whitespace, turns Arabic kaf into Persian keheh and Arabic yeh into Persian yeh,
		/// and also turns yeh with hamza into plain Persian yeh. For example, "علي" becomes "علی",
		/// so names typed on either keyboard layout come out the same.
		/// </summary>
		public static string PersianCharacters(string name)
		{
			return name?.Trim().Replace("ك", "ک").Replace("ي", "ی").Replace("ئ", "ی");
		}
	}
}
