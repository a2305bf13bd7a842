using System;
using System.Diagnostics;

namespace Framework.UTrace
{
    /// <summary>
    /// What a trace line carries before its message; no caller asks for more than the message.
    /// </summary>
    [Flags]
    public enum ETraceInfo
    {
        None = 0,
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
            Trace.TraceInformation(Format(format, args));
        }

        public static void Info(ETraceInfo info, Exception ex)
        {
            Trace.TraceInformation(ex.ToString());
        }

        public static void Error(ETraceInfo info, string format, params object[] args)
        {
            Trace.TraceError(Format(format, args));
        }

        public static void Error(ETraceInfo info, Exception ex)
        {
            Trace.TraceError(ex.ToString());
        }

        public static void Critical(ETraceInfo info, string format, params object[] args)
        {
            Trace.TraceError("CRITICAL: " + Format(format, args));
        }

        public static void Critical(ETraceInfo info, Exception ex)
        {
            Trace.TraceError("CRITICAL: " + ex);
        }

        private static string Format(string format, object[] args)
        {
            if (args == null || args.Length == 0)
                return format;
            return string.Format(format, args);
        }
    }
}
