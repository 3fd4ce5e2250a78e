/*
 * Entry point; it passes the raw command-line arguments straight to Root.Run.
 */
using Alachisoft.GardaRia.Tools.Common;

namespace Alachisoft.GardaRia.Tools.ConfigureCacheSecurity
{
    class Program
    {
        static void Main(string[] args)
        {
            Root.Run(args);
        }
    }
}
