/*
 * Prints the tool's console banner and its help text. PrintLogo takes its version number from the
 * running assembly and prints the banner only when asked. PrintUsage prints one fixed block that
 * lists the cache name and every switch the tool accepts.
 */
using System;
using System.Reflection;

using Alachisoft.GardaRia.Tools.Common;

namespace Alachisoft.GardaRia.Tools.AddStartupLoader
{
    internal sealed class AssemblyUsage
    {
        /// <summary>
        /// Builds the banner every time but writes it only when printlogo is true. The blank line
        /// after it separates the banner from the output that follows.
        /// </summary>
        public static void PrintLogo(bool printlogo)
        {
            Assembly thisAssem = Assembly.GetExecutingAssembly();
            string logo = "Alachisoft (R) GardaRia Utility AddStartupLoader. Version " + thisAssem.GetName().Version + "\r\n" +
                "Copyright (C) Alachisoft 2015. All rights reserved.";
            if (printlogo)
            {
                Console.WriteLine(logo);
                Console.WriteLine();
            }
        }

        /// <summary>
        /// Writes the whole help text in one Console.WriteLine call. Run calls it after PrintLogo
        /// when the usage switch is parsed, and then returns without touching any server.
        /// </summary>
        public static void PrintUsage()
        {
            // The cache name has no switch of its own. The lines up to "Optional:" cover the
            // values that ValidateParameters in ConfigureStartupLoaderTool requires: cache name,
            // assembly path and class.
            string Usage =
                "Usage: addstartuploader  [option[...]].\r\n" +
                "\r\n" +
                " cache-name\r\n" +
                "    Specifies the name of the cache for which cache loader will be configured. \r\n" +
                "\r\n" +
                " /a /assembly-path\r\n" +
                "    Specifies the path of the assembly which will be configured as a startup loader. \r\n" +
                "\r\n" +
                " /c /class\r\n" +
                "    Specifies the fully qualified class from the startup loader which implements ICacheLoader/ICacheStartupProvider. \r\n" +
                "\r\n" +
                "Optional:\r\n" +
                "\r\n" +
                " /l /parameter-list\r\n" +
                "    Specifies the list of the parameters passed to the cache loader e.g key1=value1$key2=value2...\r\n" +
                "\r\n" +
                " /s /server\r\n" +
                "    Specifies the GardaRia server name/ip.\r\n" +
                "\r\n" +
                " /p /port\r\n" +
                "    Specifies the port on which GardaRia server is listening.\r\n" +
                "\r\n" +
                " /d /no-depoly\r\n" +
                "    Specify if no assembly should be deployed.\r\n" +
                "\r\n" +
                " /D /dep-asm-path\r\n" +
                "    Specifies the dependant assembly folder/path\r\n" +
                "\r\n" +
                " /R /retries\r\n"+
                "    Specifies number of retries for loading data in cache.\r\n "+
                "\r\n"+
                " /i /retry-interval\r\n" +
                "    Specifies the retry interval for loading data in cache.\r\n" +
                "\r\n" +
                " /U user-id\r\n" +
                "     Specifies the user-id used to authorize the user for this operation.\r\n" +
                "     It is required in case security is enabled on Cache Server. \r\n" +
                "     This user-id must be the active directory user-id prefixed with \r\n" +
                "     the domain name." + "\r\n" +
                "\r\n" +
                " /P password\r\n" +
                "     Specifies the password of the user that is used to authorize the \r\n" +
                "     user for this operation.It is required in case security is \r\n"+
                "     enabled on Cache Server. This password must be the same as the \r\n"+
                "     active directory user password.\r\n" +
                "\r\n" +
                " /G /nologo\r\n" +
                "    Suppresses display of the logo banner.\r\n" +
                "\r\n" +
                "  /?\r\n" +
                "    Displays a detailed help screen \r\n" ;
            // WriteLine adds one more line break after the text, which already ends in "\r\n", so
            // the output ends with a blank line.
            Console.WriteLine(Usage);
        }
    }
}
