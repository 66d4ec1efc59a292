/*
 * Starts the credit management client by loading local settings and then acting on the first
 * command-line argument: it opens the configuration window, rewrites the two server addresses, or
 * shows the login window. The shared Logger is created in the static constructor, so it exists
 * before Main runs and before any class writes through Program.Logger.
 */
using Solmevel;
using System;
using System.Linq;
using System.Security.AccessControl;
using System.Windows;

namespace Minolin.CreditManagement.UI
{
	static class Program
	{
		const string LogFileName="Minolin.CreditManagement.UI";

		internal static Solmevel.Logger Logger;

		static bool Recycle=false;

		static Program()
		{
			Logger = new Solmevel.Logger(LogFileName);
		}

		
		[STAThread]
		static void Main(string[] args)
		{
			LocalSetting.Instance.LoadData();
			App app=new App();
			// Each pass clears Recycle first, so the loop repeats only if Recycle has been set to
			// true again by the end of the pass.
			do
			{
				Recycle=false;

				if (args!=null && args.Length>0 && args[0].ToLower()=="/c" | args[0].ToLower()=="-c" | args[0].ToLower()=="-config" | args[0].ToLower()=="/config")
				{
					if (Solmevel.ProgramHelper.CheckAndRerunInAdmin(args))
					{
						app.Run(new ConfigurationWindow());
					}
				}

				else if (args != null && args.Length>2 && args[0].ToLower()=="/r" | args[0].ToLower()=="-r" | args[0].ToLower()=="-regurl" | args[0].ToLower()=="/regurl")
				{
                    if (Solmevel.ProgramHelper.CheckAndRerunInAdmin(args))
					{
						//لازم است برای اجرای ثبت وقایع در مسیر جاری مجوز لازم داشته باشیم
						System.IO.DirectoryInfo dInfo=new System.IO.DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
						DirectorySecurity dSecurity=dInfo.GetAccessControl();
						// Grants the Everyone group full control of the application folder. The
						// inheritance flags pass the rule on to files and subfolders, and
						// NoPropagateInherit limits it to their immediate children.
						dSecurity.AddAccessRule(new FileSystemAccessRule("everyone", FileSystemRights.FullControl, InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit, PropagationFlags.NoPropagateInherit, AccessControlType.Allow));
						dInfo.SetAccessControl(dSecurity);

						var serverAddress = args[1].Substring(1);
						var treasuryServerAddress = args[2].Substring(1);
						if (!serverAddress.Contains("http"))
							serverAddress = "http://" + serverAddress;

						if (!treasuryServerAddress.Contains("http"))
							treasuryServerAddress = "http://" + treasuryServerAddress;

						ConfigurationWindow.ChangeAddress(serverAddress, treasuryServerAddress);
					}
				}
				else
				{
					app.ShutdownMode=ShutdownMode.OnLastWindowClose;

					app.Run(new LogInWindow());
				}

			} while (Recycle);


		}
	}
}
