namespace Alachisoft.GardaRia.NCMonitor.Util
{
    internal static class HelperFunctions
    {
        /// <summary>
        /// The object of the monitor's resources with the given name, such as an icon the toolbox
        /// options name; null when there is none.
        /// </summary>
        public static object GetFromResource(string name)
        {
            return Properties.Resources.ResourceManager.GetObject(name, Properties.Resources.Culture);
        }
    }
}
