using System;
using Alachisoft.GardaRia.Tools.Common;

namespace Alachisoft.GardaRia.Tools.StopBridge
{
    class Application
    {
        /// <summary>
        /// The main entry point for the stopbridge application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Last-resort catch: any exception that escapes the tool is printed in full instead of
            // ending the process.
            try
            {
                StopBridgeTool.Run(args);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }
    }
}
