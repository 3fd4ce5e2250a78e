namespace Alachisoft.GardaRia.Common.Util
{
    /// <summary>
    /// The language a browsed type is written in. The manager only carries it with a type, so no
    /// language is named yet.
    /// </summary>
    public enum LanguageContext
    {
    }
}
