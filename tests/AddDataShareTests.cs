using System.IO;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Management;
using Xunit;

namespace Tests
{
    public class AddDataShareTests
    {
        /// <summary>A data-sharing file of two types, each with two classes.</summary>
        private static string DataSharingFile(string extension, string secondClassAttribute)
        {
            // The second class of the second type takes its attribute from secondClassAttribute:
            // "name=\"orderId\"" gives a named attribute, and "type=\"int\"" gives one with no
            // name, which the tool must reject as class 2 of type 2. The extension picks the
            // suffix, so one writer serves both the .xml and .ncconf cases.
            string path = Path.Combine(Programs.TempDir(), "datasharing" + extension);
            File.WriteAllText(path, "<configuration><data-sharing>" +
                "<type><attribute-list><attribute name=\"CustomerID\"/></attribute-list>" +
                "<class><attribute name=\"CustomerID\"/></class><class><attribute name=\"customerId\"/></class></type>" +
                "<type><attribute-list><attribute name=\"OrderID\"/></attribute-list>" +
                "<class><attribute name=\"OrderID\"/></class><class><attribute " + secondClassAttribute + "/></class></type>" +
                "</data-sharing></configuration>");
            return path;
        }

        private static Programs.Result AddDataShare(CacheServiceHost host, string cache, string file)
        {
            // The file path is quoted so that a temp path with spaces stays one argument.
            // host.Switches is appended last.
            return Programs.Run("adddatashare.exe", cache + " /T \"" + file + "\" " + host.Switches);
        }

        private static DataSharing DataSharingOf(CacheServiceHost host, string cache)
        {
            // Each read opens and disposes its own connection, so a check always sees what the
            // service has stored, not an earlier copy.
            using (ICacheServer server = host.Connect())
                return server.GetNewConfiguration(cache).CacheSettings.DataSharing;
        }

        private static void AssertTypes(CacheServiceHost host)
        {
            DataSharing dataSharing = DataSharingOf(host, "mycache");
            Assert.Equal(2, dataSharing.TypesList.Count);
            Assert.Equal("CustomerID", dataSharing.TypesList[0].AttributeList.PortableAttributes[0].Name);
            // The second class of the second type must read "orderId", the value DataSharingFile
            // wrote. This shows the later classes come through in order and with their case kept.
            Assert.Equal("orderId", dataSharing.TypesList[1].PortableClassList[1].PortableAttributes[0].Name);
        }

        [Fact]
        public void AddsTypesToLocalCache()
        {
            int port = CacheServiceHost.FreePort("127.0.0.1");
            // The third argument of Cache is false here. In the refusal test it is true only for
            // runningcache, which the tool is then expected to find running.
            using (CacheServiceHost host = new CacheServiceHost("127.0.0.1", port, CacheServiceHost.Config(CacheServiceHost.Cache("mycache", "local-cache", false, "127.0.0.1"))))
            {
                Programs.Result result = AddDataShare(host, "mycache", DataSharingFile(".xml", "name=\"orderId\""));
                Assert.Contains("Adding Data Sharing classes on cache 'mycache' on server '127.0.0.1:" + port + "'.", result.Out);
                Assert.Contains("Data Sharing classes added from configuration.", result.Out);
                AssertTypes(host);
            }
        }

        [Fact]
        public void AddsTypesOnEveryNodeOfClusteredCache()
        {
            // Both hosts bind the same port on different addresses, so the port must be free on
            // both.
            int port = CacheServiceHost.FreePort("127.0.0.1", "127.0.0.2");
            string config = CacheServiceHost.Config(CacheServiceHost.Cache("mycache", "replicated-server", false, "127.0.0.1", "127.0.0.2"));
            using (CacheServiceHost first = new CacheServiceHost("127.0.0.1", port, config))
            using (CacheServiceHost second = new CacheServiceHost("127.0.0.2", port, config))
            {
                Programs.Result result = AddDataShare(first, "mycache", DataSharingFile(".ncconf", "name=\"orderId\""));
                Assert.Contains("Adding Data Sharing on cache 'mycache' on server '127.0.0.2:" + port + "'.", result.Out);
                Assert.Contains("Data Sharing classes added from configuration.", result.Out);
                AssertTypes(first);
                // Each node is read through its own connection, so a change written only to the
                // first node would fail here.
                AssertTypes(second);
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
                string file = DataSharingFile(".xml", "name=\"orderId\"");
                // The content is valid, and only the .txt suffix differs, so the suffix alone must
                // cause the refusal.
                Programs.Result result = AddDataShare(host, "mycache", Path.ChangeExtension(file, ".txt"));
                Assert.Contains("Wrong file format. Only .ncconf and .xml is supported.", result.Err);

                result = AddDataShare(host, "runningcache", file);
                Assert.Contains("runningcache is Running on 127.0.0.1", result.Err);

                result = AddDataShare(host, "nocache", file);
                Assert.Contains("Specified cache is not registered on the given server.", result.Err);

                result = AddDataShare(host, "mycache", DataSharingFile(".xml", "type=\"int\""));
                // The location counts from 1: the nameless attribute sits in the second class of
                // the second type, in the only data-sharing section.
                Assert.Contains("Invalid data sharing configuration: an attribute in class 2 of type 2 of data-sharing section 1 has no name.", result.Err);
                Assert.DoesNotContain("added", result.Out);

                // None of the four failed runs may write anything, including the run against the
                // running cache.
                Assert.Null(DataSharingOf(host, "mycache"));
                Assert.Null(DataSharingOf(host, "runningcache"));
            }
        }
    }
}
