namespace Alachisoft.GardaRia.Common.Util
{
    /// <summary>
    /// The provider languages this installation handles. The manager reads .NET assemblies and
    /// Java archives itself, so both are always available.
    /// </summary>
    public static class AuthenticateFeature
    {
        public static bool IsDotNetEnabled
        {
            get { return true; }
        }

        public static bool IsJavaEnabled
        {
            get { return true; }
        }
    }
}
