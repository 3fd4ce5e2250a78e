namespace Alachisoft.GardaRia.Common
{
    /// <summary>
    /// The product the management calls of this process are made for. It is one value for the
    /// whole process, so callers set it before the calls that depend on it.
    /// </summary>
    public static class RuntimeContext
    {
        private static RtContextValue _currentContext = RtContextValue.GARDARIA;

        public static RtContextValue CurrentContext
        {
            get { return _currentContext; }
            set { _currentContext = value; }
        }

        /// <summary>
        /// The name of the current product as messages show it: "GardaRia" or "JvCache".
        /// </summary>
        public static string CurrentContextName
        {
            get { return _currentContext == RtContextValue.JVCACHE ? "JvCache" : "GardaRia"; }
        }
    }
}
