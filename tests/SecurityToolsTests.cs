/*
 * Runs the configurenodesecurity and configurecachesecurity command-line tools through
 * Programs.Run and checks what they print to standard output and standard error. One test starts a
 * CacheServiceHost on a loopback address, seeded with a security.ncconf that names one
 * administrator, and reads the node's state back through a connected ICacheServer after each tool
 * run. The other test starts no host and checks only the tools' argument errors and their refusal
 * of an account that cannot be verified.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Alachisoft.GardaRia.Management;
using Xunit;

namespace Tests
{
    public class SecurityToolsTests
    {
        private const string Administrators = "<configuration><node-security enabled=\"False\"><administrator name=\"admin\" password=\"secret\"/></node-security></configuration>";

        /// <summary>
        /// A loopback address where the default port 8250 is free, so that only the port given with
        /// /p reaches the service there.
        /// </summary>
        private static string NodeWithFreeDefaultPort()
        {
            for (int i = 20; ; i++)
            {
                string address = "127.0.0." + i;
                try
                {
                    TcpListener probe = new TcpListener(IPAddress.Parse(address), 8250);
                    probe.Start();
                    // The probe is stopped at once so the port is free again; all that matters is
                    // that the bind worked.
                    probe.Stop();
                    return address;
                }
                catch (SocketException)
                {
                }
            }
        }

        [Fact]
        public void EnablesThenDisablesNodeSecurityForAnAdministratorOnly()
        {
            string node = NodeWithFreeDefaultPort();
            // The host listens on some other free port of that address, and its security file
            // starts with security disabled.
            using (CacheServiceHost host = new CacheServiceHost(node, CacheServiceHost.FreePort(node), new Dictionary<string, string> { { "security.ncconf", Administrators } }))
            using (ICacheServer server = host.Connect())
            {
                string nodeSwitches = "/n " + node + " /p " + host.Port;
                // A wrong password must give the permission error and leave security off, as the
                // server itself reports.
                Programs.Result result = Programs.Run("configurenodesecurity.exe", "/E " + nodeSwitches + " /a admin /P wrong");
                Assert.Contains("Error: You do not have sufficient permissions to perform this operation.", result.Err);
                Assert.False(server.IsSecurityEnabled());

                result = Programs.Run("configurenodesecurity.exe", "/E " + nodeSwitches + " /a admin /P secret");
                Assert.Contains("Info: Node security successfully enabled.", result.Out);
                Assert.True(server.IsSecurityEnabled());

                // Disabling names the administrator with /U and also passes /C, unlike enabling,
                // which uses /a.
                result = Programs.Run("configurenodesecurity.exe", "/D " + nodeSwitches + " /U admin /P secret /C dc");
                Assert.Contains("Info: Node security successfully disabled.", result.Out);
                Assert.False(server.IsSecurityEnabled());
            }
        }

        [Fact]
        public void RefusesMissingArgumentsAndUnverifiedUsers()
        {
            // With no arguments at all, the usage text goes to standard output rather than to the
            // error stream.
            Assert.Contains("Usage", Programs.Run("configurecachesecurity.exe", "").Out);
            Assert.Contains("Error: Mandatory argument(s) missing or invalid.", Programs.Run("configurecachesecurity.exe", "mycache /s node").Err);
            Assert.Contains("Error: Server name not specified.", Programs.Run("configurecachesecurity.exe", "/E mycache /U admin /P secret /C dc").Err);
            Assert.Contains("Error: User name to remove not specified.", Programs.Run("configurecachesecurity.exe", "/R mycache /s node /U admin /P secret /C dc").Err);
            Assert.Contains("Error: Node name not specified.", Programs.Run("configurenodesecurity.exe", "/E /a admin /P secret").Err);
            Assert.Contains("Error: New user name not specified.", Programs.Run("configurenodesecurity.exe", "/A /n node /U admin /P secret /C dc").Err);

            // The directory check comes before any server is contacted: the account cannot be
            // verified here, so both tools refuse.
            Programs.Result result = Programs.Run("configurecachesecurity.exe", "/A mycache /N bob /s node /U admin /P secret /C dc");
            // For the cache tool, only the error prefix and the absence of any Info line are
            // checked.
            Assert.StartsWith("Error: ", result.Err);
            Assert.DoesNotContain("Info:", result.Out);
            result = Programs.Run("configurenodesecurity.exe", "/A /N bob /n node /U admin /P secret /C dc");
            Assert.Contains("Error: You do not have sufficient permissions to perform this operation.", result.Err);
        }
    }
}
