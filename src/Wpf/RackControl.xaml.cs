/*
 * Draws one RackVialItem per vial of the Rack held in the Tray dependency property, on a canvas,
 * and lets callers select or preview vials by hit-testing a point or a rectangle. UpdateMatrix
 * rebuilds the canvas whenever Tray changes and again on Loaded. It lays out either a full
 * row-by-column grid or one item per listed cavity, depending on the tray kind. Each item's
 * DataContext is its Position, so selection flags set here reach the Position through the item's
 * two-way binding. Selection calls collect hit items with GetVialsAt, then apply the preview or
 * commit rules of UpdateVialInternal to each item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telbezo.Palplus.Integration.Controls.TrayControls.ViewModel;

namespace Telbezo.Palplus.Integration.Controls.Wpf
   {
	/// <summary>
	/// Interaction logic for RackControl.xaml
	/// </summary>
	public partial class RackControl: UserControl
		{
		public RackControl()
			{
			InitializeComponent();
			// UpdateMatrix can run twice, once for the Tray change and once on Loaded; it clears
			// the canvas first, so a second run leaves no duplicates.
			this.Loaded += HandleLoaded;
			}


		public Rack Tray
			{
			get{
				return GetValue(TrayProperty) as Rack;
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
				return this.rackSurface;
				}
			}

		private void UpdateMatrix()
			{
			// Old items are discarded on every rebuild; the new items read their selection back
			// from each Position through the binding set in the RackVialItem constructor.
			this.vialCanvas.Children.Clear();
			Rack matrix = Tray;
			// A null or empty tray leaves the canvas with no items.
			if (matrix != null && ! matrix.IsEmpty)
				{
				// Rack and PCRRack kinds are laid out as a regular grid; every other kind gets one
				// item per cavity listed by the tray type.
				if (matrix.TrayType.TrayKind == Palplus.PalPlusObjects.Spezialized.TrayKind.Rack || matrix.TrayType.TrayKind== Palplus.PalPlusObjects.Spezialized.TrayKind.PCRRack)
					{
						// y walks rows and x walks columns; GetPosition takes the column first.
						for (int y = 0; y < matrix.TrayType.Rows; ++ y)
						{
						for (int x = 0; x < matrix.TrayType.Columns; ++ x)
							{
							RackVialItem item = new RackVialItem();
							Position position = matrix.GetPosition(x, y);
							double diameter = matrix.TrayType.VialDiameter;
							Point centerPosition = matrix.TrayType.GetVialPosition(position);
							// Canvas offsets give the top-left corner, so the centre is shifted by
							// the radius. Example: centre (0.05, 0.03) and diameter 0.01 give a
							// corner of (0.045, 0.025), which the factor below turns into Left ≈
							// 170.08 and Top ≈ 94.49.
							Point vialPosition = new Point(centerPosition.X - diameter / 2, centerPosition.Y - diameter / 2);

							item.DataContext = position;
							item.Position = position;
							// Size and offsets use the same factor, so the layout stays
							// proportional. Because item is typed RackVialItem, its hiding Height
							// setter runs: a diameter of 0.01 gives about 37.8, which is under 40,
							// so the number stays hidden.
							item.Width = diameter * 3779.527559055118;
							item.Height = diameter * 3779.527559055118;
							item.SetValue(Canvas.LeftProperty, vialPosition.X * 3779.527559055118);
							item.SetValue(Canvas.TopProperty, vialPosition.Y * 3779.527559055118);
							this.vialCanvas.Children.Add(item);
							}
						}
					}
				else
					{
					foreach (Cavity cavity in matrix.TrayType.Cavities)
						{
						RackVialItem item = new RackVialItem();
						// The cavity's Column and Row select the Position, and its own Point is
						// used as the centre in place of GetVialPosition.
						Position position = matrix.GetPosition(cavity.Column, cavity.Row);
						double diameter = matrix.TrayType.VialDiameter;
						Point centerPosition = cavity.Point;
						Point vialPosition = new Point(centerPosition.X - diameter / 2, centerPosition.Y - diameter / 2);
						item.DataContext = position;
						item.Position = position;
						item.Width = diameter * 3779.527559055118;
						item.Height = diameter * 3779.527559055118;
						item.SetValue(Canvas.LeftProperty, vialPosition.X * 3779.527559055118);
						item.SetValue(Canvas.TopProperty, vialPosition.Y * 3779.527559055118);
						this.vialCanvas.Children.Add(item);
						}
					}
				}
			}

		/// <summary>
		/// Runs only when the Tray value actually changes.
		/// </summary>
		private static void HandleGridChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
			{
			RackControl grid = d as RackControl;
			if (grid != null)
				{
				grid.UpdateMatrix();
				}
			}

		public static readonly DependencyProperty TrayProperty =
			DependencyProperty.Register(
				"Tray",
				typeof(Rack),
				typeof(RackControl),
				new PropertyMetadata(
					null,
					new PropertyChangedCallback(HandleGridChanged)));

		private void HandleLoaded(object sender, RoutedEventArgs e)
			{
			UpdateMatrix();
			}
		


		/// <summary>
		/// Yields lazily and skips any canvas child that is not a RackVialItem.
		/// </summary>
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
			// A vial is collected once and its inner visuals are skipped; other visuals are walked
			// into so that the vials nested below them are reached.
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
			// Items are collected in the filter, not the result callback, and the walk ends at the
			// first hit result.
			VisualTreeHelper.HitTest(this.vialCanvas, hitTestFilterCallback, o => HitTestResultBehavior.Stop, parameters);
			}

		public RackVialItem GetVialAt(Point point)
			{
			List<RackVialItem> hitTargets = new List<RackVialItem>();
			GetVialsAt(hitTargets, new PointHitTestParameters(point));
			// Returns null when no vial is under the point.
			return hitTargets.FirstOrDefault();
			}
		/// <summary>
		/// Preview marks only the hit items that a commit would change: selected ones when
		/// unselecting, unselected ones otherwise. Commit adds or removes the hits and clears the
		/// preview. Example: with unselect false, a hit item that is already selected gets
		/// IsPreview false.
		/// </summary>
		private void UpdateVialInternal(RackVialItem target, ICollection<RackVialItem> hitTargets, bool preview, bool unselect)
			{
			if (preview)
				{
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
				// Hitting a vial that is already selected forces unselect, so repeated single
				// clicks toggle it.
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
		/// <summary>
		/// Every item is passed through, not just the hits, so previews of items no longer inside
		/// the rectangle are cleared. The returned set holds only the hits.
		/// </summary>
		internal IEnumerable<RackVialItem> UpdateVials(Rect rect, bool preview, bool unselect)
			{
			HashSet<RackVialItem> hitTargets = new HashSet<RackVialItem>();
			GetVialsAt(hitTargets, new GeometryHitTestParameters(new RectangleGeometry(rect)));
			foreach (RackVialItem item in this.RackVialItems)
				{
				UpdateVialInternal(item, hitTargets, preview, unselect);
				}
			return hitTargets;
			}
		}
	}
