/*
 * Writes timestamped log lines to a text file through microlog4android. A static constructor wires
 * one shared logger to a LoggerAppender. Its formatter emits only the message text, so each line
 * is exactly the string Log builds. The appender writes log.txt in the log directory and starts
 * the file over once it grows past FileLimit.
 */
using System;
using Com.Evmetia.Ims.Utilities.FileUtilities;
using Com.Google.Code.Microlog4android;
using Com.Google.Code.Microlog4android.Appender;
using Com.Google.Code.Microlog4android.Config;
using Com.Google.Code.Microlog4android.Format;
using Java.IO;

namespace Com.Evmetia.Ims.Utilities.LoggerUtils
{
	public class EvmetiaLoggerFileLogger
	{
		private static readonly Logger logger;

		private static readonly LoggerFormatter formatter;
		private static readonly LoggerAppender appender;

		static EvmetiaLoggerFileLogger()
		{
			logger = LoggerFactory.GetLogger("EvmetiaLogged");
			formatter = new LoggerFormatter();
			appender = new LoggerAppender();

			logger.AddAppender(appender);
			appender.Formatter = formatter;		
		}

		/// <summary>
		/// Belongs to each instance, while the logger and appender are static and shared by all
		/// instances.
		/// </summary>
		private object locker = new object();

		public EvmetiaLoggerFileLogger()
		{
			
		}

		public void Log(DateTime time, string tag, string message)
		{
			lock (locker)
			{
				if (logger != null)
				{
					// The line is the timestamp, the tag and the message joined by ": "; for
					// example, tag Chat and message Sent end the line with ": Chat: Sent".
					logger.Debug(time.ToString("dd/MM/yyyy HH:mm:ss") + ": " + tag + ": " + message);
				}
			}
		}
	}

	public class LoggerFormatter : PatternFormatter
	{
		private const string LogPattern = "%m";

		public LoggerFormatter()
		{
			Pattern = LogPattern;
		}

		public override string Format(string clientID, string name, long time, Com.Google.Code.Microlog4android.Level level, Java.Lang.Object message, Java.Lang.Throwable t)
		{			
			return base.Format(clientID, name, time, level, message, t);
		}
	}

	public class LoggerAppender : AbstractAppender
	{
		private System.IO.StreamWriter writer;
		private Java.IO.File logFile;
		
		public const string FileName = "log.txt";
		public const int FileLimit = 1024 * 1024; //1MB

		private bool opened;

		public override long LogSize
		{
			get
			{
				return -1;
			}
		}

		public override void Open()
		{
			Init();
			opened = true;
		}
		
		public override void Close()
		{
			CloseWriter();
		}

		public override void Clear()
		{
			throw new NotSupportedException();
		}

		public override void DoLog(string clientID, string name, long time, Com.Google.Code.Microlog4android.Level level, Java.Lang.Object message, Java.Lang.Throwable throwable)
		{
			// Nothing is written until Open has run and both a formatter and a writer exist.
			if (opened && (null != Formatter) && (null != writer))
			{
				// Past 1,048,576 bytes, Init reopens the file before this line is written.
				if (logFile.Length() > FileLimit)
				{
					Init();
				}
				writer.WriteLine(Formatter.Format(clientID, name, time, level, message, throwable));
				// Flushing after each line keeps the file current if the process stops.
				writer.Flush();
				if (throwable != null)
				{
					throwable.PrintStackTrace();
				}
			}
		}

		private void Init()
		{
			CloseWriter();
			var uri = FileUtils.CreateFileUri(FileUtils.LogDir, FileName, true);
			logFile = new Java.IO.File(uri.Path);
			// FileMode.Create truncates an existing file, so each Open or rollover starts from an
			// empty log.
			var fs = new System.IO.FileStream(uri.Path, System.IO.FileMode.Create);
			writer = new System.IO.StreamWriter(fs);
		}

		private void CloseWriter()
		{
			if (null != writer)
			{
				writer.Close();
			}
		}
	}
}
