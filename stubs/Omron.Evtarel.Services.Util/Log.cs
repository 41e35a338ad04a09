// Stand-in for the outside logging library (namespace Omron.Evtarel.Services.Util) that the
// communication library writes its command log to. Only the members it calls: each session,
// from BeginOutputLog to EndOutputLog, appends its lines to a file in the temp folder.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Omron.Evtarel.Services.Util
{
    public class Log : IDisposable
    {
        private StreamWriter writer;

        /// <summary>
        /// A debug mode is on when an environment variable of that name is set.
        /// </summary>
        public bool IsDebugMode(string mode)
        {
            return !string.IsNullOrEmpty(Environment.GetEnvironmentVariable(mode));
        }

        /// <summary>
        /// Opens the session's file, VisionComm_&lt;label&gt;.log in the temp folder; an open session is
        /// closed first.
        /// </summary>
        public void BeginOutputLog(string label)
        {
            lock (this)
            {
                EndOutputLog();
                string path = Path.Combine(Path.GetTempPath(), "VisionComm_" + label + ".log");
                writer = new StreamWriter(new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite), Encoding.UTF8);
                writer.AutoFlush = true;
            }
        }

        public void EndOutputLog()
        {
            lock (this)
            {
                if (writer != null)
                {
                    writer.Dispose();
                    writer = null;
                }
            }
        }

        public void OutputStringLog(string text)
        {
            lock (this)
            {
                if (writer != null)
                {
                    writer.WriteLine("{0:HH:mm:ss.fff} {1}", DateTime.Now, text);
                }
            }
        }

        public void OutputMemoryLog(string text)
        {
            OutputStringLog(string.Format("{0} memory={1}", text, Process.GetCurrentProcess().WorkingSet64));
        }

        public void OutputCommandLog(int result, int commandId, byte[] data)
        {
            OutputStringLog(string.Format("command=0x{0:x4} result=0x{1:x} length={2}", commandId, result, data == null ? 0 : data.Length));
        }

        public void OutputNewLine()
        {
            OutputStringLog(string.Empty);
        }

        public void Dispose()
        {
            EndOutputLog();
        }
    }
}
