using System;
using System.Drawing;

namespace Torlevel.GraphLib
{
	/// <summary>
	/// Base of everything that is drawn on the graph. Holds the pens that borders are drawn with.
	/// </summary>
	[Serializable]
	public abstract class DrawingObject
	{
		#region Fields
		/// <summary>
		/// The border of an object under the mouse
		/// </summary>
		public static Pen HoveredPen = new Pen(Color.Orange, 2f);

		/// <summary>
		/// The border of a selected object
		/// </summary>
		public static Pen SelectedPen = new Pen(Color.Blue, 2f);

		/// <summary>
		/// The border of an object that is neither hovered nor selected
		/// </summary>
		public static Pen NormalPen = new Pen(Color.Black, 1f);
		#endregion
	}
}
