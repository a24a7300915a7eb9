/*
 * Sends an info record, a warning formatted from two args, and an error carrying a caught
 * exception to the logger from GetInstance.
 */
using System;
using LantaZo.Logging;

class Program
{
    static void Main()
    {
        Logger logger = Logger.GetInstance();
        logger.Info("Example started");
        logger.Warn("Disk {0} is {1}% full", new object[] { "C:", 91 });
        try
        {
            throw new InvalidOperationException("Settings file not found");
        }
        catch (Exception exception)
        {
            logger.Error("Could not load the settings", exception);
        }
    }
}
