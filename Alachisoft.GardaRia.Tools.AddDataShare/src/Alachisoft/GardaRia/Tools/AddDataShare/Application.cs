/*
 * Entry point that runs the tool and prints to standard output any exception that escapes Run.
 */
using System;
using Alachisoft.GardaRia.ServiceControl;
using Alachisoft.GardaRia.Management.ServiceControl;
using Alachisoft.GardaRia.Tools.Common;
using Alachisoft.GardaRia.Config;
using Alachisoft.GardaRia.Runtime.Exceptions;
using Alachisoft.GardaRia.Management;

namespace Alachisoft.GardaRia.Tools.AddDataShare
{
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
                AddDataShareTool.Run(args);
            }
            catch (Exception exception)
            {
                // Run catches its own errors, so this is a last resort.
                Console.WriteLine(exception);
            }
        }
    }
}
