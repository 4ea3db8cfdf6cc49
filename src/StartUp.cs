using System;
using System.Windows.Forms;
namespace TrackWallet
{
	/// <summary>
	/// Summary description for StartUp.
	/// </summary>
	public class StartUp
	{
		public StartUp()
		{
		}
		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			// Blocks until the Login form closes, and then the program exits.
			Application.Run(new Login());
		}
	}
}
