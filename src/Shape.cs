using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using Torlevel.GraphLib.Interfaces;

namespace Torlevel.GraphLib
{
	/// <summary>
	/// Base of the shapes of a graph: a box with connectors, a label and an optional weight label.
	/// Saves and loads its state through ISerializable; hover and selection are not saved.
	/// </summary>
	[Serializable]
	public abstract class Shape : DrawingObject, ISerializable
	{
		#region Fields
		protected IGraphSite site;
		private RectangleF rectangle;
		private List<Connector> connectors;
		private bool isResizable;
		private bool recalculateSize;
		private string text = string.Empty;
		private Font font = new Font(FontFamily.GenericSansSerif, 8.25f);
		private Color shapeColor = Color.SteelBlue;
		private Brush textBrush = Brushes.Black;
		private bool showLabel = true;
		private bool isShowShadow;
		private bool isShowWeight;
		private string weightText = string.Empty;
		private bool isGroupWeight;
		private bool isHovered;
		private bool isSelected;
		#endregion

		/// <summary>
		/// Creates a shape with an empty list of connectors.
		/// </summary>
		protected Shape()
		{
			this.connectors = new List<Connector>();
		}

		/// <summary>
		/// Creates a shape for the given site.
		/// </summary>
		protected Shape(IGraphSite site) : this()
		{
			this.site = site;
		}

		/// <summary>
		/// Reads back the state written by GetObjectData. The connectors are added back by the
		/// derived shape.
		/// </summary>
		protected Shape(SerializationInfo info, StreamingContext context) : this()
		{
			this.rectangle = (RectangleF) info.GetValue("Rectangle", typeof(RectangleF));
			this.text = info.GetString("Text");
			this.shapeColor = (Color) info.GetValue("ShapeColor", typeof(Color));
			this.showLabel = info.GetBoolean("ShowLabel");
			this.isShowShadow = info.GetBoolean("IsShowShadow");
			this.isShowWeight = info.GetBoolean("IsShowWeight");
			this.weightText = info.GetString("WeightText");
			this.isGroupWeight = info.GetBoolean("IsGroupWeight");
			this.isResizable = info.GetBoolean("IsResizable");
		}

		#region Properties
		/// <summary>
		/// The box of the shape
		/// </summary>
		public RectangleF Rectangle
		{
			get { return this.rectangle; }
			set { this.rectangle = value; }
		}

		/// <summary>
		/// The connectors of the shape
		/// </summary>
		public List<Connector> Connectors { get { return this.connectors; } }

		/// <summary>
		/// Whether the shape may be resized
		/// </summary>
		public bool IsResizable
		{
			get { return this.isResizable; }
			set { this.isResizable = value; }
		}

		/// <summary>
		/// When set, the next paint fits the box to the text and clears it.
		/// </summary>
		public bool RecalculateSize
		{
			get { return this.recalculateSize; }
			set { this.recalculateSize = value; }
		}

		/// <summary>
		/// The label of the shape
		/// </summary>
		public string Text
		{
			get { return this.text; }
			set { this.text = value; }
		}

		/// <summary>
		/// The font of the label and the weight label
		/// </summary>
		public Font Font
		{
			get { return this.font; }
			set { this.font = value; }
		}

		/// <summary>
		/// The fill colour; Transparent leaves the shape unfilled.
		/// </summary>
		public Color ShapeColor
		{
			get { return this.shapeColor; }
			set { this.shapeColor = value; }
		}

		/// <summary>
		/// The brush the label is drawn with
		/// </summary>
		public Brush TextBrush
		{
			get { return this.textBrush; }
			set { this.textBrush = value; }
		}

		/// <summary>
		/// Whether the label is drawn
		/// </summary>
		public bool ShowLabel
		{
			get { return this.showLabel; }
			set { this.showLabel = value; }
		}

		/// <summary>
		/// Whether a shadow is drawn under the shape
		/// </summary>
		public bool IsShowShadow
		{
			get { return this.isShowShadow; }
			set { this.isShowShadow = value; }
		}

		/// <summary>
		/// Whether the weight label is drawn above the shape
		/// </summary>
		public bool IsShowWeight
		{
			get { return this.isShowWeight; }
			set { this.isShowWeight = value; }
		}

		/// <summary>
		/// The text of the weight label
		/// </summary>
		public string WeightText
		{
			get { return this.weightText; }
			set { this.weightText = value; }
		}

		/// <summary>
		/// Whether the weight is a group weight
		/// </summary>
		public bool IsGroupWeight
		{
			get { return this.isGroupWeight; }
			set { this.isGroupWeight = value; }
		}

		/// <summary>
		/// Whether the mouse is over the shape
		/// </summary>
		public bool IsHovered
		{
			get { return this.isHovered; }
			set { this.isHovered = value; }
		}

		/// <summary>
		/// Whether the shape is selected
		/// </summary>
		public bool IsSelected
		{
			get { return this.isSelected; }
			set { this.isSelected = value; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Paints the shape. The base shape draws nothing of its own.
		/// </summary>
		public virtual void Paint(Graphics g)
		{
		}

		/// <summary>
		/// The image that stands for the shape in a list of shapes
		/// </summary>
		public abstract Bitmap GetThumbnail();

		/// <summary>
		/// The point where a connection attaches to the given connector
		/// </summary>
		public abstract PointF ConnectionPoint(Connector c);

		/// <summary>
		/// Writes the state that the serialization constructor reads back.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Rectangle", this.rectangle, typeof(RectangleF));
			info.AddValue("Text", this.text);
			info.AddValue("ShapeColor", this.shapeColor, typeof(Color));
			info.AddValue("ShowLabel", this.showLabel);
			info.AddValue("IsShowShadow", this.isShowShadow);
			info.AddValue("IsShowWeight", this.isShowWeight);
			info.AddValue("WeightText", this.weightText);
			info.AddValue("IsGroupWeight", this.isGroupWeight);
			info.AddValue("IsResizable", this.isResizable);
		}
		#endregion
	}
}
