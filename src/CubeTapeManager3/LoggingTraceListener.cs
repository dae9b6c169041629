/*
 * Appends trace output to a file, one call at a time under a lock; WriteLine ends each line and
 * marks the next write to start with the indent.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace CubeTapeManager3
{
    /// <summary>
    /// Appends everything traced to LogFilename while LoggingEnabled is set.
    /// </summary>
    public class LoggingTraceListener : TraceListener
    {
        public string LogFilename { get; set; }
        public bool LoggingEnabled { get; set; }

        public override void Write(string message)
        {
            if (!LoggingEnabled || string.IsNullOrEmpty(LogFilename))
            {
                return;
            }
            lock (this)
            {
                if (NeedIndent)
                {
                    // WriteIndent clears NeedIndent and then writes the indent through this same
                    // Write, so it recurses only once, and the lock is simply taken again by the
                    // same thread.
                    WriteIndent();
                }
                File.AppendAllText(LogFilename, message);
            }
        }

        public override void WriteLine(string message)
        {
            Write(message + Environment.NewLine);
            NeedIndent = true;
        }
    }
}
