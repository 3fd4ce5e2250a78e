/*
 * Builds and writes the console banner and the help text for the stopbridge command. Both methods
 * only write to standard output and keep no state between calls.
 */
using System;
using System.Reflection;
using Alachisoft.GardaRia.Tools.Common;

namespace Alachisoft.GardaRia.Tools.StopBridge
{
    internal sealed class AssemblyUsage
    {
        /// <summary>
        /// The banner carries the running assembly's version, so it follows whichever build is
        /// executing. When printlogo is false the string is still built but nothing is written.
        /// </summary>
        public static void PrintLogo(bool printlogo)
        {
            Assembly a = Assembly.GetExecutingAssembly();

            String logo = "Alachisoft (R) GardaRia" +
             " " + "Utility StopBridge" + ". " + "Version " + a.GetName().Version +
                "\r\nCopyright (C) Alachisoft" + " 2015. All rights reserved.";

            if (printlogo)
            {
                Console.WriteLine(logo);
                Console.WriteLine();
            }
        }

        public static void PrintUsage()
        {
            // The default port in the help text is read from the management configuration when the
            // text is printed. That is the same TCP value ApplyParameters falls back to when no
            // port is given and the service uses TCP.
            string usage = "Usage: stopbridge bridge-id(s) [option[...]]." +
                   "\r\nArgument:" +
                   "\r\n  bridge-id(s)" +
                   "\r\n    Specifies one or more id(s) of bridges registered on the server. " +
                   "\r\n    The bridge(s) with this/these id(s) is/are stoped on the server." +
                   "\r\n\r\nOption:" +
                   "\r\n  /s server-name" +
                   "\r\n    Specifies a server name where the " + "NBridge service is running." + " The default " +
                   "\r\n    is the local machine" +
                   "\r\n\r\n  /p " + "port" +
                   "\r\n    Specifies the port if the server channel is not using the default port. " +
                   "\r\n     The default management port is " + Management.BridgeConfigurationManager.GardaRiaTcpPort +
                   "\r\n  " +
                   "\r\n   /G /nologo" +
                   "\r\n    Suppresses display of the logo banner. " +
                   "\r\n" +
                   "\r\n  /?" +
                   "\r\n    Displays a detailed help screen " +
                   "\r\n";
            Console.WriteLine(usage);
        }
    }
}
