/*
 * Defines two rectangular graph node shapes. One has connectors at the top and bottom centres; the
 * other has only a bottom connector. Each constructor either creates its connectors or reads them
 * back from serialization and re-parents them to the new shape. ConnectionPoint maps those exact
 * connector instances to points on the current Rectangle. Paint draws in fixed layers: an optional
 * resize to fit the text, then shadow and gradient fill, a weight caption above the top edge, the
 * label, and finally an outline chosen by hover and selection state. GetObjectData and the
 * serialization constructor share the keys "TopNode" and "BottomNode", so the connectors survive a
 * save/load cycle.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.Reflection;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using Torlevel.GraphLib.Attributes;


namespace Torlevel.GraphLib.BasicShapes
{
	/// <summary>
	/// A node with two connectors: "Top" on the North side and "Bottom" on the South side. Both are
	/// kept in fields because ConnectionPoint identifies them by reference.
	/// </summary>
	[Serializable()]
	[TorlevelGraphShape("Mid node","36E14EA2-E27C-4d87-B3D5-0E1E06F3DAC9","Basic shapes","Torlevel.GraphLib.BasicShapes.BasicNode","A node of middle item.")]
	[Description("Mid node")]
	public class MidNode:Shape
	{
		#region Fields
		
		/// <summary>
		/// Only the parameterless constructor sets this to Center; the other constructors leave the
		/// enum default, Near. Each case of the switches in Paint passes the same centred
		/// StringFormat, so the text is centred whatever this holds.
		/// </summary>
		protected StringAlignment stringAlignment;
		/// <summary>
		/// Holds Rectangle inset by 2 on every side; Paint recomputes it before drawing the label,
		/// so it follows moves and resizes.
		/// </summary>
		private RectangleF  textRectangle;
        Connector topNode, bottomNode;
		#endregion

		/// <summary>
		/// Starts at the origin with size 108x29, so textRectangle begins at (2,2) with size
		/// 104x25.
		/// </summary>
		public MidNode()
		{
			Rectangle=new RectangleF(0,0,108,29);
			stringAlignment=StringAlignment.Center;			
			textRectangle=Rectangle;
			textRectangle.Inflate(-2,-2);

            topNode = new Connector(this, "Top", true);
            topNode.ConnectorLocation = ConnectorLocation.North;
            Connectors.Add(topNode);

            bottomNode = new Connector(this, "Bottom", true);
            bottomNode.ConnectorLocation = ConnectorLocation.South;
            Connectors.Add(bottomNode);

            IsResizable = true;
		}

		/// <summary>
		/// Uses a smaller 70x20 box and does not set textRectangle; that is safe because Paint
		/// rebuilds it before any use.
		/// </summary>
		public MidNode(Interfaces.IGraphSite site):base(site)
		{
			Rectangle=new RectangleF(0,0,70,20);

            topNode = new Connector(this, "Top", true);
            topNode.ConnectorLocation = ConnectorLocation.North;
            Connectors.Add(topNode);

            bottomNode = new Connector(this, "Bottom", true);
            bottomNode.ConnectorLocation = ConnectorLocation.South;
            Connectors.Add(bottomNode);

            IsResizable = true;
		}
		
		/// <summary>
		/// Reads the connectors under the keys written by GetObjectData, points their BelongsTo at
		/// this new instance, and adds them to Connectors, as the other constructors do for fresh
		/// ones.
		/// </summary>
		protected MidNode(SerializationInfo info,StreamingContext context):base(info,context)
		{

           
			topNode=(Connector) info.GetValue("TopNode",typeof(Connector));
            topNode.BelongsTo = this;
            Connectors.Add(topNode);


			bottomNode=(Connector)info.GetValue("BottomNode",typeof(Connector));
            bottomNode.BelongsTo = this;
            Connectors.Add(bottomNode);

		}
		
		#region SearchEngine Members

		/// <summary>
		/// Returns a copy of the embedded BasicNode.gif. If anything fails, such as a missing
		/// resource giving a null stream, the message is traced and null is returned, so callers
		/// must handle null.
		/// </summary>
		public override Bitmap GetThumbnail()
		{
			Bitmap bmp=null;			
			try
			{			
				System.IO.Stream stream=
					Assembly.GetExecutingAssembly().GetManifestResourceStream(
					"Torlevel.GraphLib.BasicShapes.Resources.BasicNode.gif");								
				// The image is copied into a new Bitmap because GDI+ needs the source stream open
				// for the whole life of an image loaded from it; the copy lets both the image and
				// the stream be released.
				using(Image image=Image.FromStream(stream))
					bmp=new Bitmap(image);
				stream.Close();
				stream=null;
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.Message,"MidNode.GetThumbnail");
			}
			return bmp;
		}
		#endregion

		#region Methods
		
		/// <summary>
		/// Draws after base.Paint, and the order matters: the shadow, then the fill, then the text,
		/// then the outline, so that each layer sits on top of the one before.
		/// </summary>
		public override void Paint(Graphics g)
		{
			base.Paint (g);
			// Fits the box to the text once per request. For example, text measuring 50x14 on a
			// node at (20,30) becomes (10,20) with size 70x34, because Inflate grows each side by
			// 10 and moves the origin up and left.
			if (this.RecalculateSize)
			{
				  this.Rectangle = new RectangleF(new PointF(this.Rectangle.X, this.Rectangle.Y), g.MeasureString(this.Text, this.Font));
				this.Rectangle = RectangleF.Inflate(this.Rectangle, 10, 10);
				this.RecalculateSize = false;
			}
			
			// fill the colour
			if (this.ShapeColor != Color.Transparent)
			{
				// Draw filled shape
				GraphicsPath path = new GraphicsPath();
				// These four lines trace the rectangle clockwise from the top-left corner and
				// close it, giving the path used for both the shadow and the fill.
				path.AddLine(this.Rectangle.X, this.Rectangle.Y, this.Rectangle.Right, this.Rectangle.Y);
				path.AddLine(this.Rectangle.Right, this.Rectangle.Y, this.Rectangle.Right, this.Rectangle.Bottom);
				path.AddLine(this.Rectangle.Right, this.Rectangle.Bottom, this.Rectangle.Left, this.Rectangle.Bottom);				
				path.AddLine(this.Rectangle.X, this.Rectangle.Y + this.Rectangle.Height, this.Rectangle.X, this.Rectangle.Y); 
				LinearGradientBrush lgb;
				// The shadow is the same outline offset by (5,5) in 30-alpha black; it is painted
				// before the fill so the fill covers the overlapping part.
				if(this.IsShowShadow)
				{
					Region r = new Region(path);
					r.Translate(5,5);
					using(SolidBrush shadowBrush=new SolidBrush(Color.FromArgb(30,Color.Black)))
						g.FillRegion(shadowBrush,r);
					r.Dispose();
				}

				// The gradient runs diagonally from white at the top-left to ShapeColor at the
				// bottom-right.
				lgb=new LinearGradientBrush(this.Rectangle,Color.White,this.ShapeColor,LinearGradientMode.ForwardDiagonal);
				g.FillPath(lgb,path);
				lgb.Dispose();
				path.Dispose();
			}
			if (IsShowWeight)
			{
				// Places the caption just above the node. For example, text measuring 30x15 on a
				// Rectangle at (10,40) gives a size of 30x13.5 and a box at (11,25); after
				// inflating by 1 the box is at (10,24) with size 32x15.5.
				SizeF sf = new SizeF(g.MeasureString(WeightText, this.Font).Width, g.MeasureString(WeightText, this.Font).Height-1.5f);
				RectangleF rect = new RectangleF(new PointF(Rectangle.X + 1, Rectangle.Y - sf.Height-1.5f), sf);
				rect = RectangleF.Inflate(rect, 1, 1);
				GraphicsPath rpath = new GraphicsPath();
				rpath.AddLine(rect.X, rect.Y, rect.Right, rect.Y);
				rpath.AddLine(rect.Right, rect.Y, rect.Right, rect.Bottom);
				rpath.AddLine(rect.Right, rect.Bottom, rect.Left, rect.Bottom);				
				rpath.AddLine(rect.X, rect.Y + rect.Height, rect.X, rect.Y); 
				Region rr = new Region(rpath);
				rr.Translate(0,0);
				using(SolidBrush labelBrush=new SolidBrush(Color.FromArgb(0,Color.Black)))
					g.FillRegion(labelBrush,rr);
				rr.Dispose();
				rpath.Dispose();
				StringFormat sfm = new StringFormat();
				RectangleF rt=rect;
				// The text rectangle gets 2 more units on each side so the centred caption has
				// room inside the box.
				rt.Inflate(2f,2f);
				sfm.Alignment = StringAlignment.Center;
				sfm.LineAlignment = StringAlignment.Center;
				SolidBrush sb = null;
				// The caption is red when IsGroupWeight is set and blue otherwise; the brush is
				// disposed after drawing.
				if (IsGroupWeight)
					sb = new SolidBrush(Color.Red);
				else
					sb = new SolidBrush(Color.Blue);
				switch(stringAlignment)
				{
					case StringAlignment.Center:
						g.DrawString(WeightText,Font,sb,rt, sfm);
						break;
					case StringAlignment.Far:
						g.DrawString(WeightText,Font,sb,rt,sfm);
						break;
					case StringAlignment.Near:
						g.DrawString(WeightText,Font,sb,rt,sfm);
						break;
				}
				sb.Dispose();
				sfm.Dispose();
			}
			if (ShowLabel)
			{
				StringFormat sf = new StringFormat();
				// The label area is rebuilt from the current Rectangle on every paint, so it
				// matches any resize made earlier in this call.
				this.textRectangle = this.Rectangle;
				this.textRectangle.Inflate(-2, -2);
			
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				switch(this.stringAlignment)
				{
					case StringAlignment.Center:
						g.DrawString(this.Text, this.Font, this.TextBrush, this.textRectangle, sf);
						break;
					case StringAlignment.Far:
						g.DrawString(this.Text, this.Font, this.TextBrush, this.textRectangle, sf);
						break;
					case StringAlignment.Near:
						g.DrawString(this.Text, this.Font, this.TextBrush, this.textRectangle, sf);
						break;
				}
				sf.Dispose();
			}

			// The outline is drawn last so it sits over the fill; hover takes precedence over
			// selection, and the normal pen is used when neither applies.
			if(this.IsHovered)
			{
				g.DrawRectangle(DrawingObject.HoveredPen, this.Rectangle.X, this.Rectangle.Y, this.Rectangle.Width, Rectangle.Height);
			}
			else
			{
				if(this.IsSelected)
					g.DrawRectangle(DrawingObject.SelectedPen, this.Rectangle.X, this.Rectangle.Y, this.Rectangle.Width, this.Rectangle.Height);
				else
					g.DrawRectangle(DrawingObject.NormalPen, this.Rectangle.X, this.Rectangle.Y, this.Rectangle.Width, Rectangle.Height);
			}			
		}
		
		/// <summary>
		/// Returns the midpoint of the top or bottom edge. For example, a Rectangle at (10,20) with
		/// size 70x20 gives (45,20) for Top and (45,40) for Bottom; any other connector gets (0,0).
		/// </summary>
		public override PointF ConnectionPoint(Connector c)
		{
            if (c == topNode)
                return new PointF(Rectangle.Left + Rectangle.Width / 2, Rectangle.Top);
            else  if (c == bottomNode)
                return new PointF(Rectangle.Left + Rectangle.Width / 2, Rectangle.Bottom);
            else
                return new PointF(0, 0);
		}

		/// <summary>
		/// Adds the two connectors after the base data, under the keys the serialization
		/// constructor reads back.
		/// </summary>
		public override void GetObjectData(SerializationInfo info,StreamingContext context)
		{
			base.GetObjectData (info, context);
			info.AddValue("TopNode",this.topNode,typeof(Connector));
			info.AddValue("BottomNode",this.bottomNode,typeof(Connector));
		}
		#endregion
	}

	/// <summary>
	/// Same drawing and thumbnail as MidNode, but with only a South "Bottom" connector.
	/// </summary>
	[Serializable]
	[TorlevelGraphShape("Top node","0E82F342-EF38-4f2a-8BD8-EEBDB58CAEEA","Basic shapes","Torlevel.GraphLib.BasicShapes.BasicNode","A node of top item.")]
	[Description("Top node")]
	public class TopNode:Shape
	{
		#region Fields
		
		/// <summary>
		/// Set to Center only by the parameterless constructor; every label case in Paint draws
		/// centred anyway.
		/// </summary>
		protected StringAlignment stringAlignment;
		private RectangleF  textRectangle;
        Connector bottomNode;
		#endregion

		/// <summary>
		/// Starts at the origin with size 108x29, with textRectangle inset by 2 on each side.
		/// </summary>
		public TopNode()
		{
			Rectangle=new RectangleF(0,0,108,29);
			stringAlignment=StringAlignment.Center;			
			textRectangle=Rectangle;
			textRectangle.Inflate(-2,-2);

            bottomNode = new Connector(this, "Bottom", true);
            bottomNode.ConnectorLocation = ConnectorLocation.South;
            Connectors.Add(bottomNode);

            IsResizable = true;
		}

		/// <summary>
		/// Uses a 70x20 box; textRectangle is rebuilt by Paint before it is used.
		/// </summary>
		public TopNode(Interfaces.IGraphSite site):base(site)
		{
			Rectangle=new RectangleF(0,0,70,20);

            bottomNode = new Connector(this, "Bottom", true);
            bottomNode.ConnectorLocation = ConnectorLocation.South;
            Connectors.Add(bottomNode);

            IsResizable = true;
		}
		
		/// <summary>
		/// Restores only the bottom connector, re-parents it to this instance and registers it in
		/// Connectors.
		/// </summary>
		protected TopNode(SerializationInfo info,StreamingContext context):base(info,context)
		{

			bottomNode=(Connector)info.GetValue("BottomNode",typeof(Connector));
            bottomNode.BelongsTo = this;
            Connectors.Add(bottomNode);

		}
		
		#region SearchEngine Members

		/// <summary>
		/// Same as MidNode.GetThumbnail: it returns a copy of the embedded gif, or null after
		/// tracing the error.
		/// </summary>
		public override Bitmap GetThumbnail()
		{
			Bitmap bmp=null;			
			try
			{			
				System.IO.Stream stream=
					Assembly.GetExecutingAssembly().GetManifestResourceStream(
					"Torlevel.GraphLib.BasicShapes.Resources.BasicNode.gif");								
				using(Image image=Image.FromStream(stream))
					bmp=new Bitmap(image);
				stream.Close();
				stream=null;
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.Message,"TopNode.GetThumbnail");
			}
			return bmp;
		}
		#endregion

		#region Methods
		
		public override void Paint(Graphics g)
		{
			base.Paint (g);
			// Fits the box to the text plus 10 units on each side, then clears the flag so this
			// happens once per request.
			if (this.RecalculateSize)
			{
				  this.Rectangle = new RectangleF(new PointF(this.Rectangle.X, this.Rectangle.Y), g.MeasureString(this.Text, this.Font));
				this.Rectangle = RectangleF.Inflate(this.Rectangle, 10, 10);
				this.RecalculateSize = false;
			}
			
			// fill the colour
			if (this.ShapeColor != Color.Transparent)
			{
				// Draw filled shape
				GraphicsPath path = new GraphicsPath();
				path.AddLine(this.Rectangle.X, this.Rectangle.Y, this.Rectangle.Right, this.Rectangle.Y);
				path.AddLine(this.Rectangle.Right, this.Rectangle.Y, this.Rectangle.Right, this.Rectangle.Bottom);
				path.AddLine(this.Rectangle.Right, this.Rectangle.Bottom, this.Rectangle.Left, this.Rectangle.Bottom);				
				path.AddLine(this.Rectangle.X, this.Rectangle.Y + this.Rectangle.Height, this.Rectangle.X, this.Rectangle.Y); 
				LinearGradientBrush lgb;
				if(this.IsShowShadow)
				{
					Region r = new Region(path);
					r.Translate(5,5);
					using(SolidBrush shadowBrush=new SolidBrush(Color.FromArgb(30,Color.Black)))
						g.FillRegion(shadowBrush,r);
					r.Dispose();
				}

				lgb=new LinearGradientBrush(this.Rectangle,Color.White,this.ShapeColor,LinearGradientMode.ForwardDiagonal);
				g.FillPath(lgb,path);
				lgb.Dispose();
				path.Dispose();
			}
			if (IsShowWeight)
			{
				// The caption sits 1.5 units above the top edge, shortened by 1.5 and shifted 1
				// unit right, then grown by 1 on each side.
				SizeF sf = new SizeF(g.MeasureString(WeightText, this.Font).Width, g.MeasureString(WeightText, this.Font).Height-1.5f);
				RectangleF rect = new RectangleF(new PointF(Rectangle.X + 1, Rectangle.Y - sf.Height-1.5f), sf);
				rect = RectangleF.Inflate(rect, 1, 1);
				GraphicsPath rpath = new GraphicsPath();
				rpath.AddLine(rect.X, rect.Y, rect.Right, rect.Y);
				rpath.AddLine(rect.Right, rect.Y, rect.Right, rect.Bottom);
				rpath.AddLine(rect.Right, rect.Bottom, rect.Left, rect.Bottom);				
				rpath.AddLine(rect.X, rect.Y + rect.Height, rect.X, rect.Y); 
				Region rr = new Region(rpath);
				rr.Translate(0,0);
				using(SolidBrush labelBrush=new SolidBrush(Color.FromArgb(0,Color.Black)))
					g.FillRegion(labelBrush,rr);
				rr.Dispose();
				rpath.Dispose();
				StringFormat sfm = new StringFormat();
				RectangleF rt=rect;
				rt.Inflate(2f,2f);
				sfm.Alignment = StringAlignment.Center;
				sfm.LineAlignment = StringAlignment.Center;
				SolidBrush sb = null;
				if (IsGroupWeight)
					sb = new SolidBrush(Color.Red);
				else
					sb = new SolidBrush(Color.Blue);
				switch(stringAlignment)
				{
					case StringAlignment.Center:
						g.DrawString(WeightText,Font,sb,rt, sfm);
						break;
					case StringAlignment.Far:
						g.DrawString(WeightText,Font,sb,rt,sfm);
						break;
					case StringAlignment.Near:
						g.DrawString(WeightText,Font,sb,rt,sfm);
						break;
				}
				sb.Dispose();
				sfm.Dispose();
			}
			if (ShowLabel)
			{
				StringFormat sf = new StringFormat();
				this.textRectangle = this.Rectangle;
				this.textRectangle.Inflate(-2, -2);
			
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				switch(this.stringAlignment)
				{
					case StringAlignment.Center:
						g.DrawString(this.Text, this.Font, this.TextBrush, this.textRectangle, sf);
						break;
					case StringAlignment.Far:
						g.DrawString(this.Text, this.Font, this.TextBrush, this.textRectangle, sf);
						break;
					case StringAlignment.Near:
						g.DrawString(this.Text, this.Font, this.TextBrush, this.textRectangle, sf);
						break;
				}
				sf.Dispose();
			}

			// Hover wins over selection; otherwise the selected pen or the normal pen outlines the
			// box.
			if(this.IsHovered)
			{
				g.DrawRectangle(DrawingObject.HoveredPen, this.Rectangle.X, this.Rectangle.Y, this.Rectangle.Width, Rectangle.Height);
			}
			else
			{
				if(this.IsSelected)
					g.DrawRectangle(DrawingObject.SelectedPen, this.Rectangle.X, this.Rectangle.Y, this.Rectangle.Width, this.Rectangle.Height);
				else
					g.DrawRectangle(DrawingObject.NormalPen, this.Rectangle.X, this.Rectangle.Y, this.Rectangle.Width, Rectangle.Height);
			}			
		}
		
		/// <summary>
		/// Only the bottom connector maps to a real point, the centre of the bottom edge; any other
		/// connector gets (0,0).
		/// </summary>
		public override PointF ConnectionPoint(Connector c)
		{
           if (c == bottomNode)
                return new PointF(Rectangle.Left + Rectangle.Width / 2, Rectangle.Bottom);
            else
                return new PointF(0, 0);
		}

		/// <summary>
		/// Writes the connector under "BottomNode", the key the serialization constructor reads.
		/// </summary>
		public override void GetObjectData(SerializationInfo info,StreamingContext context)
		{
			base.GetObjectData (info, context);
			info.AddValue("BottomNode",this.bottomNode,typeof(Connector));
		}
		#endregion
	}
}
