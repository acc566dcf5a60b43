/*
 * A WPF control that shows a tray holder and lets the user select vials on its rack controls by
 * clicking or by dragging a rectangle over them. Mouse down records the start point on the canvas
 * and, when multi-selection is on, captures the mouse. Mouse move then either draws the drag area
 * with a first/last vial label, or shows a hover label for the vial under the pointer. Mouse up
 * applies either a point selection or an area selection to the rack controls. A single adorner,
 * created on Loaded, serves both drag and hover, and the mouse handlers use it directly, so they
 * expect Loaded to have run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.ComponentModel;
using Telbezo.Palplus.Resources;

using Telbezo.Palplus.Integration.Controls.TrayControls.ViewModel;

namespace Telbezo.Palplus.Integration.Controls.Wpf
{
	public partial class TrayHolderControl : UserControl, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// SlotNames and SlotCount are plain CLR properties derived from Holder, so the change
		/// callback raises PropertyChanged for them to keep bindings current.
		/// </summary>
		public static readonly DependencyProperty HolderProperty = DependencyProperty.Register("Holder",
			typeof(TrayHolder), typeof(TrayHolderControl), new PropertyMetadata(new PropertyChangedCallback(HandleSlotsChanged)));

		/// <summary>
		/// Defaults to true; each change re-applies the adorner's visibility through UpdateControl.
		/// </summary>
		public static readonly DependencyProperty ShowTraysProperty = DependencyProperty.Register("ShowTrays",
			typeof(bool), typeof(TrayHolderControl), new PropertyMetadata(true, new PropertyChangedCallback(HandleShowTraysChanged)));

		public static readonly DependencyProperty MultiSelectionProperty = DependencyProperty.Register("MultiSelection",
			typeof(bool), typeof(TrayHolderControl), new PropertyMetadata(true));

		/// <summary>
		/// When true, every label appends the position's consecutive index in parentheses after its
		/// display name.
		/// </summary>
		public static readonly DependencyProperty ConcecutiveSampleIndexProperty = DependencyProperty.Register("ShowConcecutiveSampleIndex",
			typeof(bool), typeof(TrayHolderControl), new PropertyMetadata(false));

		/// <summary>
		/// True from mouse down to mouse up; mouse move uses it to choose between drawing the drag
		/// area and showing the hover label.
		/// </summary>
		private static readonly DependencyProperty SelectingProperty = DependencyProperty.Register("Selecting",
			typeof(bool), typeof(TrayHolderControl), new PropertyMetadata(false));

		private static readonly DependencyProperty AllowTrayTypeSelectionProperty = DependencyProperty.Register("AllowTrayTypeSelection",
			typeof(bool), typeof(TrayHolderControl), new PropertyMetadata(false));

		/// <summary>
		/// Drag start point in canvas coordinates, set on mouse down.
		/// </summary>
		private Point startDrag;
		/// <summary>
		/// Set when the right button is down at mouse down, and passed to the rack controls so the
		/// gesture deselects instead of selecting.
		/// </summary>
		private bool unselect;
		private SelectionRectangleAdorner selectionRectangle;

		public TrayHolderControl()
		{
			Type type = typeof(ControlsResources);

			InitializeComponent();
			MouseDown += HandleMouseDown;
			MouseUp += HandleMouseUp;
			MouseMove += HandleMouseMove;
			MouseEnter += HandleMouseEnterLeave;
			MouseLeave += HandleMouseEnterLeave;
			Loaded += HandleLoaded;
		}

		private void HandleLoaded(object sender, RoutedEventArgs e)
		{
			// Built here rather than in the constructor because an adorner layer can only be found
			// once the control is in a visual tree; if none is found, the adorner is kept but not
			// added.
			selectionRectangle = new SelectionRectangleAdorner(this);
			AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
			if (layer != null)
			{
				layer.Add(selectionRectangle);
			}
			// Applies the current ShowTrays value to the newly created adorner.
			UpdateControl();
		}

		private void UpdateControl()
		{
			if (selectionRectangle != null)
			{
				selectionRectangle.Visibility = (ShowTrays) ? Visibility.Visible : Visibility.Hidden;
			}
		}

		public bool Selecting
		{
			get { return (bool)GetValue(SelectingProperty); }
			set { SetValue(SelectingProperty, value); }
		}

		public bool MultiSelection
		{
			get { return (bool)GetValue(MultiSelectionProperty); }
			set { SetValue(MultiSelectionProperty, value); }
		}

		public bool ShowConcecutiveSampleIndex
		{
			get { return (bool)GetValue(ConcecutiveSampleIndexProperty); }
			set { SetValue(ConcecutiveSampleIndexProperty, value); }
		}

		/// <summary>
		/// Yields nothing when Holder is null or no slot has a tray; containers with no RackControl
		/// inside are skipped.
		/// </summary>
		private IEnumerable<RackControl> RackControls
		{
			get
			{
				if (Holder != null)
				{
					foreach (var slot in Holder.Slots)
					{
						if (slot.Tray != null)
						{
							foreach (var item in rackItemsControl.Items)
							{
								var ctr = VisualTreeWalker.FindFirstVisual<RackControl>(rackItemsControl.ItemContainerGenerator.ContainerFromItem(item));

								if (ctr != null)
								{
									yield return ctr;
								}
							}
						}
					}
				}
			}
		}

		#region Bindable properties

		public bool ShowTrays
		{
			get { return (bool)GetValue(ShowTraysProperty); }
			set { SetValue(ShowTraysProperty, value); }
		}

		public bool AllowTrayTypeSelection
		{
			get { return (bool)GetValue(AllowTrayTypeSelectionProperty); }
			set { SetValue(AllowTrayTypeSelectionProperty, value); }
		}

		public IEnumerable<string> SlotNames
		{
			get
			{
				if (Holder != null)
				{
					// One-based names, e.g. a SlotCount of 3 gives "1", "2", "3"; empty when there
					// is no Holder.
					for (Int32 n = 0; n < Holder.SlotCount; n++)
					{
						yield return (n + 1).ToString();
					}
				}
			}
		}

		public int SlotCount
		{
			// Zero when no Holder is set.
			get { return (Holder?.SlotCount ?? 0); }
		}

		public TrayHolder Holder
		{
			get { return (TrayHolder)GetValue(HolderProperty); }
			set { SetValue(HolderProperty, value); }
		}

		private static void HandleSlotsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			TrayHolderControl control = d as TrayHolderControl;
			if (control != null)
			{
				control.OnPropertyChanged("SlotNames");
				control.OnPropertyChanged("SlotCount");
			}
		}

		private static void HandleShowTraysChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			TrayHolderControl control = d as TrayHolderControl;
			if (control != null)
			{
				control.UpdateControl();
			}
		}

		#endregion Bindable properties

		private void HandleMouseDown(object sender, MouseButtonEventArgs e)
		{
			// A press during a capture is ignored, so the drag start point is not overwritten.
			if (canvas.IsMouseCaptured)
			{
				return;
			}

			Selecting = true;
			startDrag = e.GetPosition(canvas);
			unselect = (e.RightButton == MouseButtonState.Pressed);

			// Capture happens only with multi-selection, so in single mode mouse move stays on the
			// hover branch and no drag area is drawn.
			if (MultiSelection && (!canvas.IsMouseCaptured))
			{
				canvas.CaptureMouse();
			}
		}

		private void HandleMouseUp(object sender, MouseButtonEventArgs e)
		{
			if (canvas.IsMouseCaptured)
			{
				canvas.ReleaseMouseCapture();
			}

			Selecting = false;
			bool multiSelect = (this.MultiSelection);
			Vector diff = Point.Subtract(e.GetPosition(canvas), startDrag);

			// A move shorter than 10 counts as a click: a press at (100,100) and release at
			// (106,108) gives exactly 10, which is handled as an area drag instead.
			if (diff.Length < 10)
			{
				// In single mode every rack is cleared first, so only the clicked vial can end up
				// selected.
				if (!multiSelect)
				{
					foreach (var rackControl in RackControls)
					{
						rackControl.ClearSelection();
					}
				}

				foreach (var rackControl in RackControls)
				{
					Point position = e.GetPosition(canvas);
					position = canvas.TranslatePoint(position, rackControl.RackSurface);
					// The loop stops at the first rack whose UpdateVial reports true.
					if (rackControl.UpdateVial(position, false, unselect))
					{
						if (multiSelect)
						{
							break;
						}

						// In single mode the clicked vial's new state is mirrored into the view
						// model's SelectedPosition, which becomes null when the click deselected
						// it.
						RackVialItem item = rackControl.GetVialAt(position);
						if (item.IsSelected)
						{
							this.Holder.TraySourceViewModel.SelectedPosition = item.Position;
						}
						else
						{
							this.Holder.TraySourceViewModel.SelectedPosition = null;
						}
						break;
					}
				}
			}
			else if (multiSelect)
			{
				// Uses the last rectangle drawn during mouse move, translated into each rack's
				// surface coordinates, and makes the same call with false as the second argument.
				foreach (var rackControl in RackControls)
				{
					Point topLeft = selectionRectangle.Rectangle.TopLeft;
					topLeft = canvas.TranslatePoint(topLeft, rackControl.RackSurface);
					Point bottomRight = selectionRectangle.Rectangle.BottomRight;
					bottomRight = canvas.TranslatePoint(bottomRight, rackControl.RackSurface);

					Rect rect = new Rect(topLeft, bottomRight);
					rackControl.UpdateVials(rect, false, unselect);
				}
			}

			// Returns the adorner to point mode for hover labels.
			selectionRectangle.Mode = SelectionMode.Point;
			selectionRectangle.InvalidateVisual();
		}

		private void HandleMouseMove(object sender, MouseEventArgs e)
		{
			Point currentPosition = e.GetPosition(canvas);

			// Nothing is drawn or labelled while trays are hidden.
			if (!ShowTrays)
			{
				return;
			}

			if (canvas.IsMouseCaptured)
			{
				if (Selecting)
				{
					// The top-left corner is the smaller coordinate on each axis and the size
					// comes from absolute differences, so dragging up-left works: start (50,50)
					// and current (20,80) give a rectangle at (20,50) sized 30 by 30.
					double x = (startDrag.X < currentPosition.X) ? startDrag.X : currentPosition.X;
					double y = (startDrag.Y < currentPosition.Y) ? startDrag.Y : currentPosition.Y;

					selectionRectangle.Mode = SelectionMode.Area;
					Rect rect = new Rect(x,y,0,0);

					Point move = e.GetPosition(canvas);
					double width = Math.Abs(move.X-startDrag.X);
					double height = Math.Abs(move.Y-startDrag.Y);
					rect.Width = width;
					rect.Height = height;

					selectionRectangle.Rectangle = rect;

					List<RackVialItem> list = new List<RackVialItem>();
					foreach (var rackControl in RackControls)
					{
						Point topLeft = rect.TopLeft;
						topLeft = canvas.TranslatePoint(topLeft, rackControl.RackSurface);
						Point bottomRight = rect.BottomRight;
						bottomRight = canvas.TranslatePoint(bottomRight, rackControl.RackSurface);

						Rect crect = new Rect(topLeft, bottomRight);
						list.AddRange(rackControl.UpdateVials(crect, true, unselect));
					}

					if (list.Any())
					{
						// First and last are taken by consecutive index; the last appears on a
						// second line only when it differs from the first.
						var first = list.OrderBy(p => p.Position.ConcecutiveIndex).ElementAt(0);
						var last = list.OrderBy(p => p.Position.ConcecutiveIndex).ElementAt(list.Count() - 1);

						StringBuilder sb = new StringBuilder();
						
						sb.Append(first.Position.DisplayName);
						if (ShowConcecutiveSampleIndex)
						{
							sb.AppendFormat(" ({0})", first.Position.ConcecutiveIndex);
						}

						if (!first.Equals(last))
						{
							sb.AppendLine();

							sb.Append(last.Position.DisplayName);
							if (ShowConcecutiveSampleIndex)
							{
								sb.AppendFormat(" ({0})", last.Position.ConcecutiveIndex);
							}
						}

						selectionRectangle.Text = sb.ToString();

						selectionRectangle.Visibility = Visibility.Visible;
					}
					else
					{
						// The label is hidden when no vial falls inside the area.
						selectionRectangle.Visibility = Visibility.Hidden;
					}

					selectionRectangle.InvalidateVisual();
				}
			}
			else if (!Selecting)
			{
				// Hover branch: it takes the vial under the pointer from the first rack that
				// reports one.
				RackVialItem vialItem = null;
				foreach (var rackControl in RackControls)
				{
					Point mousePoint = canvas.TranslatePoint(currentPosition, rackControl.RackSurface);
					vialItem = rackControl.GetVialAt(mousePoint);
					if (vialItem != null)
					{
						break;
					}
				}

				// Only vials whose number is not already shown get a label; the zero-size
				// rectangle places the text at the pointer.
				if (vialItem != null && !vialItem.IsNumberVisible)
				{
					selectionRectangle.Rectangle = new Rect(currentPosition, new Size(0, 0));

					StringBuilder sb = new StringBuilder();
					sb.Append(vialItem.Position.DisplayName);
					if (ShowConcecutiveSampleIndex)
					{
						sb.AppendFormat(" ({0})", vialItem.Position.ConcecutiveIndex);
					}

					selectionRectangle.Text = sb.ToString();

					selectionRectangle.Visibility = Visibility.Visible;
				}
				else
				{
					selectionRectangle.Visibility = Visibility.Hidden;
				}
				
				selectionRectangle.InvalidateVisual();
			}
		}

		protected void OnPropertyChanged(string property)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(property));
			}
		}

		/// <summary>
		/// Toggles the crosshair cursor and the adorner on entering and leaving the control, and
		/// does nothing while trays are hidden.
		/// </summary>
		private void HandleMouseEnterLeave(object sender, MouseEventArgs e)
		{
			if (ShowTrays)
			{
				if (IsMouseOver)
				{
					this.Cursor = Cursors.Cross;
					selectionRectangle.Visibility = Visibility.Visible;
				}
				else
				{
					this.Cursor = Cursors.Arrow;
					selectionRectangle.Visibility = Visibility.Hidden;
				}
			}
		}
	}
}
