/*
 * Prints the tool's banner and its command-line help text to standard output. PrintLogo builds a
 * banner with the executing assembly's version and writes it only when asked to. PrintUsage writes
 * one fixed block describing the four operations Root dispatches on: enable security, disable
 * security, add user and remove user. Neither method keeps state, so they can be called in any
 * order and any number of times.
 */
using System;
using Alachisoft.GardaRia.Common;



namespace Alachisoft.GardaRia.Tools.ConfigureCacheSecurity
{
    /// <summary>
    /// Holds only static helpers; Root calls PrintUsage when there are no arguments or when the
    /// parsed parameters ask for usage.
    /// </summary>
    internal sealed class AssemblyUsage
    {
                /// <summary>
        /// Print information about the utility.
        /// </summary>
        public static void PrintLogo(bool printlogo)
        {
            // Reflection on the running assembly supplies the version shown in the banner, so the
            // text follows whatever version the build stamps.
            System.Reflection.Assembly currentAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            string str = "Alachisoft (R) GardaRia Utility ConfigurCachesecurity. Version " + currentAssembly.GetName().Version + "\r\n" + "Copyright (C) Alachisoft 2015. All rights reserved.";
            // The string is built either way; a false flag only suppresses output, so callers can
            // pass a quiet switch straight through.
            if (printlogo)
            {
                Console.WriteLine(str);
                // The blank line separates the banner from whatever the tool prints next.
                Console.WriteLine();
            }
        }
        /// <summary>
        /// Writes the whole help text in one call; it reads nothing from the parsed parameters, so
        /// the output is the same whatever was passed.
        /// </summary>
        public static void PrintUsage()
        {
            #region String Usage
            // One concatenated literal holds four sections, Usage 1 to Usage 4. Each section is a
            // syntax line followed by an "Argument:" header and indented switch descriptions. Line
            // breaks are written as "\r\n", and the sections end with double breaks so they stay
            // visually apart. The text is not generated from the Argument attributes in
            // ConfigureCacheSecurityParam, so changing a switch there means editing the matching
            // lines here by hand.
            string str = "Usage 1: configurecachesecurity /E[enablesecurity] /[cacheid] cache-name  " +
                                                      "/s[servername] server-name /U[user-id] user name /P[password] password /C[domaincontroller] domain-controller [option[...]]." + 
                                                      "\r\n"+
														"Argument:" + "\r\n"+
                                                        "   /E /enablesecurity" + "\r\n"+
                                                        "    Specifies that the tool is being used for enabling security on a specific node." + "\r\n"+
                                                        "  " + "\r\n"+
                                                        "  /cache-id" + "\r\n"+
                                                        "    Specifies the target cache to enable security." + "\r\n" + "\r\n" +
                                                        "  /s[servername] server-name" + "\r\n"+
                                                        "    Specifies the server node name." + "\r\n" + "\r\n" +
                                                        "  /U[user-id] /user-name" + "\r\n"+
                                                        "    Specifies the GardaRia administrator name. " + "\r\n" + "\r\n" +
                                                        "  /P[password] /password" + "\r\n"+
                                                        "    Specifies the GardaRia administrator password." + "\r\n" + "\r\n" +
                                                        "  /C[domaincontroller] /domain-controller" + "\r\n"+
                                                        "    Specifies the domain controller." + "\r\n" +
                                                      "\r\n\r\n" +
                                                      "Usage 2: configurecachesecurity /D[disablesecurity] /[cacheid] cache-name " +
                                                      "/s[servername] server-name /U[userid] user-name /P[password] password /C[domaincontroller] domain-controller" + "\r\n"+
														"Argument:" + "\r\n"+
                                                        "  /D[disablesecurity]" + "\r\n"+
                                                        "    Specifies that the tool is being used for disabling security on a specific node." + "\r\n" + "\r\n" +
                                                        "  /cache-name" + "\r\n"+
                                                        "    Specifies the target cache to enable security.  " + "\r\n" + "\r\n" +
                                                        "  /s /server-name" + "\r\n"+
                                                        "    Specifies the server node name." + "\r\n" + "\r\n" +
                                                        "  /U /user-name" + "\r\n"+
                                                        "    Specifies the GardaRia administrator name. " + "\r\n" + "\r\n" +
                                                        "  /P /password" + "\r\n"+
                                                        "    Specifies the GardaRia administrator password." + "\r\n" + "\r\n" +
                                                        "  /C   /domain-controller" + "\r\n"+
                                                        "    Specifies the domain controller." + "\r\n" +
                                                      "\r\n\r\n" +
                                                      "Usage 3: configurecachesecurity /A[adduser] /[cacheid] cache-name " +
                                                      "/n[newusername] new-user /s[servername] server-name /U[userid] user-name /P[password] password /C[domaincontroller] domain-controller" + "\r\n"+
														"Argument:" + "\r\n"+
                                                        "  /A[adduser]" + "\r\n"+
                                                        "    Specifies that the tool is being used for adding a user in Cache administrator's list." + "\r\n" + "\r\n" +
                                                        "   /cache-name" + "\r\n"+
                                                        "    Specifies the cache name for which a user is being added." + "\r\n"+
                                                        "  " + "\r\n"+
                                                        "  /N[newusername] /new-user" + "\r\n"+
                                                        "    Specifies the user name to add." + "\r\n" + "\r\n" +
                                                        "  /s[servername] /server-name" + "\r\n"+
                                                        "    Specifies the server node name." + "\r\n" + "\r\n" +
                                                        "  /U[userid] /user-name" + "\r\n"+
                                                        "    Specifies the GardaRia administrator name." + "\r\n" + "\r\n" +
                                                        "  /P[password] /password" + "\r\n"+
                                                        "    Specifies the GardaRia administrator password." + "\r\n" + "\r\n" +
                                                        "  /C[domaincontroller] /domain-controller" + "\r\n"+
                                                        "    Specifies the domain controller." + "\r\n"+
                                                      "\r\n" +
                                                      "Usage 4: configurecachesecurity /R[removeuser] /[cacheid] cache-name " +
                                                      "/d[deleteuser] user-to-delete /s[servername] server-name /U[username] user-name /P[password] password /C[domaincontroller] domain-controller" + "\r\n"+
														"Argument:" + "\r\n"+
                                                        "  /R[removeuser]        " + "\r\n"+
                                                        "    Specifies that the tool is being used for removing a user from Cache administrator's list." + "\r\n" + "\r\n" +
                                                        "   /cache-name" + "\r\n"+
                                                        "    Specifies the cache name for which a user is being removed." + "\r\n"+
                                                        "  " + "\r\n"+
                                                        "  /d[deleteuser] /user-to-delete" + "\r\n"+
                                                        "    Specifies the existing user which is now being deleted or removed from GardaRia node administrators." + "\r\n" + "\r\n" +
                                                        "  /s[servername] /server-name" + "\r\n"+
                                                        "    Specifies the server node name." + "\r\n" + "\r\n" +
                                                        "  /U[userid] /user-name" + "\r\n"+
                                                        "    Specifies the domain user Id." + "\r\n" + "\r\n" +
                                                        "  /P[password] /password" + "\r\n"+
                                                        "    Specifies the password against the user name." + "\r\n" + "\r\n" +
                                                        "  /C[domaincontroller] /domain-controller" + "\r\n"+
                                                        "    Specifies the domain controller." + "\r\n"+
                                                      "\r\n\r\n";
             #endregion
            // WriteLine adds one more line break after the trailing "\r\n\r\n", so a blank gap
            // follows the help text.
            Console.WriteLine(str);
        }

    }
}
