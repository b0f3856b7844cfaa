using System;

namespace Torlevel.GraphLib
{
	/// <summary>
	/// A named point of a shape that connections attach to. The shape gives its position through
	/// Shape.ConnectionPoint.
	/// </summary>
	[Serializable]
	public class Connector : DrawingObject
	{
		#region Fields
		[NonSerialized]
		private Shape belongsTo;
		private string name;
		private bool allowMultipleConnections;
		private ConnectorLocation connectorLocation;
		#endregion

		/// <summary>
		/// Creates a connector of the given shape.
		/// </summary>
		public Connector(Shape belongsTo, string name, bool allowMultipleConnections)
		{
			this.belongsTo = belongsTo;
			this.name = name;
			this.allowMultipleConnections = allowMultipleConnections;
		}

		#region Properties
		/// <summary>
		/// The shape this connector belongs to. It is not saved: the shape sets it again on load.
		/// </summary>
		public Shape BelongsTo
		{
			get { return this.belongsTo; }
			set { this.belongsTo = value; }
		}

		/// <summary>
		/// The name of the connector
		/// </summary>
		public string Name { get { return this.name; } }

		/// <summary>
		/// Whether more than one connection may attach to this connector
		/// </summary>
		public bool AllowMultipleConnections { get { return this.allowMultipleConnections; } }

		/// <summary>
		/// The edge of the shape the connector sits on
		/// </summary>
		public ConnectorLocation ConnectorLocation
		{
			get { return this.connectorLocation; }
			set { this.connectorLocation = value; }
		}
		#endregion
	}
}
