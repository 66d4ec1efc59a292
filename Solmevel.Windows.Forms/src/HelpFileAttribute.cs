/*
 * An attribute that names a help file for an assembly or class. Its full path comes from an
 * explicit folder or, when none was given, from the application's startup folder.
 */
using System;
using System.Windows.Forms;
namespace Solmevel.Windows.Forms
{
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
	public sealed class HelpFileAttribute : Attribute
	{
		private readonly string prvFileName;

		private readonly string prvPath;

		public string FileName
		{
			get
			{
				string text = this.prvPath;
				if (string.IsNullOrEmpty(text))
				{
					text = Application.StartupPath;
				}
				// For example, path C:\Help and file app.chm give C:\Help\app.chm.
				return text + "\\" + this.prvFileName;
			}
		}

		/// <summary>
		/// An empty name is rejected too. The path stays null, so FileName uses
		/// Application.StartupPath.
		/// </summary>
		public HelpFileAttribute(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				throw new ArgumentNullException("fileName");
			}
			this.prvFileName = fileName;
		}

		public HelpFileAttribute(string path, string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				throw new ArgumentNullException("fileName");
			}
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException("path");
			}
			this.prvFileName = fileName;
			this.prvPath = path;
		}
	}
}
