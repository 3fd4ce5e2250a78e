/*
 * Entry point that passes the raw command-line arguments to Root.Run.
 */
namespace Alachisoft.GardaRia.Tools.ConfigureNodeSecurity
{
    class Program
    {
        static void Main(string[] args)
        {
            Root.Run(args);
        }
    }
}
