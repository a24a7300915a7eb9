using System;
using System.IO;
using System.Text;

#region LogWriter

internal sealed partial class LogWriter
{
	public System.Version AppVersion
	{
		get
		{
			return this.version;
		}
		set
		{
			version = value;
		}
	}
	/// <summary>
	/// Writes the event to the day's file at once. A file is named by the event's date, and each
	/// further file of that date by a number after it, so that names sort in the order the files
	/// were started. When the folder holds more than MaxFileCount log files, the oldest are deleted.
	/// </summary>
	public void Add(LogEvent logEvent)
	{
		lock (syncObject)
		{
			// Read at each write: the logger sets these only after it has built this writer.
			string date = logEvent.EventTime.ToString(this.logger.DatePattern);
			int maxFileSize = this.logger.MaxFileSize;
			int maxFileCount = this.logger.MaxFileCount;

			string record = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}",
				logEvent.EventTime, logEvent.Level, logEvent.GetMessage(), Environment.NewLine);
			if (logEvent.Exception != null)
			{
				record += logEvent.Exception.ToString() + Environment.NewLine;
			}

			Directory.CreateDirectory(this.path);
			string[] files = GetLogFiles();

			// The last file of this date, by name: the date alone is 0, then _001, _002 and so on.
			int index = -1;
			foreach (string file in files)
			{
				string name = Path.GetFileNameWithoutExtension(file);
				int number;
				if (name == date)
				{
					index = 0;
				}
				else if (name.StartsWith(date + "_") && int.TryParse(name.Substring(date.Length + 1), out number))
				{
					index = number;
				}
			}
			string fileName = GetFileName(date, Math.Max(index, 0));
			if (index >= 0 && new FileInfo(fileName).Length + Encoding.UTF8.GetByteCount(record) > maxFileSize)
			{
				fileName = GetFileName(date, index + 1);
			}
			if (!File.Exists(fileName))
			{
				record = string.Format("Version {0}{1}", this.AppVersion, Environment.NewLine) + record;
			}
			File.AppendAllText(fileName, record, new UTF8Encoding(false));

			files = GetLogFiles();
			for (int i = 0; i < files.Length && files.Length - i > maxFileCount; i++)
			{
				File.Delete(files[i]);
			}
		}
	}
	/// <summary>
	/// The folder's log files, oldest first by name.
	/// </summary>
	private string[] GetLogFiles()
	{
		string[] files = Directory.GetFiles(this.path, "*.log");
		Array.Sort(files, StringComparer.Ordinal);
		return files;
	}
	private string GetFileName(string date, int index)
	{
		string name = index == 0 ? date : string.Format("{0}_{1:000}", date, index);
		return Path.Combine(this.path, name + ".log");
	}
}
#endregion
