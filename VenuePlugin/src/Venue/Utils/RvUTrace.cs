/*
 * Copies each trace message into a plain text log file and forwards the same message to
 * Framework.UTrace.TraceOut. The static constructor reads the enabled flag and the path from
 * registry settings. The writer is opened lazily by the first Write while logging is enabled, and
 * it then stays open with AutoFlush on. Setting LogFile to a new path closes the writer and
 * deletes the old file, and the next Write opens the new path. Open reports file errors to
 * TraceOut instead of throwing, so a failed open only drops the file copy; each Critical, Error
 * and Info overload still forwards to TraceOut.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security;
using UTrace = Framework.UTrace;

namespace Welrano.RCPlugin.Venue.Utils
{
    /// <summary>
    /// Venue-specific trace instrumentation.
    /// </summary>
    class RvUTrace
    {
        /// <summary>
        /// Read on every Write; turning it off stops file output but does not close a writer that
        /// is already open.
        /// </summary>
        protected static bool m_LogEnabled;
        /// <summary>
        /// The LogFile setter calls Equals on this value, so it must be non-null whenever a new
        /// path is assigned.
        /// </summary>
        protected static string m_LogFile;
        /// <summary>
        /// Null until Open succeeds and again after Close; Write treats null as the cue to open the
        /// file.
        /// </summary>
        protected static StreamWriter m_LogWriter;

        public static bool LogEnabled
        {
            get { return m_LogEnabled; }
            set { m_LogEnabled = value; }

        }

        public static string LogFile
        {
            get { return m_LogFile; }
            set
            {
                // Assigning the current path again (ordinal, case-sensitive comparison) returns
                // here, so the open file is kept and not deleted.
                if (m_LogFile.Equals(value))
                {
                    return;
                }
                // log file changed toss old log file

                // remove trace listeners pointed at the old log file
                System.Diagnostics.Debug.Listeners.Remove(m_LogFile);

                // close log file if open
                if (m_LogWriter != null)
                {
                    // The writer holds the file open, so it is closed before the delete; if no
                    // writer was ever opened, the old file is left on disk.
                    Close();

                    // remove old log file
                     File.Delete(m_LogFile);
                }
                // The new path is used on the next Write, which opens it lazily.
                m_LogFile = value;
            }
        }

        static RvUTrace()
        {
            // Any nonzero registry value turns logging on.
            m_LogEnabled = !(SettingsAndPrefs.Settings.Registry.EnableErrorLog == 0);
                 
            m_LogFile = SettingsAndPrefs.Settings.Registry.ErrorLogFile;
        }

        /// <summary>
        /// Creates the parent directory and an empty file if the file is missing, then opens a
        /// StreamWriter; that constructor overwrites, so each opening starts the log empty. On any
        /// caught error m_LogWriter stays null and the next Write tries again.
        /// </summary>
        private static void Open()
        {
            try
            {
                // Create the file if it doesn't exist first
                if(!File.Exists(m_LogFile))
                {
                    DirectoryInfo dirInfo = Directory.GetParent( m_LogFile );
                    if( !dirInfo.Exists )
                    {
                        dirInfo.Create();
                    }
                    
                    // File.Create returns an open stream, which is closed at once so the
                    // StreamWriter below can open the same file.
                    FileStream fls  = File.Create( m_LogFile);
                    fls.Close();
                }
                m_LogWriter = new StreamWriter(m_LogFile);
                // The writer stays open between calls, so AutoFlush puts each line on disk without
                // an explicit Flush.
                m_LogWriter.AutoFlush = true;
            }
            catch (UnauthorizedAccessException ex)
            {
                UTrace.TraceOut.Error(ex);
            }
            catch (ArgumentNullException ex)
            {
                UTrace.TraceOut.Error(ex);
            }
            catch (ArgumentException ex)
            {
                // An empty path or one with invalid characters.
                UTrace.TraceOut.Error(ex);
            }
            catch (NotSupportedException ex)
            {
                UTrace.TraceOut.Error(ex);
            }
            catch (DirectoryNotFoundException ex)
            {
                UTrace.TraceOut.Error(ex);
            }
            catch (PathTooLongException ex)
            {
                UTrace.TraceOut.Error(ex);
            }
            catch (IOException ex)
            {
                // DirectoryNotFoundException and PathTooLongException derive from IOException, as
                // ArgumentNullException derives from ArgumentException, so the narrower catches
                // must stay above the broader ones or the compiler rejects them.
                UTrace.TraceOut.Error(ex);
            }
            catch (SecurityException ex)
            {
                UTrace.TraceOut.Error(ex);
            }
        }

        private static void Close()
        {
            if (m_LogWriter != null)
            {
                m_LogWriter.Close();
                m_LogWriter = null;
            }
        }

        private static void Write(string trace)
        {
            if (LogEnabled)
            {
                // we're on an open session, create log file if it doesn't exist
                if (m_LogWriter == null)
                {
                    Open();
                }
                // Checked again because Open can fail and leave the writer null.
                if (m_LogWriter != null)
                {
                    m_LogWriter.WriteLine( Assembly.GetExecutingAssembly().FullName.Split(',')[0] + " : " +  trace);
                }
            }
        }

        /// <summary>
        /// Trace critical error messages.
        /// </summary>
        /// <param name="format">Format string for output message.</param>
        /// <param name="arg">Additional arguments to be printed.</param>
        /// <seealso cref="System.String.Format"/>
        public static void Critical(Exception ex)
        {
            // Only the message reaches the file; the whole exception goes to TraceOut.
            Write(ex.Message);
            UTrace.TraceOut.Critical(ex);
        }
        public static void Critical(UTrace.ETraceInfo eLogInfo, Exception ex)
        {
            Write(ex.Message);
            UTrace.TraceOut.Critical(eLogInfo, ex);
        }

        public static void Critical(string format, params object[] arg)
        {
            // Formatting happens here, so a format string whose placeholders don't match arg
            // throws FormatException before TraceOut is called; TraceOut receives the unformatted
            // pair.
            Write(String.Format(format, arg));
            UTrace.TraceOut.Critical(format, arg);
        }
        public static void Critical(UTrace.ETraceInfo eLogInfo, string format, params object[] arg)
        {
            Write(String.Format(format, arg));
            UTrace.TraceOut.Critical(eLogInfo, format, arg);
        }

        /// <summary>
        /// Trace error messages.
        /// </summary>
        /// <param name="format">Format string for output message.</param>
        /// <param name="arg">Additional arguments to be printed.</param>
        /// <seealso cref="System.String.Format"/>
        public static void Error(Exception ex)
        {
            Write(ex.Message);
            UTrace.TraceOut.Error(ex);
        }
        public static void Error(UTrace.ETraceInfo eLogInfo, Exception ex)
        {
            Write(ex.Message);
            UTrace.TraceOut.Error(eLogInfo, ex);
        }
        public static void Error(string format, params object[] arg)
        {
            Write(String.Format(format, arg));
            UTrace.TraceOut.Error(format, arg);
        }

        public static void Error(UTrace.ETraceInfo eLogInfo, string format, params object[] arg)
        {
            Write(String.Format(format, arg));
            UTrace.TraceOut.Error(eLogInfo, format, arg);
        }

        /// <summary>
        /// Trace informational messages.
        /// </summary>
        /// <param name="format">Format string for output message.</param>
        /// <param name="arg">Additional arguments to be printed.</param>
        /// <seealso cref="System.String.Format"/>
        public static void Info(Exception ex)
        {
            Write(ex.Message);
            UTrace.TraceOut.Info(ex);
        }
        public static void Info(UTrace.ETraceInfo eLogInfo, Exception ex)
        {
            Write(ex.Message);
            UTrace.TraceOut.Info(eLogInfo, ex);
        }
        public static void Info(string format, params object[] arg)
        {
            Write(String.Format(format, arg));
            UTrace.TraceOut.Info(format, arg);
        }

        public static void Info(UTrace.ETraceInfo eLogInfo, string format, params object[] arg)
        {
            Write(String.Format(format, arg));
            UTrace.TraceOut.Info(eLogInfo, format, arg);
        }

    }
}
