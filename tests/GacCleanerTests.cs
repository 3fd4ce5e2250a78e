/*
 * Runs gaccleaner.exe against a temporary Mono registry folder and a temporary windir, both built
 * before the run so the test owns every path the program touches. It then checks that the two key
 * folders under the product path and the matching GAC_MSIL assembly folder were deleted, while an
 * unrelated assembly folder was left in place.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Tests
{
    public class GacCleanerTests
    {
        [Fact]
        public void RemovesProductKeysAndAssemblyFoldersOnly()
        {
            string registry = Programs.TempDir();
            string windir = Programs.TempDir();
            // Mono keeps HKLM as folders under MONO_REGISTRY_PATH/LocalMachine, one per key, in lower case.
            string product = Path.Combine(registry, "LocalMachine", "software", "alachisoft", "gardaria");
            Directory.CreateDirectory(Path.Combine(product, "gardaria manager"));
            Directory.CreateDirectory(Path.Combine(product, "ncmonitor"));
            string gac = Path.Combine(windir, "assembly", "GAC_MSIL");
            Directory.CreateDirectory(Path.Combine(gac, "Alachisoft.GardaRia.Something", "1.0"));
            Directory.CreateDirectory(Path.Combine(gac, "Unrelated.Assembly"));

            // The two environment variables point the program at the temporary folders instead of
            // the machine's own registry and Windows folder.
            Programs.Result result = Programs.Run("gaccleaner.exe", "", new Dictionary<string, string>
            {
                { "MONO_REGISTRY_PATH", registry }, { "windir", windir }
            });

            Assert.Equal(0, result.ExitCode);
            // result.ToString() is passed as the failure message, so a failed run shows whatever
            // the result reports.
            Assert.False(Directory.Exists(Path.Combine(product, "gardaria manager")), result.ToString());
            Assert.False(Directory.Exists(Path.Combine(product, "ncmonitor")));
            Assert.False(Directory.Exists(Path.Combine(gac, "Alachisoft.GardaRia.Something")));
            // The unrelated folder must survive, which shows the program removes only the matching
            // assembly folders rather than emptying GAC_MSIL.
            Assert.True(Directory.Exists(Path.Combine(gac, "Unrelated.Assembly")));
        }
    }
}
