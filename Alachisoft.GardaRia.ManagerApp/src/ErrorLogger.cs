using System;
using Alachisoft.GardaRia.Common.Logger;
using Alachisoft.GardaRia.ManagerApp.Utility;

/// <summary>
/// Writes exception text to the management server log, creating the logger lazily on the first
/// write.
/// </summary>
public class ErrorLogger
{
    private static string FILE_NAME = "Log.txt";

    private static string DIRECTORY_PATH = Alachisoft.GardaRia.Common.AppUtil.InstallDir + "log-files\\NCManager Logs\\";

    /// <summary>
    /// Composed once when the type is initialized, so setting FileName or DirectoryPath later does
    /// not change FilePath.
    /// </summary>
    private static string FILE_PATH = DIRECTORY_PATH + FILE_NAME;
    
    private static object lockObject = new object();

    private static bool loggerInitialized = false;

    private static GardaRiaLogger gardariaLogger = new GardaRiaLogger();

    /// <summary>
    /// On failure the user sees an error box and the flag stays false, so the next WriteToLog tries
    /// again.
    /// </summary>
    private static void InitializeLogger()
    {
        try
        {
            gardariaLogger.Initialize(LoggerNames.ManagementServerLogs);

            loggerInitialized = true;
        }
        catch (Exception ex)
        {
            UIShell.ErrorBox(null, "Unable to log error due to following exception : " + ex.Message);

            loggerInitialized = false;
        }
    }

    public string FileName
    {
        get { return FILE_NAME; }
        set { FILE_NAME = value; }
    }

    public string DirectoryPath
    {
        get { return DIRECTORY_PATH; }
        set { DIRECTORY_PATH = value; }
    }

    public string FilePath
    {
        get { return FILE_PATH; }
        set { FILE_PATH = value; }
    }

    public static void WriteToLog(object exception)
    {
        if (!loggerInitialized)
            InitializeLogger();

        if (loggerInitialized)
        {
            // A null argument is dropped only after the logger is initialized. Any non-null
            // argument must be an Exception, since the cast sits outside the try.
            if (exception == null) return;

            Exception exc = (Exception)exception;
            try
            {
                gardariaLogger.Error(exc.ToString());
            }
            catch (Exception)
            {
            }
            finally
            { }
        }
    }
}
