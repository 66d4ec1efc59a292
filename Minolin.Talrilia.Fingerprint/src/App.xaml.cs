/*
 * Application class that loads its XAML-defined resources and exposes a layout direction read from
 * localized resource text.
 */
using Solmevel;
using Minolin.Talrilia.Fingerprint.IPC;
using Minolin.Talrilia.Fingerprint.Properties;
using System;
using System.Windows;

namespace Minolin.Talrilia.Fingerprint
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application {

		/// <summary>
		/// Enum.Parse throws if the resource text names no FlowDirection member.
		/// </summary>
		public static FlowDirection FlowDirection => (FlowDirection)Enum.Parse(typeof(FlowDirection), global::Minolin.Talrilia.Fingerprint.Properties.Resources.FlowDirection);

		public App() {
			InitializeComponent();
		}
	}
}
