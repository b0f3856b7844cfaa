using System.Collections;
using System.Windows;
using System.Windows.Forms;

namespace Torlevel.GraphLib
{
	/// <summary>
	/// SelectedInfo of selected objects
	/// </summary>
	public delegate void SelectedInfo(object sender, ArrayList info);
}
