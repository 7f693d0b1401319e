/*
 * Sizes ListView columns to fit their header and item text, and sizes a list's client height to a
 * number of item rows.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Welnenix.GUI
{
	public static class ListViewUtil
	{
		/// <summary>
		/// A temporary empty column is added while sizing the last column, because HeaderSize on
		/// the last column stretches it to fill the remaining width.
		/// </summary>
		public static void ResizeCol( ListView lv, int colNo, bool fillLast )
		{
			if ( fillLast && colNo == lv.Columns.Count - 1 )
			{
				lv.AutoResizeColumn( colNo, ColumnHeaderAutoResizeStyle.HeaderSize );
				return;
			}

			bool addedCol = false;

			if ( colNo == lv.Columns.Count - 1 )
			{
				lv.Columns.Add( "" );
				addedCol = true;
			}

			lv.AutoResizeColumn( colNo, ColumnHeaderAutoResizeStyle.HeaderSize );

			if ( addedCol )
				lv.Columns.RemoveAt( lv.Columns.Count - 1 );

			// Then widened to the widest subitem text, adding 6 pixels for bold fonts; items
			// without this subitem are skipped.
			int w = lv.Columns[colNo].Width + 4; //+4 to work around oddness in ManagedCollect2Ctl - sometimes this columnwidth is one too small

			for ( int i = 0; i < lv.Items.Count; ++i )
			{
				if ( colNo >= lv.Items[i].SubItems.Count )
					continue;
				int iw = TextRenderer.MeasureText( lv.Items[i].SubItems[colNo].Text, lv.Items[i].Font ).Width;
				if ( lv.Items[i].Font.Bold )
					iw += 6;
				w = Math.Max( w, iw );
			}

			if ( lv.Columns[colNo].Width != w )
				lv.Columns[colNo].Width = w;
		}

		public static void ResizeCols( ListView lv, bool fillLast )
		{
			for ( int i = 0; i < lv.Columns.Count; ++i )
				ResizeCol( lv, i, fillLast );
		}

		/// <summary>
		/// Height is the first row's height times min(maxItems, count) plus its top, for example 17
		/// × 3 + 25 = 76 for three rows. A scrollbar's height is added when rows are wider than the
		/// client area, and an empty list uses emptyClientHeight.
		/// </summary>
		public static void SizeHeightToFitItems( ListView lv, int emptyClientHeight = 0, int maxItems = int.MaxValue )
		{
			int n = Math.Min( maxItems, lv.Items.Count );
			int listViewHeight = ( ( lv.Items.Count == 0 ) ? emptyClientHeight : ( lv.GetItemRect( 0 ).Height * n ) + lv.GetItemRect( 0 ).Top );
			if ( lv.Items.Count > 0 )
			{
				if ( lv.GetItemRect( 0 ).Width > lv.ClientSize.Width )
					listViewHeight += SystemInformation.HorizontalScrollBarHeight;
			}
			lv.ClientSize = new System.Drawing.Size( lv.ClientSize.Width, listViewHeight );
		}
	}
}
