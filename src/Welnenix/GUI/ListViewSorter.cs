/*
 * Sorts a ListView by the text of one subitem column, parsing the text as the type configured for
 * that column. It is installed as the list's ListViewItemSorter. Sort(col) reverses the direction
 * when the same column is chosen again and otherwise sorts the new column ascending. WaitCursor
 * shows the wait cursor on a control until it is disposed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Welnenix.GUI
{
	public class ListViewSorter : IComparer
	{
		private int Col;
		private bool Ascending = true;
		private ListView Ctl;
		private Dictionary<int, Type> SortSpecs;

		/// <summary>
		/// sortSpecs alternates a ColumnHeader and a Type, for example (dateCol, typeof(DateTime),
		/// totalCol, typeof(decimal)). An odd count throws IndexOutOfRangeException, and columns
		/// without a spec compare as strings.
		/// </summary>
		public ListViewSorter( ListView ctl, params object[] sortSpecs )
		{
			Ctl = ctl;
			Ctl.ListViewItemSorter = this;

			if ( sortSpecs.Length > 0 )
			{
				SortSpecs = new Dictionary<int, Type>();
				for ( int i = 0; i < sortSpecs.Length; i += 2 )
					SortSpecs.Add( ( (ColumnHeader)sortSpecs[i] ).Index, (Type)sortSpecs[i + 1] );
			}
		}

		public virtual int Compare( object a_, object b_ )
		{
			// Descending order swaps the operands instead of negating the result.
			ListViewItem a = (ListViewItem)( ( Ascending ) ? a_ : b_ );
			ListViewItem b = (ListViewItem)( ( Ascending ) ? b_ : a_ );

			Type type;
			if ( SortSpecs == null || !SortSpecs.TryGetValue( Col, out type ) )
				type = typeof( string );

			if ( type == typeof( DateTime ) )
			{
				// Blank cells count as DateTime.MinValue, so they come first when ascending.
				return DateTime.Compare( ( a.SubItems[Col].Text == "" ) ? DateTime.MinValue : DateTime.Parse( a.SubItems[Col].Text ), ( b.SubItems[Col].Text == "" ) ? DateTime.MinValue : DateTime.Parse( b.SubItems[Col].Text ) );
			}
			else if ( type == typeof( string ) )
			{
				return String.Compare( a.SubItems[Col].Text, b.SubItems[Col].Text );
			}
			else if ( type == typeof( int ) || type == typeof( float ) || type == typeof( double ) || type == typeof( decimal ) )
			{
				// All numeric types are compared as decimal, with blanks as 0; "10" versus "9"
				// gives 1 here, where a string comparison would put "10" first.
				decimal na = ( ( a.SubItems[Col].Text == "" ) ? 0m : decimal.Parse( a.SubItems[Col].Text ) );
				decimal nb = ( ( b.SubItems[Col].Text == "" ) ? 0m : decimal.Parse( b.SubItems[Col].Text ) );

				if ( na < nb )
					return -1;
				else if ( na == nb )
					return 0;
				else
					return 1;
			}
			else
			{
				throw new NotImplementedException( string.Format( "ListViewSorter - Unhandled type {0}", type.ToString() ) );
			}
		}

		/// <summary>
		/// Col starts at 0 with Ascending true, so a first Sort(0) sorts column 0 descending.
		/// </summary>
		public void Sort( int col )
		{
			if ( col == this.Col )
				Ascending = !Ascending;
			else
			{
				this.Ascending = true;
				this.Col = col;
			}

			Ctl.Sort();
		}
	}

	/// <summary>
	/// Dispose restores the cursor saved at construction; Wait and Unwait toggle it inside the
	/// scope.
	/// </summary>
	public class WaitCursor : IDisposable
	{
		Control Ctl;
		Cursor OrigCsr;

		public WaitCursor(Control ctl)
		{
			Ctl = ctl;
			OrigCsr = ctl.Cursor;
			Ctl.Cursor = Cursors.WaitCursor;
		}

		public void Dispose()
		{
			Ctl.Cursor = OrigCsr;
		}

		public void Wait()
		{
			Ctl.Cursor = Cursors.WaitCursor;
		}

		public void Unwait()
		{
			Ctl.Cursor = OrigCsr;
		}
	}
}
