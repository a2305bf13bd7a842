using System;
using System.Diagnostics;

namespace Framework.UTrace
{
    /// <summary>
    /// What a trace line carries before its message.
    /// </summary>
    [Flags]
    public enum ETraceInfo
    {
        None = 0,
        Time = 1,
        ThreadId = 2,
    }

    /// <summary>
    /// The program's trace: every line goes to System.Diagnostics.Trace with its level, so the
    /// listeners of the exe's config decide where it ends. A message with arguments is formatted
    /// like string.Format; one without arguments is written as it is, braces and all.
    /// </summary>
    public static class TraceOut
    {
        public static void Info(string format, params object[] args)
        {
            Trace.TraceInformation(Format(format, args));
        }

        public static void Info(Exception ex)
        {
            Trace.TraceInformation(ex.ToString());
        }

        public static void Error(string format, params object[] args)
        {
            Trace.TraceError(Format(format, args));
        }

        public static void Error(Exception ex)
        {
            Trace.TraceError(ex.ToString());
        }

        public static void Critical(string format, params object[] args)
        {
            Trace.TraceError("CRITICAL: " + Format(format, args));
        }

        public static void Critical(Exception ex)
        {
            Trace.TraceError("CRITICAL: " + ex);
        }

        public static void Info(ETraceInfo info, string format, params object[] args)
        {
            Trace.TraceInformation(Prefix(info) + Format(format, args));
        }

        public static void Info(ETraceInfo info, Exception ex)
        {
            Trace.TraceInformation(Prefix(info) + ex);
        }

        public static void Error(ETraceInfo info, string format, params object[] args)
        {
            Trace.TraceError(Prefix(info) + Format(format, args));
        }

        public static void Error(ETraceInfo info, Exception ex)
        {
            Trace.TraceError(Prefix(info) + ex);
        }

        public static void Critical(ETraceInfo info, string format, params object[] args)
        {
            Trace.TraceError("CRITICAL: " + Prefix(info) + Format(format, args));
        }

        public static void Critical(ETraceInfo info, Exception ex)
        {
            Trace.TraceError("CRITICAL: " + Prefix(info) + ex);
        }

        // E.g. Time | ThreadId gives "12:03:45.120 [7] ".
        private static string Prefix(ETraceInfo info)
        {
            string prefix = "";
            if ((info & ETraceInfo.Time) != 0)
                prefix += DateTime.Now.ToString("HH:mm:ss.fff ");
            if ((info & ETraceInfo.ThreadId) != 0)
                prefix += "[" + System.Threading.Thread.CurrentThread.ManagedThreadId + "] ";
            return prefix;
        }

        private static string Format(string format, object[] args)
        {
            if (args == null || args.Length == 0)
                return format;
            return string.Format(format, args);
        }
    }
}
