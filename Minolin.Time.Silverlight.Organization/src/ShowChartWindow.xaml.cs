/*
 * Shows an organization chart in a child window. The constructor asks the organization service for
 * position users; when the reply arrives, a Chart tree is built from the starting position, laid
 * out, and added to uxPanel recursively through SetChart. The horizontal scroll is centered on the
 * next layout pass. The view can be scrolled with the wheel (horizontally while Shift is held),
 * panned by dragging with the left button, and zoomed with two buttons that scale uxPanel through
 * a ScaleTransform. Key, button and drag state are kept in the prv fields shared by these
 * handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Minolin.Time.Silverlight.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using System.Linq;
using CompositeTransform = System.Windows.Media.ScaleTransform;

namespace Minolin.Time.Silverlight.Organization
{
    public partial class ShowChartWindow : ChildWindow
    {
        /// <summary>
        /// Factor applied per zoom click; zooming in multiplies by it and zooming out divides by
        /// it.
        /// </summary>
        double prvZoom = 1.1;
        private bool prvIsShiftDown = false;
        private bool prvIsLeftDown = false;
        /// <summary>
        /// One-shot flag set after the chart is built and cleared once the horizontal offset has
        /// been centered.
        /// </summary>
        private bool prvCenterScroll;
        private Point prvPosMouse;
        OrganizationServiceClient prvOrganizationClient = new OrganizationServiceClient();
        private int prvStartPositionID = 0;

        public ShowChartWindow(int positionID)
        {
            InitializeComponent();
            prvStartPositionID = positionID;
            // The completion handler is attached before the async call so the reply is never
            // missed.
            prvOrganizationClient.GetPositionUsersCompleted += new EventHandler<GetPositionUsersCompletedEventArgs>(prvOrganizationClient_GetPositionUsersCompleted);
            prvOrganizationClient.GetPositionUsersAsync(GlobalData.CurrentUser.Token, 4);
            this.uxScorllViewer.LayoutUpdated += new EventHandler(uxScorllViewer_LayoutUpdated);
            prvCenterScroll = false;
        }

        /// <summary>
        /// Centering waits for a layout pass so that ExtentWidth already reflects the new panel
        /// width. For example, ExtentWidth 3000 gives offset (3000 - 1000) / 2 = 1000.
        /// </summary>
        private void uxScorllViewer_LayoutUpdated(object sender, EventArgs e)
        {
            if (prvCenterScroll)
            {
                uxScorllViewer.ScrollToHorizontalOffset((uxScorllViewer.ExtentWidth - 1000) / 2);
                prvCenterScroll = false;
            }
        }

        private void prvOrganizationClient_GetPositionUsersCompleted(object sender, GetPositionUsersCompletedEventArgs e)
        {
            // Service errors and empty results are ignored, leaving the panel empty.
            if (e.Error == null)
            {
                if (e.Result.Count > 0 && e.Result[0].PositionID > 0)
                {
                    Chart ch = Chart.PositionUserTreeToChart(prvStartPositionID, e.Result.ToList());
                    ch.CalculatePosition();
                    // The panel is widened to the rightmost chart X plus 170 so the last box fits.
                    uxPanel.Width = ch.GetMaxPosX() + 170;
                    uxPanel.Height = uxPanel.ActualHeight;
                    SetChart(ch);
                    prvCenterScroll = true;
                }
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// Adds this chart's leaf control and, when it has connector lines, all three line shapes,
        /// then recurses depth-first into SubPosts. The panel height only grows, to the bottom of
        /// the lowest chart plus 300.
        /// </summary>
        public void SetChart(Chart ch)
        {
            LeafChart chLeaf = new LeafChart(ch);
            uxPanel.Children.Add(chLeaf);
            if (chLeaf.line != null)
            {
                uxPanel.Children.Add(chLeaf.line);
                uxPanel.Children.Add(chLeaf.line2);
                uxPanel.Children.Add(chLeaf.line3);
            }
            if (ch.Y + ch.Height + 300 > uxPanel.Height)
            {
                uxPanel.Height = ch.Y + ch.Height + 300;
            }
            if (ch.SubPosts != null)
            {
                foreach (Chart chSub in ch.SubPosts)
                {
                    SetChart(chSub);
                }
            }
        }

        private void uxPanel_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The delta is subtracted, so rolling the wheel forward (positive delta) scrolls up,
            // or left while Shift is held.
            if (prvIsShiftDown)
            {
                uxScorllViewer.ScrollToHorizontalOffset(uxScorllViewer.HorizontalOffset - e.Delta);
            }
            else
            {
                uxScorllViewer.ScrollToVerticalOffset(uxScorllViewer.VerticalOffset - e.Delta);
            }
        }

        /// <summary>
        /// Shift state is tracked through key events because the wheel handler does not read the
        /// keyboard itself.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.LeftShift || e.Key == Key.RightShift)
            {
                prvIsShiftDown = true;
            }

            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.Key == Key.LeftShift || e.Key == Key.RightShift)
            {
                prvIsShiftDown = false;
            }

            base.OnKeyUp(e);
        }

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            prvIsLeftDown = true;
            prvPosMouse = e.GetPosition(this);
            // Focus is taken so later Shift key events reach this window.
            this.Focus();
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            prvIsLeftDown = false;
            base.OnMouseLeftButtonUp(e);
        }

        /// <summary>
        /// While the left button is held, the offsets move opposite to the mouse. Dragging 10
        /// pixels right lowers HorizontalOffset by 10, so the content follows the pointer. The last
        /// position is updated each move, so deltas are incremental.
        /// </summary>
        private void UserControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (uxPanel.Cursor != Cursors.Hand)
            {
                uxPanel.Cursor = Cursors.Pen;
                this.Cursor = Cursors.Arrow;
            }
            if (prvIsLeftDown == true)
            {
                Point curPoint = e.GetPosition(this);
                double changeX = prvPosMouse.X - curPoint.X;
                double changeY = prvPosMouse.Y - curPoint.Y;
                uxScorllViewer.ScrollToHorizontalOffset(uxScorllViewer.HorizontalOffset + changeX);
                uxScorllViewer.ScrollToVerticalOffset(uxScorllViewer.VerticalOffset + changeY);
                prvPosMouse = curPoint;
            }
        }

        /// <summary>
        /// Leaving the window ends a drag so that moving back in without a press does not pan.
        /// </summary>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            prvIsLeftDown = false;
            base.OnMouseLeave(e);
        }

        private void uxZoomOutButton_Click(object sender, RoutedEventArgs e)
        {
            // Any other RenderTransform on the panel is replaced by a fresh scale transform.
            if (!(uxPanel.RenderTransform is CompositeTransform))
            {
                uxPanel.RenderTransform = new CompositeTransform();
            }
            CompositeTransform ctf = uxPanel.RenderTransform as CompositeTransform;
            // With factor 1.1, zooming out stops once ScaleY * 1.1 is no longer above 0.2, that
            // is, at a scale of about 0.18. Panel size and scroll offsets are divided too, so the
            // scroll extent matches the scaled view and the same area stays roughly in view.
            if (ctf.ScaleY * prvZoom > 0.2)
            {
                ctf.ScaleY = ctf.ScaleY / prvZoom;
                ctf.ScaleX = ctf.ScaleX / prvZoom;
                uxPanel.Height = uxPanel.Height / prvZoom;
                uxPanel.Width = uxPanel.Width / prvZoom;
                uxScorllViewer.ScrollToHorizontalOffset(uxScorllViewer.HorizontalOffset / prvZoom);
                uxScorllViewer.ScrollToVerticalOffset(uxScorllViewer.VerticalOffset / prvZoom);
            }
        }

        private void uxZoomInButton_Click(object sender, RoutedEventArgs e)
        {
            if (!(uxPanel.RenderTransform is CompositeTransform))
            {
                uxPanel.RenderTransform = new CompositeTransform();
            }
            CompositeTransform ctf = uxPanel.RenderTransform as CompositeTransform;
            // Zooming in is allowed while ScaleY / 1.1 is below 2, that is, up to a scale just
            // under 2.2. The panel size and offsets are multiplied to match.
            if (ctf.ScaleY / prvZoom < 2)
            {
                ctf.ScaleY = ctf.ScaleY * prvZoom;
                ctf.ScaleX = ctf.ScaleX * prvZoom;
                uxPanel.Height = uxPanel.Height * prvZoom;
                uxPanel.Width = uxPanel.Width * prvZoom;
                uxScorllViewer.ScrollToHorizontalOffset(uxScorllViewer.HorizontalOffset * prvZoom);
                uxScorllViewer.ScrollToVerticalOffset(uxScorllViewer.VerticalOffset * prvZoom);
            }
        }
    }
}
