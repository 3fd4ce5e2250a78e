/*
 * Checks that RegHelper stores values under a subkey of its root key and reads them back, one at a
 * time or as hashtables. Missing values and missing keys must read back as null, and hashtable
 * reads must keep the entries of names that are not stored. Dispose deletes the test's key tree
 * with throwOnMissing set to false, so it does not fail when a test wrote nothing.
 */
using System;
using System.Collections;
using Alachisoft.GardaRia.Common;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>
    /// RegHelper keeps the manager's settings under HKEY_CURRENT_USER (under Mono, ~/.mono/registry);
    /// each test works in a key of its own and deletes it.
    /// </summary>
    public class RegHelperTests : IDisposable
    {
        /// <summary>
        /// A new GUID gives each test its own subkey under RegHelper.ROOT_KEY.
        /// </summary>
        private readonly string _key = RegHelper.ROOT_KEY + @"\Test-" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(_key, false);
        }

        [Fact]
        public void ValuesComeBackAsStored()
        {
            RegHelper.SetRegValue(_key, "ShowDialog", false.ToString(), 0);
            // The port is written as an unsigned 64-bit number and read back below as the string
            // "8250".
            RegHelper.SetRegValue(_key, "GardaRiaTcp.Port", Convert.ToUInt64("8250"));

            Assert.False(Convert.ToBoolean(RegHelper.GetRegValue(_key, "ShowDialog", 0)));
            Assert.Equal("8250", RegHelper.GetRegValue(_key, "GardaRiaTcp.Port", (short)0));
            // A missing value and a missing key both read back as null.
            Assert.Null(RegHelper.GetRegValue(_key, "File1", 0));
            Assert.Null(RegHelper.GetRegValue(_key + @"\Missing", "email", 0));
        }

        [Fact]
        public void TablesReadBackOnlyWhatIsStored()
        {
            Hashtable written = new Hashtable();
            written["ShowCount"] = true;
            written["ShowHits"] = false;
            RegHelper.SetRegValues(_key, written);

            Hashtable flags = new Hashtable();
            flags["ShowMisses"] = true;
            // The read adds every stored flag to the table, ShowCount and ShowHits included, and
            // leaves ShowMisses, which is not stored, at its true.
            RegHelper.GetBooleanRegValues(_key, flags);
            Assert.Equal(true, flags["ShowCount"]);
            Assert.Equal(false, flags["ShowHits"]);
            Assert.Equal(true, flags["ShowMisses"]);

            Hashtable usage = new Hashtable();
            usage["AppRunCount"] = 0;
            usage["NumCache"] = 0;
            // Only AppRunCount is stored under Usage, so it reads back as 3 while NumCache keeps
            // its 0.
            RegHelper.SetRegValues(_key + @"\Usage", new Hashtable { { "AppRunCount", 3 } }, 0);
            RegHelper.GetRegValues(_key + @"\Usage", usage);
            Assert.Equal(3, usage["AppRunCount"]);
            Assert.Equal(0, usage["NumCache"]);
        }
    }
}
