/*
 * WPF control that shows a busy state with a message and an optional nullable byte progress,
 * switched on and off through its Visibility. CounterVisibility counts Hide calls to absorb:
 * Show(n) sets it, each Hide lowers it while it is positive and collapses only at zero, and
 * AbsolutHide zeroes it and collapses at once.
 */
using System.Windows;
using System.Windows.Controls;

namespace Minolin.Core.Presentation.Controls
{
	public class BusyIndicator : Control
	{
		public static readonly DependencyProperty CounterVisibilityProperty;
		public static readonly DependencyProperty MessageProperty;
		public static readonly DependencyProperty ProgressProperty;

		static BusyIndicator()
		{
			CounterVisibilityProperty = DependencyProperty.Register(nameof(CounterVisibility), typeof(int), typeof(BusyIndicator), new PropertyMetadata(0));
			MessageProperty = DependencyProperty.Register(nameof(Message), typeof(string), typeof(BusyIndicator), new PropertyMetadata(""));
			ProgressProperty = DependencyProperty.Register(nameof(Progress), typeof(byte?), typeof(BusyIndicator), new PropertyMetadata(null));
			// Makes WPF look up a default style keyed by BusyIndicator instead of reusing the
			// style of the base Control.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(BusyIndicator), new FrameworkPropertyMetadata(typeof(BusyIndicator)));
		}

		public byte? Progress
		{
			get => (byte?)GetValue(ProgressProperty);
			set => SetValue(ProgressProperty, value);
		}

		public int CounterVisibility
		{
			get => (int)GetValue(CounterVisibilityProperty);
			set => SetValue(CounterVisibilityProperty, value);
		}

		public string Message
		{
			get => (string)GetValue(MessageProperty);
			set => SetValue(MessageProperty, value);
		}

		public void Show()
		{
			Visibility = Visibility.Visible;
		}
		public void Show(int countervisibility)
		{
			CounterVisibility = countervisibility;
			Visibility = Visibility.Visible;
		}

		/// <summary>
		/// For example, after Show(2) the first two Hide calls leave it visible with the counter at
		/// 1 and then 0, and the third collapses it.
		/// </summary>
		public void Hide()
		{
			if (CounterVisibility > 0)
				CounterVisibility--;
			else
				Visibility = Visibility.Collapsed;
		}

		public void AbsolutHide()
		{
			CounterVisibility = 0;
			Visibility = Visibility.Collapsed;
		}
	}


}
