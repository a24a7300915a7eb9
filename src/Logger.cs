using System;
using System.IO;
using LantaZo.Logging;

#region LogEvent
internal sealed partial class LogEvent
{
    private Exception exception;
    private Level level;
    private string message;
    private object[] args;
    private System.Diagnostics.StackTrace stackTrace;
    private DateTime eventTime;
    private int textLength;
    /// <summary>
    /// The text uses the Level property and GetMessage, not the raw fields, so it shows whatever
    /// those members produce.
    /// </summary>
    public override string ToString() {
        return string.Format("Log Event: Level={0}  Message='{1}'", Level,GetMessage());
    }
}
#endregion

#region LogWriter

internal sealed partial class LogWriter
{
    private Logger					logger;
	private string					path;
	private System.Version			version;
    private readonly object syncObject = new object();
	/// <summary>
	/// The constructor only stores the logger and the target folder. It does not create the folder
	/// or open a file here.
	/// </summary>
	public LogWriter(Logger logger, string path)
	{
		this.logger = logger;
		this.path = path;
		// The version is fixed at 1.0 for every writer, whatever assembly is running.
		AppVersion = new System.Version("1.0");
	}
}
#endregion


internal static class LoggingAssemblies
{
    //в этом проекте он не нужен.
    private readonly static System.Type declaringType = typeof(Logger);
    /// <summary>
    /// These are read once, when the type is first used. Logger's assembly is taken from
    /// typeof(Logger), so it follows wherever Logger is compiled.
    /// </summary>
    private readonly static System.Reflection.Assembly declaringAssembly = declaringType.Assembly;
    private readonly static System.Reflection.Assembly mscorlibAssembly = typeof(string).Assembly;
    private readonly static System.Reflection.Assembly debugAssembly = typeof(System.Diagnostics.Debug).Assembly;

}

namespace LantaZo.Logging
{
    /// <summary>
    /// Определяет уровень критичности сообщений.
    /// </summary>
    public enum Level { Error, Warn, Info };


    /// <summary>
    /// Логирование всех событий.
    /// </summary>
    /// <remarks>
    /// Класс, осуществляющий логирование всех событий.
    /// </remarks>
    public class Logger 
    {
        #region Logger

        LogWriter logWriter;

        #region Error enabled
        private bool logErrorEvents;
        internal bool ErrorEnabled
        {
            get
            {
                return this.logErrorEvents;
            }
            set
            {
                logErrorEvents = value;
            }
        }
        #endregion
        #region Log Info Events
        private bool logInfoEvents;
        internal bool InfoEnabled
        {
            get
            {
                return this.logInfoEvents;
            }
            set
            {
                logInfoEvents = value;
            }
        }
        #endregion
        #region Log Warn Events
        private bool logWarnEvents;
        internal bool WarnEnabled
        {
            get
            {
                return this.logWarnEvents;
            }
            set
            {
                logWarnEvents = value;
            }
        }
        #endregion
        #region Date Format
        private string dateFormat;
        internal string DatePattern
        {
            get
            {
                return this.dateFormat;
            }
            set
            {
                dateFormat = value;
            }
        }
        #endregion
        #region Log file size
        private int logFileSize;
        /// <summary>
        /// The setter does no range check, so 0 or a negative size is stored as given.
        /// </summary>
        internal int MaxFileSize
        {
            get
            {
                return this.logFileSize;
            }
            set
            {
                logFileSize = value;
            }
        }
        #endregion
        #region Max file count
        private int maxFileCount;
        internal int MaxFileCount
        {
            get
            {
                return this.maxFileCount;
            }
            set
            {
                maxFileCount = value;
            }
        }
        #endregion


        /// <summary>
        /// The single instance is built during type initialization, so the constructor runs once
        /// per AppDomain before the first GetInstance call returns. Every caller shares the same
        /// level switches and the same writer.
        /// </summary>
        private static readonly Logger instance = new Logger();
        public static Logger GetInstance() { return instance; }
        private Logger()
        {
            // All three levels start switched on, so every message is logged until a caller turns
            // a level off.
            ErrorEnabled = true;
            InfoEnabled = true;
            WarnEnabled = true;

            // The writer receives this logger before DatePattern, MaxFileSize and MaxFileCount are
            // assigned below. Anything the LogWriter constructor reads from the logger sees null
            // and 0 for those, not the configured values. Keep that in mind before reordering
            // these steps.
            logWriter = new LogWriter(
                this,
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"LantaZo\Logs")
                );

            // With year, month and day in this order and zero-padded, dated names sort
            // alphabetically in calendar order.
            DatePattern = "yyyy-MM-dd";
            // 1024000 bytes is 1000 × 1024, which is 1000 KiB. It is slightly less than 1 MiB
            // (1048576 bytes).
            MaxFileSize = 1024000;
            MaxFileCount = 1000;
        }
        #endregion
        #region Public Methods

        #region Error
        /// <summary>
        /// Регистрация сообщения об ошибке.
        /// </summary>
        /// <param name="message">Сообщения об ошибке.</param>
        public void Error(string message)
        {
            // The switch is read without locking. A change made on another thread applies from the
            // next call that reads it, and a call already past this test still logs.
            if (ErrorEnabled)
            {
                Log(Level.Error, message, null, null);
            }
        }
        /// <summary>
        /// Регистрация сообщения об ошибке, вызванной исключением.
        /// </summary>
        /// <param name="message">Сообщения об ошибке.</param>
        /// <param name="exception">Исключительная ситуация.</param>
        public void Error(string message, Exception exception)
        {
            if (ErrorEnabled)
            {
                // The exception is passed through unchanged. A null exception is the same as
                // calling the overload without one.
                Log(Level.Error, message, null, exception);
            }
        }
        /// <summary>
        /// Регистрация сообщения об ошибке с данными.
        /// </summary>
        /// <param name="message">Сообщения об ошибке.</param>
        /// <param name="args">Массив дополнительных данных.</param>
        public void Error(string message, object[] args)
        {
            if (ErrorEnabled)
            {
                // The args array is passed by reference, not copied. Changing it after this call
                // can change what the event later reports.
                Log(Level.Error, message, args, null);
            }
        }
        /// <summary>
        /// Регистрация сообщения об ошибке с данными, вызванной исключением.
        /// </summary>
        /// <param name="message">Сообщения об ошибке.</param>
        /// <param name="args">Массив дополнительных данных.</param>
        /// <param name="exception">Исключительная ситуация.</param>
        public void Error(string message, object[] args, Exception exception)
        {
            if (ErrorEnabled)
            {
                Log(Level.Error, message, args, exception);
            }
        }
        #endregion
        #region Info
        /// <summary>
        /// Регистрация сообщения информационного плана.
        /// </summary>
        /// <param name="message">Информационное сообщения.</param>
        public void Info(string message)
        {
            if (InfoEnabled)
            {
                Log(Level.Info, message, null, null);
            }
        }
        /// <summary>
        /// Регистрация сообщения информационного плана, вызванной исключением.
        /// </summary>
        /// <param name="message">Информационное сообщения.</param>
        /// <param name="exception">Исключительная ситуация.</param>
        public void Info(string message, Exception exception)
        {
            if (InfoEnabled)
            {
                Log(Level.Info, message, null, exception);
            }
        }
        /// <summary>
        /// Регистрация информационного сообщения с данными.
        /// </summary>
        /// <param name="message">Информационное сообщения.</param>
        /// <param name="args">Массив дополнительных данных.</param>
        public void Info(string message, object[] args)
        {
            if (InfoEnabled)
            {
                Log(Level.Info, message, args, null);
            }
        }
        /// <summary>
        /// Регистрация информационного сообщения с данными, вызванной исключением.
        /// </summary>
        /// <param name="message">Информационное сообщения.</param>
        /// <param name="args">Массив дополнительных данных.</param>
        /// <param name="exception">Исключительная ситуация.</param>
        public void Info(string message, object[] args, Exception exception)
        {
            if (InfoEnabled)
            {
                Log(Level.Info, message, args, exception);
            }
        }
        #endregion
        #region Warn
        /// <summary>
        /// Регистрация сообщения о предупреждении.
        /// </summary>
        /// <param name="message">Информационное сообщения.</param>
        public void Warn(string message)
        {
            if (WarnEnabled)
            {
                Log(Level.Warn, message, null, null);
            }
        }
        /// <summary>
        /// Регистрация сообщения о предупреждении, вызванной исключением.
        /// </summary>
        /// <param name="message">Информационное сообщения.</param>
        /// <param name="exception">Исключительная ситуация.</param>
        public void Warn(string message, Exception exception)
        {
            if (WarnEnabled)
            {
                Log(Level.Warn, message, null, exception);
            }
        }
        /// <summary>
        /// Регистрация сообщения о предупреждении с данными.
        /// </summary>
        /// <param name="message">Информационное сообщения.</param>
        /// <param name="args">Массив дополнительных данных.</param>
        public void Warn(string message, object[] args)
        {
            if (WarnEnabled)
            {
                Log(Level.Warn, message, args, null);
            }
        }
        /// <summary>
        /// Регистрация сообщения о предупреждении с данными, вызванной исключением.
        /// </summary>
        /// <param name="message">Информационное сообщения.</param>
        /// <param name="args">Массив дополнительных данных.</param>
        /// <param name="exception">Исключительная ситуация.</param>
        public void Warn(string message, object[] args, Exception exception)
        {
            if (WarnEnabled)
            {
                Log(Level.Warn, message, args, exception);
            }
        }
        #endregion
        /// <summary>
        /// Log itself never checks the level switches. Every public overload must test its switch
        /// before calling here, or disabled messages will be written.
        /// </summary>
        void Log(Level level, string message, object[] args, Exception exception)
        {
            // Building the LogEvent only here, after the caller's switch test, means a disabled
            // level costs no allocation. Once a writer exists, the event is handed to it without
            // further filtering.
            if (logWriter!=null)
                logWriter.Add(new LogEvent(level , message , args , exception ));
        }

        #endregion
    }
}
