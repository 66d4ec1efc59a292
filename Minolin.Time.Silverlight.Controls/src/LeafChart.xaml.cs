/*
 * Shows one node of a chart as a Silverlight control placed on a Canvas, with connector lines to
 * its parent node. Setting Chart sizes and positions the control and builds the lines, and the
 * Chart constructor then reads the post and names. A single name is shown as post and name text,
 * while several names switch to a borderless look with a toggle button that expands a scrollable
 * name list and grows the control's Height.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Minolin.Time.Silverlight.General;
using System;
using System.Windows.Shapes;
using System.Windows.Media.Animation;

namespace Minolin.Time.Silverlight.Controls
{
    public partial class LeafChart : UserControl
    {
        private string prvPost;
        private List<string> prvPersonnelNames;
        private Chart prvChart;
        public Line line, line2, line3;

        public LeafChart()
        {
            InitializeComponent();
        }
        public Chart Chart
        {
            private get
            {
                return this.prvChart;
            }
            set
            {
                this.Width = value.width;
                this.Height = value.Height;
                Canvas.SetLeft(this, value.X);
                Canvas.SetTop(this, value.Y);
                if (value.Parent != null)
                {
                    // The connector runs from the top centre of this node up 12, across to 15
                    // below the parent's bottom centre, then up to the parent, so with X=100,
                    // width=80 and Y=200 the first segment goes from (140,200) to (140,188).
                    double x1 = value.X + value.width / 2, y1 = value.Y, xp = value.Parent.X + value.Parent.width / 2, yp = value.Parent.Y + value.Parent.Height;
                    line = new Line() { Stroke = new SolidColorBrush(Color.FromArgb(255, 240, 206, 206)), StrokeThickness = 2, X1 = x1, Y1 = y1, X2 = x1, Y2 = y1 - 12 };
                    line2 = new Line() { Stroke = new SolidColorBrush(Color.FromArgb(255, 240, 206, 206)), StrokeThickness = 2, X1 = x1, Y1 = y1 - 12, X2 = xp, Y2 = yp + 15 };
                    line3 = new Line() { Stroke = new SolidColorBrush(Color.FromArgb(255, 240, 206, 206)), StrokeThickness = 2, X1 = xp, Y1 = yp + 15, X2 = xp, Y2 = yp };
                }

                // The lines are only created and kept in the public fields line, line2 and line3,
                // and a node with no Parent leaves them unset.
                prvChart = value;
            }
        }
        public LeafChart(Chart ch):this()
        {
            this.Chart = ch;
            this.prvPost = ch.Post;
            this.prvPersonnelNames = ch.Names;


            // More than one name selects the grouped layout, and zero or one name selects the
            // plain text layout.
            if (this.prvPersonnelNames.Count > 1)
            {
                uxPositionText.Visibility = Visibility.Collapsed;
                this.mainBorder.Background = new SolidColorBrush(Color.FromArgb(0, 255, 255, 255));
                this.mainBorder.CornerRadius = new CornerRadius(0);
                this.mainBorder.BorderBrush = null;
                this.mainBorder.BorderThickness = new Thickness(0);
                if (this.uxOpenButten != null)
                {
                    this.uxOpenButten.Content = GlobalData.XmlConverter.Convert(this.prvPost);
                }
                this.uxNamesItemControl.ItemsSource = this.prvPersonnelNames;
            }
            else
            {
                this.uxOpenButten.Visibility = Visibility.Collapsed;
                this.uxPositionText.Text = this.prvPost;
                // With an empty Names list FirstOrDefault yields null, so the name text is
                // cleared.
                this.uxUserNameText.Text = this.prvPersonnelNames.FirstOrDefault();
            }
        }

        private void uxOpenButten_Click(object sender, RoutedEventArgs e)
        {
            if (this.uxOpenButten.IsChecked.Value)
            {
                // The list height is the scroll content's extent plus 15, capped at 300, so an
                // extent of 400 gives 300.
                double height = (this.uxUserNamesList.Child as ScrollViewer).ExtentHeight + 15;

                if (height > 300)
                    height = 300;
                this.basegrid.RowDefinitions[2].Height = new GridLength(height);
                this.uxUserNamesList.Height = height;
                this.Height += height;
            }
            else
            {
                // The height is computed the same way as when opening, so Height shrinks by the
                // amount it grew only if the extent has not changed since.
                double height = (this.uxUserNamesList.Child as ScrollViewer).ExtentHeight + 15;

                if (height > 300)
                    height = 300;
                this.basegrid.RowDefinitions[2].Height = new GridLength(0);
                this.uxUserNamesList.Height = 0;
                this.Height -= height;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // The hand cursor appears only in the grouped layout, where the toggle button is
            // visible.
            if (this.prvPersonnelNames.Count > 1)
                this.Cursor = Cursors.Hand;
            base.OnMouseMove(e);
        }
    }
}
