/*
 * WPF shape that draws a filled arrow from Start to End, with a straight body of BodyWidth and a
 * triangular head sized by HeadSize. The outline is built in a local frame along the x axis, then
 * rotated and moved onto Start. The frozen geometry is cached in arrowGeometry and rebuilt lazily
 * in DefiningGeometry after any of the four properties changes.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Telbezo.Palplus.Integration.Controls.TrayControls.WPF
{
    /// <summary>
    /// https://stackoverflow.com/questions/61865868/wpf-custom-shape-like-single-side-arrowhead-line
    /// </summary>
    public sealed class Arrow : Shape
    {
        /// <summary>
        /// Start and End register no default value, so both begin at (0,0).
        /// </summary>
        public static readonly DependencyProperty StartProperty = DependencyProperty.Register("Start",
            typeof(Point), typeof(Arrow), new PropertyMetadata(HandleParametersUpdated));

        public static readonly DependencyProperty EndProperty = DependencyProperty.Register("End", typeof(Point),
            typeof(Arrow), new PropertyMetadata(HandleParametersUpdated));

        /// <summary>
        /// HeadSize.X is the head's length along the arrow and HeadSize.Y its half-width; the
        /// default (8,4) gives a head 8 long and 8 wide.
        /// </summary>
        public static readonly DependencyProperty HeadSizeProperty = DependencyProperty.Register("HeadSize",
            typeof(Vector), typeof(Arrow), new PropertyMetadata(new Vector(8, 4), HandleParametersUpdated));

        /// <summary>
        /// The body extends BodyWidth/2 to each side of the center line, so the default 3.0 gives a
        /// shaft 3 units wide.
        /// </summary>
        public static readonly DependencyProperty BodyWidthProperty = DependencyProperty.Register("BodyWidth",
            typeof(double), typeof(Arrow), new PropertyMetadata(3.0, HandleParametersUpdated));

        private Geometry arrowGeometry;

        public Arrow()
        {
        }

        public Point Start
        {
            get { return (Point)GetValue(StartProperty); }
            set { SetValue(StartProperty, value); }
        }

        public Point End
        {
            get { return (Point)GetValue(EndProperty); }
            set { SetValue(EndProperty, value); }
        }

        public double BodyWidth
        {
            get { return (double)GetValue(BodyWidthProperty); }
            set { SetValue(BodyWidthProperty, value); }
        }

        public Vector HeadSize
        {
            get { return (Vector)GetValue(HeadSizeProperty); }
            set { SetValue(HeadSizeProperty, value); }
        }

        /// <summary>
        /// Any parameter change drops the cached geometry and asks for a new measure and render.
        /// DefiningGeometry rebuilds it on the next access.
        /// </summary>
        private static void HandleParametersUpdated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var a = d as Arrow;
            if (a != null)
            {
                a.arrowGeometry = null;
                a.InvalidateMeasure();
                a.InvalidateVisual();
            }
        }

        private void UpdateGeometry()
        {
            StreamGeometry geometry = new StreamGeometry();
            geometry.FillRule = FillRule.EvenOdd;
            using (var ctx = geometry.Open())
            {
                InternalDrawArrowGeometry(ctx);
            }

            // Freezing makes the finished geometry immutable, so it can be cached and returned
            // repeatedly.
            geometry.Freeze();
            this.arrowGeometry = geometry;

            UpdateLayout();
        }

        private void InternalDrawArrowGeometry(StreamGeometryContext context)
        {
            double bodyWidth = this.BodyWidth;
            Vector headSize = HeadSize;
            Point baseP = Start;
            Vector headBase = this.End - baseP;
            Vector size = default(Vector);
            // The arrow is laid out pointing along +x with the length of End minus Start, its tail
            // at the origin.
            Vector target = headBase.Length * new Vector(1, 0);
            double cosPhi = headBase.X / headBase.Length;
            double sinPhi = headBase.Y / headBase.Length;
            // Rotates a local point by the direction angle and adds Start. Example: Start (0,0),
            // End (0,10) gives cosPhi 0 and sinPhi 1, so the local tip (10,0) lands at (0,10). If
            // Start equals End, the length is zero and both factors are NaN.
            Func<Point,Point> TransPoint = (p) => baseP + new Vector(p.X * cosPhi - p.Y * sinPhi, p.Y * cosPhi + p.X * sinPhi);
            // Seven corners go tail, shoulder, head base, tip, other head base, other shoulder,
            // other tail; the figure is filled and closed back to the first point.
            context.BeginFigure(TransPoint(new Point(size.X, size.Y - bodyWidth / 2)), true, true);
            context.LineTo(TransPoint(new Point(target.X - headSize.X, target.Y - bodyWidth / 2)), true, true);
            context.LineTo(TransPoint(new Point(target.X - headSize.X, target.Y - headSize.Y)), true, true);
            context.LineTo(TransPoint(new Point(target.X, target.Y)), true, true);
            context.LineTo(TransPoint(new Point(target.X - headSize.X, target.Y + headSize.Y)), true, true);
            context.LineTo(TransPoint(new Point(target.X - headSize.X, target.Y + bodyWidth / 2)), true, true);
            context.LineTo(TransPoint(new Point(size.X, size.Y + bodyWidth / 2)), true, false);
        }

        protected override Geometry DefiningGeometry
        {
            get
            {
                if(this.arrowGeometry == null)
                {
                    UpdateGeometry();
                }
                return this.arrowGeometry;
            }
        }
    }
}
