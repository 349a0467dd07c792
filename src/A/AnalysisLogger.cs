/*
 * Appends timestamped analysis results to the log file whose path is set when the logger is
 * created. Both WriteLog overloads build a fresh DataAnalysisConfig and skip writing when its log
 * status equals ha.hm.cR(). Otherwise they open the file for append, write the time, title and
 * suffix, then the value or values, and close the writer before the stream.
 */
using DataAnalysisModule;
using SytaNix;
using System;
using System.IO;
using System.Linq;

namespace A
{
    class AnalysisLogger
    {
        /// <summary>
        /// The path is fixed at construction, and each write reopens the file, so nothing stays
        /// open between calls.
        /// </summary>
        public string logFilePath = ha.hm.ct();


        public void WriteLog(string title, float[] values, string suffix)
        {
            DataAnalysisConfig config = new DataAnalysisConfig();
            // The status is read anew on every call, so a change takes effect on the next write
            // without a new logger.
            if (ha.hm.cR() == config.getLogShowCheckStatus())
            {
                return;
            }
            else
            {
                FileStream fileStream = new FileStream(this.logFilePath, FileMode.Append);
                StreamWriter writer = new StreamWriter(fileStream);
                writer.Write(DateTime.Now + ha.hm.cI() + title + suffix + ha.hm.cr());
                // A null array still writes the title line and the closing string.
                if (values != null)
                {
                    for (int i = 0; i < values.Length; i++)
                    {
                        writer.Write(values[i] + ha.hm.cS());
                    }
                }
                writer.Write(ha.hm.cs());
                writer.Close();
                fileStream.Close();
            }
        }

        public void WriteLog(string title, float value, string suffix)
        {
            DataAnalysisConfig config = new DataAnalysisConfig();
            if (ha.hm.cR() == config.getLogShowCheckStatus())
            {
                return;
            }
            else
            {
                FileStream fileStream = new FileStream(this.logFilePath, FileMode.Append);
                StreamWriter writer = new StreamWriter(fileStream);
                writer.Write(DateTime.Now + ha.hm.cI() + title + suffix + ha.hm.cr());
                writer.Write(value + ha.hm.cS());
                // Ends with ha.hm.cT() rather than the cs() used by the array overload.
                writer.Write(ha.hm.cT());
                writer.Close();
                fileStream.Close();
            }
        }
    }
}
