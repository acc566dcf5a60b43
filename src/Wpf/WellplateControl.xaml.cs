/*
 * Shows the Wellplate in the Tray dependency property as a canvas of RackVialItem vials and
 * handles point and rectangle selection with the same hit-test, preview and commit rules as
 * RackControl. Unlike RackControl, it always lays out a full grid, and its rectangle update
 * returns nothing. It also switches the cursor to a cross while the mouse is over the control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telbezo.Palplus.Integration.Controls.TrayControls.ViewModel;

namespace Telbezo.Palplus.Integration.Controls.Wpf
	{
	/// <summary>
	/// Interaction logic for WellplateControl.xaml
	/// </summary>
	public partial class WellplateControl: UserControl
		{
		public WellplateControl()
			{
			InitializeComponent();

			// UpdateMatrix also runs on every Tray change; clearing first keeps the two runs from
			// duplicating items.
			this.Loaded += HandleLoaded;
			// Both events share one handler, which reads IsMouseOver rather than the event type.
			this.MouseEnter += HandleMouseEnterLeave;
			this.MouseLeave += HandleMouseEnterLeave;
			}

		public Wellplate Tray
			{
			get{
				return GetValue(TrayProperty) as Wellplate;
				}
			set
				{
				SetValue(TrayProperty, value);
				}
			}
		public FrameworkElement ViewBox
			{
			get
				{
				return this.viewBox;
				}
			}
		public FrameworkElement RackSurface
			{
			get
				{
				return this.wellplateSurface;
				}
			}

		private void UpdateMatrix()
			{
			this.vialCanvas.Children.Clear();
			Wellplate matrix = Tray;
			// A null or empty plate leaves the canvas empty.
			if (matrix != null && ! matrix.IsEmpty)
				{
				// Every row and column is filled, whatever the plate layout.
				for (int y = 0; y < matrix.TrayType.Rows; ++ y)
					{
					for (int x = 0; x < matrix.TrayType.Columns; ++ x)
						{
						RackVialItem item = new RackVialItem();
						Position position = matrix.GetPosition(x, y);
						double diameter = matrix.TrayType.VialDiameter;
						Point centerPosition = matrix.TrayType.GetVialPosition(position);
						// Shifts from the centre to the top-left corner: centre (0.02, 0.02) with
						// diameter 0.004 gives (0.018, 0.018).
						Point vialPosition = new Point(centerPosition.X - diameter / 2, centerPosition.Y - diameter / 2);
						item.DataContext = position;
						item.Position = position;
						item.Width = diameter * 3779.527559055118;
						// The RackVialItem Height setter runs here; a diameter of 0.004 gives
						// about 15.1, so no number is shown.
						item.Height = diameter * 3779.527559055118;
						item.SetValue(Canvas.LeftProperty, vialPosition.X * 3779.527559055118);
						item.SetValue(Canvas.TopProperty, vialPosition.Y * 3779.527559055118);
						this.vialCanvas.Children.Add(item);
						}
					}
				}
			}

		private static void HandleGridChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
			{
			WellplateControl grid = d as WellplateControl;
			if (grid != null)
				{
				grid.UpdateMatrix();
				}
			}

		public static readonly DependencyProperty TrayProperty =
			DependencyProperty.Register(
				"Tray",
				typeof(Wellplate),
				typeof(WellplateControl),
				new PropertyMetadata(
					null,
					new PropertyChangedCallback(HandleGridChanged)));

		private void HandleLoaded(object sender, RoutedEventArgs e)
			{
			UpdateMatrix();
			}
		


		private IEnumerable<RackVialItem> RackVialItems
			{
			get
				{
				foreach (UIElement child in this.vialCanvas.Children)
					{
					RackVialItem item = child as RackVialItem;
					if (item != null)
						{
						yield return item;
						}
					}
				}
			}

		internal void ClearSelection()
			{
			foreach (RackVialItem item in this.RackVialItems)
				{
				item.IsSelected = false;
				}
			}
		private void GetVialsAt(ICollection<RackVialItem> hitTargets, HitTestParameters parameters)
			{
			// Collects each vial once and skips its children; other visuals are walked into.
			HitTestFilterCallback hitTestFilterCallback = delegate(DependencyObject potentialTarget)
				{
				RackVialItem item = potentialTarget as RackVialItem;
				if (item != null)
					{
					hitTargets.Add(item);
					return HitTestFilterBehavior.ContinueSkipChildren;
					}
				else
					{
					return HitTestFilterBehavior.Continue;
					}
				};
			VisualTreeHelper.HitTest(this.vialCanvas, hitTestFilterCallback, o => HitTestResultBehavior.Stop, parameters);
			}
		private void UpdateVialInternal(RackVialItem target, ICollection<RackVialItem> hitTargets, bool preview, bool unselect)
			{
			if (preview)
				{
				// Preview flags only the hits that a commit would change; commit adds or removes
				// the hits and clears the preview.
				target.IsPreview = (unselect ? target.IsSelected: ! target.IsSelected) && hitTargets.Contains(target);
				}
			else
				{
				if (! unselect)
					{
					target.IsSelected = target.IsSelected || hitTargets.Contains(target);
					target.IsPreview = false;
					}
				else
					{
					target.IsSelected = target.IsSelected && ! hitTargets.Contains(target);
					target.IsPreview = false;
					}
				}
			}
		internal bool UpdateVial(Point selectionPoint, bool preview, bool unselect)
			{
			List<RackVialItem> hitTargets = new List<RackVialItem>();
			GetVialsAt(hitTargets, new PointHitTestParameters(selectionPoint));
			RackVialItem target = hitTargets.FirstOrDefault();
			if (target != null)
				{
				// An already selected vial is always unselected, so clicks toggle.
				if (target.IsSelected)
					{
					unselect = true;
					}
				UpdateVialInternal(target, hitTargets, preview, unselect);
				return true;
				}
			else
				{
				return false;
				}
			}
		internal void UpdateVials(Rect rect, bool preview, bool unselect)
			{
			HashSet<RackVialItem> hitTargets = new HashSet<RackVialItem>();
			GetVialsAt(hitTargets, new GeometryHitTestParameters(new RectangleGeometry(rect)));
			// All items are updated so that stale previews outside the rectangle are cleared.
			foreach (RackVialItem item in this.RackVialItems)
				{
				UpdateVialInternal(item, hitTargets, preview, unselect);
				}
			}

		void HandleMouseEnterLeave(object sender, MouseEventArgs e)
			{
			if (IsMouseOver)
				{
				Cursor = Cursors.Cross;
				}
			else
				{
				Cursor = Cursors.Arrow;
				}
			}
		}
	}
