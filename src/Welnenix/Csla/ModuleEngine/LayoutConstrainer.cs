/*
 * Gives registered controls the height their parent has left, so each parent's visible children
 * fill its client height, and recomputes this each time the watched form resizes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Welnenix.Csla.ModuleEngine
{
	/// <summary>
	/// Sizes controls to take the height left in their parent, so the parent fills the form.
	/// </summary>
	public class LayoutConstrainer
	{
		/// <summary>
		/// Maps each fill control to its parent; several controls can share one parent.
		/// </summary>
		private Dictionary<Control, Control> FillCtls = new Dictionary<Control, Control>();

		public LayoutConstrainer(Control form)
		{
			form.Resize += (s, a) => Layout();
		}

		public void FillParentHeight(Control parent, Control ctl)
		{
			// A null parent unregisters the control.
			if (parent == null)
				FillCtls.Remove(ctl);
			else
				FillCtls[ctl] = parent;
		}

		public void Layout()
		{
			foreach (var parent in FillCtls.Values.Distinct().ToList())
			{
				var fills = FillCtls.Where(kv => kv.Value == parent && kv.Key.Visible).Select(kv => kv.Key).ToList();
				if (fills.Count == 0)
					continue;
				int used = parent.Padding.Vertical;
				foreach (Control c in parent.Controls)
					if (c.Visible)
						used += c.Margin.Vertical + (fills.Contains(c) ? 0 : c.Height);
				// Leftover height is split evenly, at least 20 pixels each: with client height
				// 300, padding 10, other visible children 90 tall and margins 20 in all, two fills
				// get (300-120)/2 = 90.
				int height = Math.Max(20, (parent.ClientSize.Height - used) / fills.Count);
				foreach (var c in fills)
					c.Height = height;
			}
		}
	}
}
