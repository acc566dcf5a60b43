/*
 * Represents one vial whose selection and mark come from its Position data context through
 * bindings, while IsPreview is set only by the hosting control. IsVialShown combines the three
 * flags and is announced through PropertyChanged whenever any of them changes. IsNumberVisible is
 * derived from the size set through the hiding Height property.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telbezo.Palplus.Integration.Controls.TrayControls.ViewModel;

namespace Telbezo.Palplus.Integration.Controls.Wpf
    {
	/// <summary>
	/// Interaction logic for RackVialItem.xaml
	/// </summary>
	public partial class RackVialItem: UserControl, INotifyPropertyChanged
		{
		/// <summary>
		/// Changed only through IsNumberVisible, which the Height setter drives.
		/// </summary>
		private bool isNumberVisible = false;
		public RackVialItem()
			{
			InitializeComponent();
			// The data context is the vial's Position: selection goes both ways, the mark comes from it.
			SetBinding(IsSelectedProperty, new Binding("IsSelected") { Mode = BindingMode.TwoWay });
			// Uses the default binding mode, so the mark is read from the Position.
			SetBinding(IsMarkedProperty, new Binding("IsMarked"));
			}

		/// <summary>
		/// Set explicitly beside DataContext; ToString reads its Index.
		/// </summary>
		internal static readonly DependencyProperty PositionProperty =
			DependencyProperty.Register("Position", typeof(Position), typeof(RackVialItem));
		public Position Position
			{
			get { return (Position) GetValue(PositionProperty); }
			set { SetValue(PositionProperty, value); }
			}
		public static readonly DependencyProperty IsSelectedProperty =
			DependencyProperty.Register(
				"IsSelected",
				typeof(bool),
				typeof(RackVialItem),
				new PropertyMetadata(
					false,
					new PropertyChangedCallback(HandleIsSelectedChanged)));
		public bool IsSelected
			{
			get { return (bool) GetValue(IsSelectedProperty); }
			set { SetValue(IsSelectedProperty, value); }
			}
		internal static readonly DependencyProperty IsPreviewProperty =
			DependencyProperty.Register(
				"IsPreview",
				typeof(bool),
				typeof(RackVialItem),
				new PropertyMetadata(
					false,
					new PropertyChangedCallback(HandlePreviewChanged)));
		public bool IsPreview
			{
			get { return (bool) GetValue(IsPreviewProperty); }
			set { SetValue(IsPreviewProperty, value); }
			}
		internal static readonly DependencyProperty IsMarkedProperty =
			DependencyProperty.Register(
				"IsMarked",
				typeof(bool),
				typeof(RackVialItem),
				new PropertyMetadata(
					false,
					new PropertyChangedCallback(HandleMarkedChanged)));
		public bool IsMarked
			{
			get { return (bool) GetValue(IsMarkedProperty); }
			set { SetValue(IsMarkedProperty, value); }
			}

		/// <summary>
		/// Not a dependency property, so bindings learn of changes only through NotifyIsVialShown.
		/// </summary>
		public bool IsVialShown
			{
			get { return IsPreview || IsSelected || IsMarked; }
			}

		private static void HandleIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
			{
			RackVialItem item = d as RackVialItem;
			if (item != null)
				{
				// Selecting a vial ends its preview; clearing the preview raises its own
				// notification, so IsVialShown is announced twice.
				if ((bool) e.NewValue)
					{
					item.IsPreview = false;
					}
				item.NotifyIsVialShown();
				}
			}
		private static void HandlePreviewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
			{
			RackVialItem item = d as RackVialItem;
			if (item != null)
				{
				item.NotifyIsVialShown();
				}
			}
		private static void HandleMarkedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
			{
			RackVialItem item = d as RackVialItem;
			if (item != null)
				{
				item.NotifyIsVialShown();
				}
			}
		public event PropertyChangedEventHandler PropertyChanged;
		private void NotifyIsVialShown()
			{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
				{
				propertyChanged(this, new PropertyChangedEventArgs("IsVialShown"));
				}
			}

		public override string ToString()
			{
			StringBuilder builder = new StringBuilder();
			builder.Append("[");
			builder.Append("VialControl: ");
			builder.Append("index=");
			builder.Append(this.Position.Index);
			builder.Append("]");
			return builder.ToString();
			}

		/// <summary>
		/// Hides the base Height, so only sets made through a RackVialItem-typed reference run this
		/// setter; sets through FrameworkElement or from XAML bypass it. The number shows only
		/// above 40, so exactly 40 hides it.
		/// </summary>
		public new double Height
			{
			get
				{
				return base.Height;
				}
			set
				{
				base.Height = value;
				if (base.Height > 40)
					{
					IsNumberVisible = true;
					}
				else
					{
					IsNumberVisible = false;
					}
				}

			}
		/// <summary>
		/// Raises PropertyChanged on every set, even when the value is unchanged.
		/// </summary>
		public bool IsNumberVisible
			{
			get
				{
				return isNumberVisible;
				}
			set
				{
				isNumberVisible = value;
				PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
				if (propertyChanged != null)
					{
					propertyChanged(this, new PropertyChangedEventArgs("IsNumberVisible"));
					}
				}
			}
		}
	}
