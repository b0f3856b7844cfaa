using System.Windows;
using System.Windows.Forms;

namespace Torlevel.GraphLib
{
	/// <summary>
	/// MovedResizedInfo of selected objects
	/// </summary>
	public delegate void MovedResizedInfo(object sender, int info);
}
