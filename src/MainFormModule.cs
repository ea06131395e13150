/*
 * Starts the program: enables visual styles, builds the main form, and runs its message loop only
 * if construction did not set ForceExit.
 */
namespace EbulaHlp
{
	using System;
	using System.CodeDom.Compiler;
	using System.Windows.Forms;
	using Boo.Lang;

	[System.Runtime.CompilerServices.CompilerGlobalScope()]
	public sealed class MainFormModule
	{
		[STAThread()]
		public static void Main(string[] argv)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			MainForm mainform = new MainForm();
			if ((!mainform.ForceExit))
			{
				Application.Run(mainform);
			}
		}
	}
}
