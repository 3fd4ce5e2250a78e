namespace Alachisoft.GardaRia.Common
{
    /// <summary>
    /// The product a management call is made for: the GardaRia cache service or the JvCache one.
    /// </summary>
    public enum RtContextValue
    {
        GARDARIA,
        JVCACHE
    }
}
