namespace Alachisoft.GardaRia.Common.Logger
{
    /// <summary>
    /// The product's logs; each is written to a file of its own name.
    /// </summary>
    public enum LoggerNames
    {
        ManagementServerLogs
    }
}
