/*
 * Appends lines to one file and rotates numbered backups when the next line would push the file
 * past its byte limit. All steps run under a lock on the logger, so a size check, a rollover and
 * an append are never interleaved between threads.
 */
using System;
using System.IO;
using System.Text;

namespace ProjectBase.Tools.Logging
{
    /// <summary>Appends each line to a file, rolled over to path.1, path.2 … when it would pass maxSize bytes.</summary>
    public class FileLogger : Logger
    {
        private readonly string _path;
        private readonly long _maxSize;
        private readonly int _filesToKeep;

        public FileLogger(string path, long maxSize, int filesToKeep)
        {
            // The path is resolved once, so later changes to the current directory do not move the
            // file.
            _path = Path.GetFullPath(path);
            _maxSize = maxSize;
            _filesToKeep = filesToKeep;
        }

        protected internal override void Write(LogSeverity severity, string line)
        {
            string text = line + Environment.NewLine;

            lock (this)
            {
                // The directory is recreated on every write, so removing it while the process runs
                // does not break logging.
                Directory.CreateDirectory(Path.GetDirectoryName(_path));
                FileInfo file = new FileInfo(_path);
                // The UTF-8 byte count matches how AppendAllText writes by default. A missing file
                // never rolls, so a line longer than maxSize is still written to a fresh file.
                // With maxSize 20 and 19-byte lines, every second write rolls.
                if (file.Exists && file.Length + Encoding.UTF8.GetByteCount(text) > _maxSize)
                    RollOver();
                File.AppendAllText(_path, text);
            }
        }

        private void RollOver()
        {
            // The oldest backup is dropped first, which frees its number for the shift below.
            File.Delete(_path + "." + _filesToKeep);
            // The shift runs from the highest number down, so no move lands on a file that has not
            // moved yet. With 2 kept files, .1 becomes .2 before the current file becomes .1.
            for (int i = _filesToKeep - 1; i > 0; i--)
            {
                if (File.Exists(_path + "." + i))
                    File.Move(_path + "." + i, _path + "." + (i + 1));
            }

            // When filesToKeep is 0, no backup is kept and the full file is simply deleted.
            if (_filesToKeep > 0)
                File.Move(_path, _path + ".1");
            else
                File.Delete(_path);
        }
    }
}
