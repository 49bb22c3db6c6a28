/*
 * Writes exception reports to a per-user text log. LogFileName builds the path afresh on each
 * read, and Log first makes sure the folder exists, then appends one entry.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace TelreRo.Common
{
    /// <summary>
    /// Appends exceptions to ExceptionLog.txt in the user's application data folder for the product.
    /// </summary>
    public sealed class ExceptionLogger
    {
        private ExceptionLogger() { }

        public static string LogFileName
        {
            get { return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Application.ProductName), "ExceptionLog.txt"); }
        }

        public static void Log(Exception ex)
        {
            // CreateDirectory does nothing when the folder already exists, so every call can run
            // it; AppendAllText creates the file on first use.
            Directory.CreateDirectory(Path.GetDirectoryName(LogFileName));
            // Each entry is the time in the sortable "u" pattern, the exception's full text with
            // its stack trace, the extra startup information, then a blank line that separates
            // entries.
            File.AppendAllText(LogFileName, DateTime.Now.ToString("u") + Environment.NewLine + ex.ToString() + Environment.NewLine
                + ApplicationStartupSupport.ExtraExceptionInformation + Environment.NewLine + Environment.NewLine);
        }
    }
}
