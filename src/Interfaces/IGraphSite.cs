namespace Torlevel.GraphLib.Interfaces
{
	/// <summary>
	/// The site (the graph control) that a shape or a connection is created for
	/// </summary>
	public interface IGraphSite
	{
	}
}
