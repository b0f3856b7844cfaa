namespace Torlevel.GraphLib
{
	/// <summary>
	/// The edge of its shape that a connector sits on
	/// </summary>
	public enum ConnectorLocation
	{
		/// <summary>
		/// The top edge
		/// </summary>
		North,
		/// <summary>
		/// The bottom edge
		/// </summary>
		South
	}
}
