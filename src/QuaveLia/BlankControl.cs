using System.Windows.Forms;

namespace QuaveLia
{
	/// <summary>
	/// A double-buffered canvas that paints only what its Paint handlers draw.
	/// </summary>
	public class BlankControl : Control
	{
		public BlankControl()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		/// <summary>
		/// Left empty so no background is erased before painting, which avoids flicker. Paint
		/// handlers must cover the whole area, or stale pixels remain.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}
	}
}
