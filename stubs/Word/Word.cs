// Stand-in for Microsoft Word, which these machines lack: a plain replacement for Word's interop
// assembly holding only what src/Common.cs calls. It opens no window; Documents.Open checks the
// file and prints one line saying how it would be opened. On Windows the real Word interop
// reference takes its place.
using System;
using System.IO;

namespace Microsoft.Office.Interop.Word
{
    public interface _Application
    {
        bool Visible { get; set; }
        Documents Documents { get; }
    }

    public class Application : _Application
    {
        public bool Visible { get; set; }
        public Documents Documents { get; } = new Documents();
    }

    public interface _Document
    {
    }

    public class Document : _Document
    {
    }

    public class Documents
    {
        /// <summary>
        /// Opens a file; only FileName, ReadOnly and Visible are read, the others are passed as
        /// Missing by the caller.
        /// </summary>
        public Document Open(ref object FileName, ref object arg2, ref object ReadOnly,
            ref object arg4, ref object arg5, ref object arg6, ref object arg7, ref object arg8, ref object arg9,
            ref object arg10, ref object arg11, ref object Visible, ref object arg13, ref object arg14, ref object arg15,
            ref object arg16)
        {
            string path = (string)FileName;
            // Word refuses a file that is not there.
            if (!File.Exists(path)) throw new FileNotFoundException("Word cannot find the file: " + path, path);
            Console.WriteLine("Word opened " + path + " (read-only: " + (ReadOnly is true) + ", visible: " + (Visible is true) + ")");
            return new Document();
        }
    }
}
