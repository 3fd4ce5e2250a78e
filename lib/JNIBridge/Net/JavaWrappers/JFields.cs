namespace Alachisoft.GardaRia.JNIBridge.Net.JavaWrappers
{
    /// <summary>
    /// A field of a Java class. The manager only keeps a list of them for a portable type, so no
    /// member is read yet.
    /// </summary>
    public class JFields
    {
    }
}
