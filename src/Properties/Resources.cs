using System.Drawing;

namespace DalnoBex.Properties
{
	/// <summary>
	/// The images of the module's controls: blank placeholders, as the original art is not at hand.
	/// </summary>
	internal static class Resources
	{
		internal static Bitmap MaskLookup { get; } = new Bitmap(16, 16);
		internal static Bitmap SortAsc { get; } = new Bitmap(9, 5);
		internal static Bitmap SortDesc { get; } = new Bitmap(9, 5);
		internal static Bitmap ExpandedTreeNode { get; } = new Bitmap(9, 9);
		internal static Bitmap CollapsedTreeNode { get; } = new Bitmap(9, 9);
	}
}
