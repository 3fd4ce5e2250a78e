using System.IO;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Config.NewDom;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.Runtime.CacheLoader;
using Xunit;

namespace Tests
{
    /// <summary>A startup loader for the tool to configure.</summary>
    public class SampleCacheLoader : ICacheLoader
    {
    }

    public class AddStartupLoaderTests
    {
        /// <summary>
        /// This is the compiled test assembly itself, so SampleCacheLoader and
        /// AddStartupLoaderTests can both be offered to the tool as loader classes.
        /// </summary>
        private static readonly string LoaderAssembly = Path.Combine(Programs.BinDir, "Tests.dll");

        private static void AssertLoader(CacheServiceHost host)
        {
            using (ICacheServer server = host.Connect())
            {
                CacheLoader loader = server.GetNewConfiguration("mycache").CacheSettings.CacheLoader;
                Assert.True(loader.Enabled);
                Assert.Equal("Tests.SampleCacheLoader", loader.Provider.ClassName);
                // Only the file name is stored, even though /a passes the full path under BinDir.
                Assert.Equal("Tests.dll", loader.Provider.FullProviderName);
                // Retries 3 and RetryInterval 10 come from the /R 3 and /i 10 switches in
                // AddLoader.
                Assert.Equal(3, loader.Retries);
                Assert.Equal(10, loader.RetryInterval);
                // "/l k1=v1$k2=v2" splits on "$" into two name=value parameters, so there are 2
                // and the second is k2 with v2.
                Assert.Equal(2, loader.Parameters.Length);
                Assert.Contains(loader.Parameters, p => p.Name == "k2" && p.ParamValue == "v2");
            }
            // The tool copies the assembly to <DataFolder>/deploy/<cache name>/.
            Assert.True(File.Exists(Path.Combine(host.DataFolder, "deploy", "mycache", "Tests.dll")));
        }

        private static Programs.Result AddLoader(CacheServiceHost host, string cache, string cls)
        {
            return Programs.Run("addstartuploader.exe", cache + " /a \"" + LoaderAssembly + "\" /c " + cls + " /R 3 /i 10 /l k1=v1$k2=v2 " + host.Switches);
        }

        [Fact]
        public void AddsLoaderToLocalCacheAndDeploysAssembly()
        {
            int port = CacheServiceHost.FreePort("127.0.0.1");
            using (CacheServiceHost host = new CacheServiceHost("127.0.0.1", port, CacheServiceHost.Config(CacheServiceHost.Cache("mycache", "local-cache", false, "127.0.0.1"))))
            {
                Programs.Result result = AddLoader(host, "mycache", "Tests.SampleCacheLoader");
                Assert.Contains("Startup Loader successfully configured.", result.Out);
                AssertLoader(host);
            }
        }

        [Fact]
        public void AddsLoaderOnEveryNodeOfClusteredCache()
        {
            int port = CacheServiceHost.FreePort("127.0.0.1", "127.0.0.2");
            string config = CacheServiceHost.Config(CacheServiceHost.Cache("mycache", "partitioned-server", false, "127.0.0.1", "127.0.0.2"));
            using (CacheServiceHost first = new CacheServiceHost("127.0.0.1", port, config))
            using (CacheServiceHost second = new CacheServiceHost("127.0.0.2", port, config))
            {
                Programs.Result result = AddLoader(first, "mycache", "Tests.SampleCacheLoader");
                // The message names the second node, so the tool configured a node other than the
                // one it was pointed at.
                Assert.Contains("Adding Startup Loader to cache 'mycache' on server '127.0.0.2:" + port + "'.", result.Out);
                AssertLoader(first);
                AssertLoader(second);
            }
        }

        [Fact]
        public void RefusesWhatItMustNotChange()
        {
            int port = CacheServiceHost.FreePort("127.0.0.1");
            string config = CacheServiceHost.Config(CacheServiceHost.Cache("mycache", "local-cache", false, "127.0.0.1"),
                CacheServiceHost.Cache("runningcache", "local-cache", true, "127.0.0.1"));
            using (CacheServiceHost host = new CacheServiceHost("127.0.0.1", port, config))
            {
                Programs.Result result = AddLoader(host, "nocache", "Tests.SampleCacheLoader");
                Assert.Contains("Error: Specified cache is not registered on the given server.", result.Err);

                result = AddLoader(host, "runningcache", "Tests.SampleCacheLoader");
                Assert.Contains("runningcache is Running on 127.0.0.1", result.Err);

                result = AddLoader(host, "mycache", "Tests.AddStartupLoaderTests");
                // This test class does not implement ICacheLoader. The tool is expected to report
                // this error on standard output, not on standard error.
                Assert.Contains("Error: Specified class does not implement ICacheStartupProvider/ICacheLoader.", result.Out);

                // The cache name is left out. The tool is expected to write the error to standard
                // error and the summary line to standard output.
                result = Programs.Run("addstartuploader.exe", "/a \"" + LoaderAssembly + "\" /c Tests.SampleCacheLoader " + host.Switches);
                Assert.Contains("Error: Cache name not specified.", result.Err);
                Assert.Contains("Unable to configure Startup Loader.", result.Out);
                Assert.DoesNotContain("successfully", result.Out);

                // After the four refusals, no loader may be stored on mycache.
                using (ICacheServer server = host.Connect())
                    Assert.Null(server.GetNewConfiguration("mycache").CacheSettings.CacheLoader);

                // The result of this first run is not checked; as in the first test, it stores the
                // loader, so the second run below is a duplicate.
                AddLoader(host, "mycache", "Tests.SampleCacheLoader");
                result = AddLoader(host, "mycache", "Tests.SampleCacheLoader");
                Assert.Contains("Error: Startup Loader with the same class is already registered.", result.Err);
            }
        }
    }
}
