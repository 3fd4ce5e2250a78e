/*
 * Parses the command line and runs each requested operation in a fixed order: enable security,
 * disable security, add user, remove user. Each set flag gets a new task object. An error is
 * printed only when no flag was set.
 */
using System;
using Alachisoft.GardaRia.Tools.Common;
using Alachisoft.GardaRia.Config;
namespace Alachisoft.GardaRia.Tools.ConfigureCacheSecurity
{ 
    internal sealed class Root
    {
        /// <summary>
        /// Replaced by the parsed instance on every Run.
        /// </summary>
        private static ConfigureCacheSecurityParam cParam = new ConfigureCacheSecurityParam();
        public static void Run(string[] args)
        {
            // With no arguments, help is printed and the method stops before parsing.
            if (args.Length < 1)
            {
                AssemblyUsage.PrintUsage();
                return;
            }

            bool returnFlag = true;
            object arg = new ConfigureCacheSecurityParam();
            // The parser fills the object through a ref parameter, so it is passed as object and
            // cast back afterwards.
            CommandLineArgumentParser.CommandLineParser(ref arg, args);
            cParam = (ConfigureCacheSecurityParam)arg;

            if (cParam.IsUsage)
            {
                AssemblyUsage.PrintUsage();
                return;
            }

            // The flags do not exclude each other: passing /E and /A runs both, enable first.
            if (cParam.EnableSecurity)
            {
                returnFlag = false;
                EnableCacheSecurity ecs = new EnableCacheSecurity();
                ecs.EnableSecuritytask(args, cParam);
            }
            if (cParam.DisableSecurity)
            {
                returnFlag = false;
                DisableSecurity ds = new DisableSecurity();
                ds.DisableSecurityTask(args, cParam);
            }
            if (cParam.AddUser)
            {
                returnFlag = false;
                AddRemoveUsers aru = new AddRemoveUsers();
                aru.AddOrRemoveUserTask(args, OperationType.AddUser, cParam);
            }
            if (cParam.RemoveUser)
            {
                returnFlag = false;
                AddRemoveUsers aru = new AddRemoveUsers();
                aru.AddOrRemoveUserTask(args, OperationType.RemoveUser, cParam);
            }
            // Still true only when none of the four flags was set.
            if (returnFlag)
                Console.Error.WriteLine("Error: Mandatory argument(s) missing or invalid.");
        }

    }
 }
