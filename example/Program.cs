using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Torlevel.GraphLib.BasicShapes;

namespace Torlevel.GraphLib.Example
{
	/// <summary>
	/// Paints a top node and a mid node into a PNG, prints their connection points and saves and
	/// loads both nodes.
	/// </summary>
	public class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 3)
			{
				Console.WriteLine("usage: Example.exe <output.png> <top node text> <mid node text>");
				return 1;
			}

			TopNode top = new TopNode();
			top.Text = args[1];
			top.RecalculateSize = true;
			MidNode mid = new MidNode();
			mid.Text = args[2];
			mid.RecalculateSize = true;
			mid.IsShowShadow = true;
			mid.IsShowWeight = true;
			mid.WeightText = "1";

			using (Bitmap bmp = new Bitmap(300, 200))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(Color.White);
				// The first paint fits each box to its text; the nodes are then placed and painted.
				top.Paint(g);
				mid.Paint(g);
				top.Rectangle = new RectangleF(new PointF(20, 20), top.Rectangle.Size);
				mid.Rectangle = new RectangleF(new PointF(20, top.Rectangle.Bottom + 40), mid.Rectangle.Size);
				g.Clear(Color.White);
				top.Paint(g);
				mid.Paint(g);
				bmp.Save(args[0], ImageFormat.Png);
			}

			foreach (Shape node in new Shape[] { top, mid })
				foreach (Connector c in node.Connectors)
					Console.WriteLine("{0} {1}: {2}", node.Text, c.Name, node.ConnectionPoint(c));

			BinaryFormatter formatter = new BinaryFormatter();
			using (MemoryStream stream = new MemoryStream())
			{
				formatter.Serialize(stream, new Shape[] { top, mid });
				stream.Position = 0;
				foreach (Shape node in (Shape[]) formatter.Deserialize(stream))
					Console.WriteLine("restored {0}: {1}, {2} connectors", node.Text, node.Rectangle, node.Connectors.Count);
			}
			return 0;
		}
	}
}
