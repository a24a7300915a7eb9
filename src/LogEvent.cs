using System;
using LantaZo.Logging;

#region LogEvent
internal sealed partial class LogEvent
{
    /// <summary>
    /// Stores what the caller passed and takes the event's time. The args array is kept as given,
    /// not copied.
    /// </summary>
    public LogEvent(Level level, string message, object[] args, Exception exception)
    {
        this.level = level;
        this.message = message;
        this.args = args;
        this.exception = exception;
        this.eventTime = DateTime.Now;
    }
    public Level Level
    {
        get
        {
            return this.level;
        }
    }
    public DateTime EventTime
    {
        get
        {
            return this.eventTime;
        }
    }
    public Exception Exception
    {
        get
        {
            return this.exception;
        }
    }
    /// <summary>
    /// The args are put into the message when it is made, so they show their state at that time.
    /// </summary>
    public string GetMessage()
    {
        if (this.args != null)
        {
            return string.Format(this.message, this.args);
        }
        return this.message;
    }
}
#endregion
