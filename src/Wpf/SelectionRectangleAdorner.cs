using System.Globalization;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Telbezo.Palplus.Integration.Controls.Wpf
{
	/// <summary>
	/// Draws over the adorned element the drag rectangle (in Area mode) and the text beside the rectangle's bottom
	/// right corner. It takes no mouse input.
	/// </summary>
	public class SelectionRectangleAdorner : Adorner
	{
		public SelectionRectangleAdorner(UIElement adornedElement)
			: base(adornedElement)
		{
			IsHitTestVisible = false;
		}

		public SelectionMode Mode { get; set; }

		public Rect Rectangle { get; set; }

		public string Text { get; set; }

		protected override void OnRender(DrawingContext drawingContext)
		{
			if (Mode == SelectionMode.Area)
			{
				drawingContext.DrawRectangle(new SolidColorBrush(Color.FromArgb(48, 30, 144, 255)), new Pen(Brushes.DodgerBlue, 1), Rectangle);
			}

			if (!string.IsNullOrEmpty(Text))
			{
				FormattedText text = new FormattedText(Text, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight,
					new Typeface("Segoe UI"), 12, Brushes.Black, VisualTreeHelper.GetDpi(this).PixelsPerDip);
				Point origin = Rectangle.BottomRight + new Vector(12, 12);
				drawingContext.DrawRectangle(Brushes.LightYellow, new Pen(Brushes.Gray, 1), new Rect(origin, new Size(text.Width + 6, text.Height + 4)));
				drawingContext.DrawText(text, origin + new Vector(3, 2));
			}
		}
	}
}
