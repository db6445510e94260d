// Stand-in for the Unity engine: Debug logging (messages to stdout, warnings and errors to stderr) raising
// the Application log events, and the LogType enum.
using System;

namespace UnityEngine
{
	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4,
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			write(LogType.Log, toText(message), "");
		}

		public static void LogFormat(string format, params object[] args)
		{
			write(LogType.Log, string.Format(format, args), "");
		}

		public static void LogWarningFormat(string format, params object[] args)
		{
			write(LogType.Warning, string.Format(format, args), "");
		}

		public static void LogError(object message)
		{
			write(LogType.Error, toText(message), new System.Diagnostics.StackTrace(1, true).ToString());
		}

		public static void LogException(Exception exception)
		{
			write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
		}

		static string toText(object message)
		{
			return message == null ? "Null" : message.ToString();
		}

		static readonly object s_console_lock = new object();

		static void write(LogType type, string text, string stack_trace)
		{
			lock (s_console_lock)
			{
				if (type == LogType.Log)
					Console.Out.WriteLine(text);
				else if (type == LogType.Exception)
					Console.Error.WriteLine(text + Environment.NewLine + stack_trace);
				else
					Console.Error.WriteLine(text);
			}
			Application.raiseLogMessage(text, stack_trace, type);
		}
	}
}
