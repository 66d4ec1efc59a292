/*
 * A button whose template part named SplitElement has an attached ContextMenu. That menu opens,
 * instead of a normal button release, when the mouse is released over the part or when Up or Down
 * is pressed. OnApplyTemplate wires mouse tracking on the part and opened and closed handlers on
 * its menu. While the menu is open, every layout pass re-runs UpdateContextMenuOffsets so the menu
 * stays under the button. The menu opens only when ButtonMenuItemsSource has items. MenuButton
 * opens the same menu on any click.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Minolin.Time.Silverlight.Controls
{
	[TemplatePart(Name = SplitElementName, Type = typeof(UIElement))]
	public class SplitButton : Button
	{
        private const string SplitElementName = "SplitElement";

		private UIElement _splitElement;
		private ContextMenu _contextMenu;
		private readonly ObservableCollection<object> _buttonMenuItemsSource = new ObservableCollection<object>();
		private Point _currentMousePoint;
		private Point _contextMenuInitialOffset;

		public Collection<object> ButtonMenuItemsSource
		{
			get { return _buttonMenuItemsSource; }
		}

		protected bool IsMouseOverSplitElement { get; private set; }

		public SplitButton()
		{
			this.DefaultStyleKey = typeof(SplitButton);
		}

		public override void OnApplyTemplate()
		{
			// Handlers from an earlier template are detached first, so applying a template again
			// leaves no duplicate subscriptions on old elements.
			if (_splitElement != null)
			{
				this._splitElement.MouseEnter -= this.SplitElement_MouseEnter;
				this._splitElement.MouseLeave -= this.SplitElement_MouseLeave;
				this._splitElement = null;
			}

			if (this._contextMenu != null)
			{
				this._contextMenu.Opened -= this.ContextMenu_Opened;
				this._contextMenu.Closed -= this.ContextMenu_Closed;
				this._contextMenu = null;
			}

			base.OnApplyTemplate();

			this._splitElement = this.GetTemplateChild(SplitElementName) as UIElement;
			if (_splitElement != null)
			{
				this._splitElement.MouseEnter += this.SplitElement_MouseEnter;
				this._splitElement.MouseLeave += this.SplitElement_MouseLeave;

				// The menu is the one attached to the split part through ContextMenuService;
				// without a split part no menu is tracked, and OpenButtonMenu does nothing.
				this._contextMenu = ContextMenuService.GetContextMenu(this._splitElement);
				if (_contextMenu != null)
				{
					this._contextMenu.Opened += this.ContextMenu_Opened;
					this._contextMenu.Closed += this.ContextMenu_Closed;
				}
			}
		}

		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			this._currentMousePoint = e.GetPosition(Application.Current.RootVisual);

			if (this.IsMouseOverSplitElement)
			{
				this.OpenButtonMenu();
			}
			else
			{
				// A release outside the split part is passed to the base as a normal
				// button-up.
				base.OnMouseLeftButtonUp(e);
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e == null)
				throw new ArgumentNullException("e");

			if (Key.Down == e.Key || Key.Up == e.Key)
			{
				// Up and Down open the menu through the dispatcher, so it opens after this key
				// event finishes; other keys take the base path.
				this.Dispatcher.BeginInvoke(() => this.OpenButtonMenu());
			}
			else
			{
				base.OnKeyDown(e);
			}
		}

		protected void OpenButtonMenu()
		{
			if (0 < this._buttonMenuItemsSource.Count && this._contextMenu != null)
			{
				// Offsets are zeroed before opening so the Opened handler measures the menu's
				// unshifted position.
				this._contextMenu.HorizontalOffset = 0;
				this._contextMenu.VerticalOffset = 0;
				this._contextMenu.IsOpen = true;
			}
		}

		private void SplitElement_MouseEnter(object sender, MouseEventArgs e)
		{
			this.IsMouseOverSplitElement = true;
		}

		private void SplitElement_MouseLeave(object sender, MouseEventArgs e)
		{
			this.IsMouseOverSplitElement = false;
		}

		private void ContextMenu_Opened(object sender, RoutedEventArgs e)
		{
			// Records the menu's unshifted position relative to the root; UpdateContextMenuOffsets
			// measures from this point, and LayoutUpdated keeps calling it until Closed
			// unsubscribes.
			this._contextMenuInitialOffset = this._contextMenu
				.TransformToVisual(null)
				.Transform(new Point());

			this.UpdateContextMenuOffsets();
			this.LayoutUpdated += this.SplitButton_LayoutUpdated;
		}

		private void ContextMenu_Closed(object sender, RoutedEventArgs e)
		{
			// Focus returns to the button after the menu closes.
			this.LayoutUpdated -= this.SplitButton_LayoutUpdated;
			this.Focus();
		}

		private void SplitButton_LayoutUpdated(object sender, EventArgs e)
		{
			this.UpdateContextMenuOffsets();
		}

		private void UpdateContextMenuOffsets()
		{
			var contextmenuOffsetLeftTop = this._contextMenuInitialOffset;   // Context menu's left-top or right-top corner
			var buttonLeftTop = this.TransformToVisual(Application.Current.RootVisual).Transform(new Point(0, this.ActualHeight));
			var rootOffsetRightTop = Application.Current.RootVisual.TransformToVisual(null).Transform(new Point());

			// Offsets move the menu's recorded corner to the button's bottom-left: a button corner
			// at (200, 130) and a menu at (50, 40) give offsets of (150, 90).
			this._contextMenu.HorizontalOffset = buttonLeftTop.X - contextmenuOffsetLeftTop.X;
			this._contextMenu.VerticalOffset = buttonLeftTop.Y - contextmenuOffsetLeftTop.Y;

			if (((FrameworkElement)Application.Current.RootVisual).FlowDirection == FlowDirection.RightToLeft)
			{
				this._contextMenu.HorizontalOffset = rootOffsetRightTop.X - buttonLeftTop.X;
			}

			if (FlowDirection.RightToLeft == this.FlowDirection)
			{
				// For a right-to-left button, layout is updated first so ActualWidth is current,
				// and then the menu is shifted left by its width.
				this._contextMenu.UpdateLayout();
				this._contextMenu.HorizontalOffset -= this._contextMenu.ActualWidth;
			}
		}
	}

	public class MenuButton : SplitButton
	{
		public MenuButton()
		{
			this.DefaultStyleKey = typeof(MenuButton);
		}

		/// <summary>
		/// Not calling the base means a click opens the menu and the base Click handling does not
		/// run.
		/// </summary>
		protected override void OnClick()
		{
			this.OpenButtonMenu();
		}
	}
}
