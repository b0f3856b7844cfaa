using System;

namespace Torlevel.GraphLib
{
	/// <summary>
	/// A connection between connectors, as created by an IConnectable
	/// </summary>
	[Serializable]
	public class Connection : DrawingObject
	{
	}
}
