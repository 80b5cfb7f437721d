using System.Windows.Forms;
using de.cyteza.config_lib;

namespace de.cyteza.config_system
{
	/// <summary>
	/// プログラムのエントリポイント。
	/// </summary>
	public class Program : BaseProgram
	{
	}
}
