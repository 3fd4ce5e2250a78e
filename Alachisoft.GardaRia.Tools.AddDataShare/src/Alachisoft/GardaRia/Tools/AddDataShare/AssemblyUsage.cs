/*
 * Prints the tool's banner and help text to standard output. Run calls PrintLogo both on the usage
 * path and after validation succeeds, and calls PrintUsage only when usage is requested.
 */
using System;
using System.Reflection;

namespace Alachisoft.GardaRia.Tools.AddDataShare
{
    /// <summary>
    /// Encapsulation of the logo banner and the usage banner.
    /// </summary>
    ///
    internal sealed class AssemblyUsage
    {
        /// <summary>
        /// Print the logo for this tool.
        /// </summary>
        public static void PrintLogo(bool printlogo)
        {
            // The version shown in the banner is read from the executing assembly's metadata, so
            // it follows that assembly's version attribute.
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            String Logo = "Alachisoft (R) GardaRia Utility AddDataShare. " +
                          "Version " + executingAssembly.GetName().Version +
                          "\r\nCopyright (C) Alachisoft 2015. " +
                          "All rights reserved.";
            // The banner string is always built, but nothing is written when printlogo is false,
            // which happens when the logo is suppressed with the nologo switch.
            if (printlogo)
            {
                Console.WriteLine(Logo);
                Console.WriteLine();
            }
        }

        /// <summary>
        /// Print the usage message for this tool on the console.
        /// </summary>
        public static void PrintUsage()
        {
            // The cache name is positional. The /T, /s and /p entries correspond to the
            // ArgumentAttribute switches declared on AddDataShareParam, so renaming one of those
            // switches needs a matching change in this text.
            String Usage =
                "Usage: adddatashare [option[...]].\r\n" +
                "\r\n" +
                " cache-name\r\n" + 
                "    Specifies the name of the cache for which backing source will be configured. \r\n" +
                "\r\n" +
                "  /T path\r\n" +
                "    Specifies the path of the cache source config which will be configured. \r\n" +

                "\r\n" +
                "Optional:\r\n" +
                "\r\n" +  
                "  /s /server\r\n" +
                "    Specifies the GardaRia server name/ip.\r\n" +
                "\r\n" +
                "  /p /port\r\n" +
                "    Specifies the port on which GardaRia server is listening.\r\n" +
                "\r\n" +
                "  /G /nologo\r\n" +
                "    Suppresses display of the logo banner. \r\n" +
                "\r\n" +
                " /U /user-id\r\n" +
                "     Specifies the user-id used to authorize the user for this operation.\r\n" +
                "     It is required in case security is enabled on Cache Server. \r\n" +
                "     This user-id must be the active directory user-id prefixed with \r\n" +
                "     the domain name.\r\n" +
                "\r\n" +
                " /P /password\r\n" +
                "     Specifies the password of the user that is used to authorize the \r\n" +
                "     user for this operation.It is required in case security is \r\n" +
                "     enabled on Cache Server. This password must be the same as the \r\n" +
                "     active directory user password.\r\n" +
                "\r\n" + 
                "  /?\r\n" +
                "    Displays a detailed help screen \r\n";

            // The whole help text is written with a single call, followed by one extra blank line
            // from WriteLine.
            Console.WriteLine(Usage);
        }

    }
}
