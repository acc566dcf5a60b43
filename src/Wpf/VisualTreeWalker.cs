using System.Windows;
using System.Windows.Media;

namespace Telbezo.Palplus.Integration.Controls.Wpf
{
	/// <summary>
	/// Searches the visual tree.
	/// </summary>
	public static class VisualTreeWalker
	{
		/// <summary>
		/// The first T in the tree below root, root itself included, depth first. Null when root is null or holds
		/// none.
		/// </summary>
		public static T FindFirstVisual<T>(DependencyObject root) where T : DependencyObject
		{
			if (root == null || root is T)
			{
				return root as T;
			}

			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(root); i++)
			{
				T found = FindFirstVisual<T>(VisualTreeHelper.GetChild(root, i));
				if (found != null)
				{
					return found;
				}
			}

			return null;
		}
	}
}
