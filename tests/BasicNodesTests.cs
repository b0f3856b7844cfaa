/*
 * Checks the behaviour of MidNode and TopNode from the outside: where their connectors attach,
 * what a paint leaves in a bitmap, how RecalculateSize changes the box, what survives a binary
 * save and load, the thumbnail size and the shape attribute on each class. Most tests build a node
 * through NewNode so that each node starts in the same box, paint it with PaintOnWhite and then
 * read single pixels or count pixels in an area with CountPixels. The theories run once for each
 * of the two node types, so a change to either must keep both passing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Torlevel.GraphLib.Attributes;
using Torlevel.GraphLib.BasicShapes;
using Torlevel.GraphLib.Interfaces;
using Xunit;

namespace Torlevel.GraphLib.Tests
{
	/// <summary>
	/// The jobs of the basic nodes: connection points, painting, saving, thumbnail and metadata.
	/// </summary>
	public class BasicNodesTests
	{
		#region Helpers
		/// <summary>
		/// An empty site, only for the constructors that take one.
		/// </summary>
		private class Site : IGraphSite
		{
		}

		/// <summary>
		/// Uses the parameterless constructor, so the type must have one, then sets a fixed box at
		/// (20, 40) of 100 by 40; the tests work out their pixel and point positions from this box.
		/// </summary>
		private static Shape NewNode(Type type)
		{
			Shape node = (Shape) Activator.CreateInstance(type);
			node.Rectangle = new RectangleF(20, 40, 100, 40);
			return node;
		}

		private static Bitmap PaintOnWhite(Shape node)
		{
			// 160 by 100 leaves room around the box for the shadow below it and the weight label
			// above it.
			Bitmap bmp = new Bitmap(160, 100);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(Color.White);
				node.Paint(g);
			}
			return bmp;
		}

		/// <summary>
		/// Counts the pixels in area for which match holds; Right and Bottom are exclusive, so
		/// Rectangle(40, 50, 60, 20) covers x 40 to 99 and y 50 to 69.
		/// </summary>
		private static int CountPixels(Bitmap bmp, Rectangle area, Func<Color, bool> match)
		{
			int count = 0;
			for (int x = area.Left; x < area.Right; x++)
				for (int y = area.Top; y < area.Bottom; y++)
					if (match(bmp.GetPixel(x, y)))
						count++;
			return count;
		}
		#endregion

		[Fact]
		public void ConnectionPointsSitAtTheMiddleOfTheirEdges()
		{
			MidNode mid = (MidNode) NewNode(typeof(MidNode));
			TopNode top = (TopNode) NewNode(typeof(TopNode));

			// With the box at x 20 and width 100, the middle is x 20 + 50 = 70; the top edge is y
			// 40 and the bottom edge 40 + 40 = 80.
			Assert.Equal(new PointF(70, 40), mid.ConnectionPoint(mid.Connectors[0]));
			Assert.Equal(new PointF(70, 80), mid.ConnectionPoint(mid.Connectors[1]));
			Assert.Equal(new PointF(70, 80), top.ConnectionPoint(top.Connectors[0]));
			// A connector that belongs to another shape is expected to give the empty point.
			Assert.Equal(new PointF(0, 0), mid.ConnectionPoint(top.Connectors[0]));
			Assert.Equal(new PointF(0, 0), top.ConnectionPoint(mid.Connectors[1]));
			// A node made for a site is expected to start with a 70 by 20 box.
			Assert.Equal(new SizeF(70, 20), new MidNode(new Site()).Rectangle.Size);
			Assert.Equal(new SizeF(70, 20), new TopNode(new Site()).Rectangle.Size);
		}

		[Theory]
		[InlineData(typeof(MidNode))]
		[InlineData(typeof(TopNode))]
		public void PaintDrawsGradientShadowLabelAndWeight(Type type)
		{
			Shape node = NewNode(type);
			node.Text = "Node";
			node.IsShowShadow = true;
			node.IsShowWeight = true;
			node.WeightText = "42";
			Bitmap bmp = PaintOnWhite(node);

			// The gradient runs from white at the top left to the fill colour at the bottom right.
			Color topLeft = bmp.GetPixel(23, 43), bottomRight = bmp.GetPixel(117, 77);
			// Pixels three in from the corners, inside the border, sample the two ends of the
			// gradient.
			Assert.True(topLeft.R > 230 && topLeft.G > 230, topLeft.ToString());
			Assert.True(Math.Abs(bottomRight.R - node.ShapeColor.R) < 20 && Math.Abs(bottomRight.B - node.ShapeColor.B) < 20, bottomRight.ToString());
			// Only the shadow's (5, 5) offset shows, grey below the box and white beyond it.
			Color shadow = bmp.GetPixel(70, 83);
			// Equal red and blue marks a grey, which tells the shadow apart from the default
			// SteelBlue fill.
			Assert.True(shadow.R < 240 && shadow.R == shadow.B, shadow.ToString());
			Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(70, 87).ToArgb());
			// The black label in the middle of the box and the blue weight label above it.
			Assert.True(CountPixels(bmp, new Rectangle(40, 50, 60, 20), c => c.R < 60 && c.G < 60 && c.B < 60) > 10);
			// The area from y 15 to 39 lies just above the box top at 40.
			Assert.True(CountPixels(bmp, new Rectangle(20, 15, 40, 25), c => c.B > 150 && c.R < 100) > 5);

			node.IsGroupWeight = true;
			bmp = PaintOnWhite(node);
			// A group weight is expected in red, with no blue left in the same area.
			Assert.True(CountPixels(bmp, new Rectangle(20, 15, 40, 25), c => c.R > 150 && c.B < 100) > 5);
			Assert.Equal(0, CountPixels(bmp, new Rectangle(20, 15, 40, 25), c => c.B > 150 && c.R < 100));
		}

		[Theory]
		[InlineData(typeof(MidNode))]
		[InlineData(typeof(TopNode))]
		public void PaintDrawsBorderByStateWithHoverOverSelection(Type type)
		{
			Shape node = NewNode(type);
			// (20, 60) is on the left edge at half height. IsSelected stays set when IsHovered is
			// set, so the last check shows hover winning over selection.
			Assert.Equal(DrawingObject.NormalPen.Color.ToArgb(), PaintOnWhite(node).GetPixel(20, 60).ToArgb());
			node.IsSelected = true;
			Assert.Equal(DrawingObject.SelectedPen.Color.ToArgb(), PaintOnWhite(node).GetPixel(20, 60).ToArgb());
			node.IsHovered = true;
			Assert.Equal(DrawingObject.HoveredPen.Color.ToArgb(), PaintOnWhite(node).GetPixel(20, 60).ToArgb());
		}

		[Theory]
		[InlineData(typeof(MidNode))]
		[InlineData(typeof(TopNode))]
		public void RecalculateSizeFitsTheBoxToTheTextOnce(Type type)
		{
			Shape node = NewNode(type);
			node.Text = "A longer label";
			node.RecalculateSize = true;
			Bitmap bmp = PaintOnWhite(node);
			SizeF text;
			using (Graphics g = Graphics.FromImage(bmp))
				text = g.MeasureString(node.Text, node.Font);

			// The box is expected to move 10 left and 10 up from (20, 40) and to be the measured
			// text size plus 20 each way.
			RectangleF expected = new RectangleF(10, 30, text.Width + 20, text.Height + 20);
			Assert.Equal(expected, node.Rectangle);
			Assert.False(node.RecalculateSize);
			// The flag was cleared by the first paint, so a shorter text must leave the box as it
			// is.
			node.Text = "x";
			PaintOnWhite(node);
			Assert.Equal(expected, node.Rectangle);
		}

		[Fact]
		public void SavedNodesLoadWithTheirStateAndConnectors()
		{
			Shape[] nodes = { NewNode(typeof(TopNode)), NewNode(typeof(MidNode)) };
			foreach (Shape node in nodes)
			{
				node.Text = "Saved";
				node.ShapeColor = Color.Gold;
				node.ShowLabel = false;
				node.IsShowShadow = true;
				node.IsShowWeight = true;
				node.WeightText = "7";
				node.IsGroupWeight = true;
				node.IsResizable = false;
				// Hover and selection are set here but expected false after loading, since Shape
				// does not write them.
				node.IsHovered = true;
				node.IsSelected = true;
			}
			BinaryFormatter formatter = new BinaryFormatter();
			MemoryStream stream = new MemoryStream();
			formatter.Serialize(stream, nodes);
			stream.Position = 0;
			Shape[] loaded = (Shape[]) formatter.Deserialize(stream);

			for (int i = 0; i < nodes.Length; i++)
			{
				Shape node = loaded[i];
				Assert.IsType(nodes[i].GetType(), node);
				Assert.Equal(nodes[i].Rectangle, node.Rectangle);
				Assert.Equal(new object[] { "Saved", Color.Gold.ToArgb(), false, true, true, "7", true, false, false, false },
					new object[] { node.Text, node.ShapeColor.ToArgb(), node.ShowLabel, node.IsShowShadow, node.IsShowWeight,
						node.WeightText, node.IsGroupWeight, node.IsResizable, node.IsHovered, node.IsSelected });
				Assert.Equal(nodes[i].Connectors.Count, node.Connectors.Count);
				for (int j = 0; j < node.Connectors.Count; j++)
				{
					// BelongsTo is not serialized, so each loaded connector must point at the
					// loaded node again.
					Assert.Same(node, node.Connectors[j].BelongsTo);
					Assert.Equal(nodes[i].Connectors[j].ConnectorLocation, node.Connectors[j].ConnectorLocation);
					Assert.Equal(nodes[i].ConnectionPoint(nodes[i].Connectors[j]), node.ConnectionPoint(node.Connectors[j]));
				}
			}
		}

		[Fact]
		public void ThumbnailIsTheEmbeddedImage()
		{
			Assert.Equal(new Size(16, 16), new MidNode().GetThumbnail().Size);
			Assert.Equal(new Size(16, 16), new TopNode().GetThumbnail().Size);
		}

		[Fact]
		public void ShapeAttributeGivesBackItsValues()
		{
			TorlevelGraphShapeAttribute mid = (TorlevelGraphShapeAttribute) Attribute.GetCustomAttribute(typeof(MidNode), typeof(TorlevelGraphShapeAttribute));
			TorlevelGraphShapeAttribute top = (TorlevelGraphShapeAttribute) Attribute.GetCustomAttribute(typeof(TopNode), typeof(TorlevelGraphShapeAttribute));

			Assert.Equal(new[] { "Mid node", "36E14EA2-E27C-4d87-B3D5-0E1E06F3DAC9", "Basic shapes", "Torlevel.GraphLib.BasicShapes.BasicNode", "A node of middle item." },
				new[] { mid.Name, mid.Key, mid.Category, mid.ReflectionName, mid.Description });
			Assert.Equal(new[] { "Top node", "Basic shapes" }, new[] { top.Name, top.Category });
		}
	}
}
