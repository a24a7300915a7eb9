using System;
using System.IO;
using LantaZo.Logging;
using Xunit;

/// <summary>
/// The tests share the one logger and its real log folder. They stand in one class, so xunit runs
/// them one after another; each starts with an empty folder and sets the switches back after.
/// </summary>
public class LoggerTests : IDisposable
{
    private static readonly string folder = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"LantaZo\Logs");
    private readonly Logger logger = Logger.GetInstance();
    private readonly int maxFileSize;
    private readonly int maxFileCount;

    public LoggerTests()
    {
        // Only .log files are removed, the same pattern the writer lists, so the writer's
        // numbering starts fresh at the plain date name.
        if (Directory.Exists(folder))
        {
            foreach (string file in Directory.GetFiles(folder, "*.log"))
            {
                File.Delete(file);
            }
        }
        this.maxFileSize = logger.MaxFileSize;
        this.maxFileCount = logger.MaxFileCount;
    }

    public void Dispose()
    {
        logger.MaxFileSize = this.maxFileSize;
        logger.MaxFileCount = this.maxFileCount;
        logger.ErrorEnabled = true;
        logger.WarnEnabled = true;
        logger.InfoEnabled = true;
    }

    private static string[] LogFiles()
    {
        string[] files = Directory.GetFiles(folder, "*.log");
        Array.Sort(files, StringComparer.Ordinal);
        return files;
    }

    private static string[] DayLines()
    {
        return File.ReadAllLines(Path.Combine(folder, DateTime.Now.ToString("yyyy-MM-dd") + ".log"));
    }

    [Fact]
    public void EachLevelAppendsItsRecordToTheDaysFile()
    {
        logger.Error("disk lost");
        logger.Warn("disk slow");
        logger.Info("disk found");

        string[] lines = DayLines();
        Assert.Equal(4, lines.Length);
        Assert.Equal("Version 1.0", lines[0]);
        Assert.EndsWith(" [Error] disk lost", lines[1]);
        Assert.EndsWith(" [Warn] disk slow", lines[2]);
        Assert.EndsWith(" [Info] disk found", lines[3]);
    }

    [Fact]
    public void ArgsGoIntoTheMessageAndNullsWriteAsThePlainOverload()
    {
        logger.Info("{0} of {1} done", new object[] { 3, 5 });
        // The test expects a null args array to leave the placeholder unformatted, as GetMessage
        // skips string.Format in that case.
        logger.Warn("kept {0}", (object[])null);
        logger.Error("plain", (Exception)null);

        string[] lines = DayLines();
        Assert.Equal(4, lines.Length);
        Assert.EndsWith(" [Info] 3 of 5 done", lines[1]);
        Assert.EndsWith(" [Warn] kept {0}", lines[2]);
        Assert.EndsWith(" [Error] plain", lines[3]);
    }

    [Fact]
    public void ExceptionFollowsItsRecord()
    {
        logger.Warn("save failed", new object[] { 1 }, new InvalidOperationException("no space"));

        string[] lines = DayLines();
        Assert.EndsWith(" [Warn] save failed", lines[1]);
        Assert.Equal("System.InvalidOperationException: no space", lines[2]);
    }

    [Fact]
    public void SwitchedOffLevelWritesNothing()
    {
        logger.ErrorEnabled = false;
        logger.Error("hidden");
        logger.Info("shown");

        string[] lines = DayLines();
        Assert.Equal(2, lines.Length);
        Assert.EndsWith(" [Info] shown", lines[1]);
    }

    [Fact]
    public void RecordPastMaxFileSizeStartsANewFileOfTheDay()
    {
        // With a two-byte newline, each record is 23 timestamp chars plus " [Info] " plus the
        // text. The first file gets a 13-byte header plus 38 = 51 bytes. Adding 39 for "second"
        // gives 90, past 80, so _001 starts. Its 52 bytes plus 38 for "third" pass 80 again,
        // giving _002.
        logger.MaxFileSize = 80;
        logger.Info("first");
        logger.Info("second");
        logger.Info("third");

        string[] files = LogFiles();
        string day = DateTime.Now.ToString("yyyy-MM-dd");
        Assert.Equal(new[] { day + ".log", day + "_001.log", day + "_002.log" }, Array.ConvertAll(files, Path.GetFileName));
        string[] last = File.ReadAllLines(files[2]);
        Assert.Equal("Version 1.0", last[0]);
        Assert.EndsWith(" [Info] third", last[1]);
    }

    [Fact]
    public void PastMaxFileCountTheOldestFilesAreDeleted()
    {
        // A 1-byte limit sends every write after the first to a new numbered file. After the third
        // and fourth writes the oldest name is deleted, leaving _002 and _003.
        logger.MaxFileSize = 1;
        logger.MaxFileCount = 2;
        logger.Info("one");
        logger.Info("two");
        logger.Info("three");
        logger.Info("four");

        string[] files = LogFiles();
        Assert.Equal(2, files.Length);
        Assert.EndsWith(" [Info] three", File.ReadAllLines(files[0])[1]);
        Assert.EndsWith(" [Info] four", File.ReadAllLines(files[1])[1]);
    }
}
