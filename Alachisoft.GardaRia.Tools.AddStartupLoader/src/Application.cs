using System;

using Alachisoft.GardaRia.Tools;
using Alachisoft.GardaRia.Tools.AddStartupLoader;

namespace Alachisoft.GardaRia.Tools.AddStartupLoader
{
	/// <summary>
	/// Entry point; any exception that escapes Run is printed to the console instead of ending the
	/// process unhandled.
	/// </summary>
	class Application
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			try
			{
				ConfigureStartupLoaderTool.Run(args);
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
			}
		}
	}
}
