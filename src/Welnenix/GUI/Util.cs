using System.Collections.Generic;
using System.Windows.Forms;
using Welnenix.DataAccessLayer;

namespace Welnenix.GUI
{
	public static class Util
	{
		/// <summary>
		/// Recursively searches a control hierarchy for a control.
		/// </summary>
		/// <param name="parent">The Control to search for name.</param>
		/// <returns>The Control with the specified name.</returns>
		/// <remarks>
		/// <para>This method isn't very fast and will choke quickly on a deeply nested hierarchy.</para>
		/// <para>This method causes the child controls of any UserControl items in the Controls collection to be instantiated.</para>
		/// </remarks>
		public static Control FindControl( Control parent, string name )
		{
			// Searches depth first, so a match inside an earlier child wins over a later sibling
			// with the same name.
			foreach ( Control child in parent.Controls )
			{
				// See if this is the child we're looking for
				if ( child.Name == name )
				{
					return child;
				}

				// Not the one, but see if it has any children
				Control cChild = FindControl( child, name );

				// if not null something was found!
				if ( cChild != null )
				{
					return cChild;
				}
			}

			// if we get here nothing was found
			return null;
		}

		/// <summary>
		/// Yields every descendant lazily, each control before its own children. The parent itself
		/// is not included.
		/// </summary>
		public static IEnumerable<Control> EnumControls( Control parent )
		{
			foreach ( Control child in parent.Controls )
			{
				yield return child;
				foreach ( Control gchild in EnumControls( child ) )
					yield return gchild;
			}
		}
	}
}
