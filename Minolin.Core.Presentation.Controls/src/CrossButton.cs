/*
 * Button subclass whose only change is making WPF look up a default style keyed by CrossButton.
 */
using System.Windows;
using System.Windows.Controls;

namespace Minolin.Core.Presentation.Controls
{
	public class CrossButton : Button
	{
		static CrossButton()
		{
			DefaultStyleKeyProperty.OverrideMetadata(
				typeof(CrossButton),
				new FrameworkPropertyMetadata(typeof(CrossButton)));
		}
	}
}
