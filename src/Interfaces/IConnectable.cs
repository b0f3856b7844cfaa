using System.Drawing.Drawing2D;

namespace Torlevel.GraphLib.Interfaces
{
    /// <summary>
    /// Interface for an object that can create a connection
    /// </summary>
    public interface IConnectable
    {
        /// <summary>
        /// create the connection of a certain type
        /// </summary>
        Connection CreateConnection(Connector connector, IGraphSite site);
    }
}
