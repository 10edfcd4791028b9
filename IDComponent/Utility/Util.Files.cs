using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace IDComponent.Utility
{
    /// <summary>
    /// Reading, writing and removing files. A folder and a file name are joined whether or not
    /// either carries the separator; folders are created when a write needs them.
    /// </summary>
    public partial class Util
    {
        private static readonly object s_FileLock = new object();

        /// <summary>Reads a whole text file; the encoding comes from its byte order mark.</summary>
        public bool Read_File(string strFolder, string strFileName, ref string strData)
        {
            return ReadText(JoinPath(strFolder, strFileName), Encoding.UTF8, false, ref strData);
        }

        /// <summary>Reads a whole text file in the given encoding.</summary>
        public bool Read_File(string strFolder, string strFileName, Encoding encoding, ref string strData)
        {
            return ReadText(JoinPath(strFolder, strFileName), encoding, false, ref strData);
        }

        /// <summary>Reads a whole ASCII text file.</summary>
        public bool Read_File_ASCII(string strFolder, string strFileName, ref string strData)
        {
            return ReadText(JoinPath(strFolder, strFileName), Encoding.ASCII, false, ref strData);
        }

        /// <summary>Reads the first line of a text file.</summary>
        public bool Read_File_Line(string strFolder, string strFileName, ref string strData)
        {
            return ReadText(JoinPath(strFolder, strFileName), Encoding.UTF8, true, ref strData);
        }

        /// <summary>Reads the first line of an ASCII text file.</summary>
        public bool Read_File_Line_ASCII(string strFolder, string strFileName, ref string strData)
        {
            return ReadText(JoinPath(strFolder, strFileName), Encoding.ASCII, true, ref strData);
        }

        /// <summary>
        /// Reads a file, or its first line when bReadLine is set; an empty file leaves sFileData
        /// as it was. Returns false when the file is missing or cannot be read.
        /// </summary>
        public static bool FileReadLineAll(string sFolderPath, string sFilePath, bool bReadLine, Encoding encMode, int nRetry, ref string sFileData)
        {
            string path = sFolderPath != string.Empty ? JoinPath(sFolderPath, sFilePath) : sFilePath;
            for (int attempt = 0; attempt <= Math.Max(0, nRetry); attempt++)
            {
                if (ReadText(path, encMode, bReadLine, ref sFileData))
                {
                    return true;
                }
                if (!File.Exists(NativePath(path)))
                {
                    return false;
                }
                Thread.Sleep(100);
            }
            return false;
        }

        /// <summary>Instance form of FileReadLineAll.</summary>
        public bool File_ReadLineAll(string sFolderPath, string sFilePath, bool bReadLine, Encoding encMode, int nRetry, ref string sFileData)
        {
            return FileReadLineAll(sFolderPath, sFilePath, bReadLine, encMode, nRetry, ref sFileData);
        }

        /// <summary>Replaces a file with the text in the given encoding.</summary>
        public bool WriteFile(string strFolder, string strFileName, string strData, Encoding encoding)
        {
            return WriteText(JoinPath(strFolder, strFileName), strData, encoding, false);
        }

        /// <summary>Appends the text to a file in the given encoding.</summary>
        public bool WriteFile_Append(string strFolder, string strFileName, string strData, Encoding encoding)
        {
            return WriteText(JoinPath(strFolder, strFileName), strData, encoding, true);
        }

        /// <summary>Replaces a file with the text in UTF-16.</summary>
        public bool Write_File(string strFolder, string strFileName, string strData)
        {
            return WriteText(JoinPath(strFolder, strFileName), strData, Encoding.Unicode, false);
        }

        /// <summary>
        /// Writes a text to a file. bAppend keeps what the file holds; bNewLine ends the text with
        /// a line break; nRetry is the number of further tries, a second apart, while another
        /// process holds the file. Without an encoding the file is UTF-16.
        /// </summary>
        public bool File_WriteAppend(string strFolder, string strFileName, string strData, bool bAppend, bool bNewLine = true, int nRetry = 0, Encoding encoding = null)
        {
            encoding = encoding ?? Encoding.Unicode;
            string text = bNewLine ? strData + Environment.NewLine : strData;
            for (int attempt = 0; attempt <= Math.Max(0, nRetry); attempt++)
            {
                if (WriteText(JoinPath(strFolder, strFileName), text, encoding, bAppend))
                {
                    return true;
                }
                Thread.Sleep(1000);
            }
            return false;
        }

        /// <summary>
        /// Writes a UTF-8 text file; every caller passes true, and the file then holds just the
        /// data: a flag such as "0"/"3" in a terminate file or a fresh list of items.
        /// </summary>
        public bool WriteintoUTF8file(string strFolder, string strFileName, string strData, bool bOverwrite)
        {
            return WriteText(JoinPath(strFolder, strFileName), strData, new UTF8Encoding(false), !bOverwrite);
        }

        /// <summary>Reads a UTF-8 text file from the start.</summary>
        public bool ReadUTF8file(string strFolder, string strFileName, ref string strData)
        {
            return ReadUTF8file(strFolder, strFileName, ref strData, 0L);
        }

        /// <summary>Reads a UTF-8 text file from a byte offset; 0 or less reads all of it.</summary>
        public bool ReadUTF8file(string strFolder, string strFileName, ref string strData, int nOffset)
        {
            return ReadUTF8file(strFolder, strFileName, ref strData, (long)nOffset);
        }

        /// <summary>Reads a UTF-8 text file from a byte offset; 0 or less reads all of it.</summary>
        public bool ReadUTF8file(string strFolder, string strFileName, ref string strData, long nOffset)
        {
            string path = NativePath(JoinPath(strFolder, strFileName));
            try
            {
                if (!File.Exists(path))
                {
                    return false;
                }
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                {
                    if (nOffset > 0)
                    {
                        stream.Seek(Math.Min(nOffset, stream.Length), SeekOrigin.Begin);
                    }
                    using (StreamReader reader = new StreamReader(stream, Encoding.UTF8, nOffset <= 0))
                    {
                        strData = reader.ReadToEnd();
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads up to nMaxBytes of a UTF-8 file from nSeekPosition, cut after the last whole
        /// entry that starts with strStart and ends with strEnd. nSeekPosition moves past what was
        /// returned; bEndOfFile is set when nothing is left.
        /// </summary>
        public bool ReadUTF8file(string strFilePath, ref long nSeekPosition, int nMaxBytes, string strStart, string strEnd, ref string strData, ref bool bEndOfFile)
        {
            string path = NativePath(strFilePath);
            strData = string.Empty;
            try
            {
                if (!File.Exists(path))
                {
                    bEndOfFile = true;
                    return false;
                }
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                {
                    if (nSeekPosition >= stream.Length)
                    {
                        bEndOfFile = true;
                        return true;
                    }
                    stream.Seek(nSeekPosition, SeekOrigin.Begin);
                    byte[] buffer = new byte[(int)Math.Min(nMaxBytes, stream.Length - nSeekPosition)];
                    int read = stream.Read(buffer, 0, buffer.Length);
                    int skip = (nSeekPosition == 0 && read >= 3 && buffer[0] == 0xEF && buffer[1] == 0xBB && buffer[2] == 0xBF) ? 3 : 0;
                    string text = Encoding.UTF8.GetString(buffer, skip, read - skip);
                    bool atEnd = nSeekPosition + read >= stream.Length;
                    int cut = text.Length;
                    if (!atEnd)
                    {
                        int lastEnd = text.LastIndexOf(strEnd, StringComparison.Ordinal);
                        cut = lastEnd < 0 ? 0 : lastEnd + strEnd.Length;
                        if (cut == 0 && read == buffer.Length)
                        {
                            // One entry longer than the buffer: hand it on whole rather than stall.
                            cut = text.Length;
                        }
                    }
                    string part = text.Substring(0, cut);
                    int first = part.IndexOf(strStart, StringComparison.Ordinal);
                    strData = first > 0 && part.Substring(0, first).Trim().Length == 0 ? part.Substring(first) : part;
                    nSeekPosition += skip + Encoding.UTF8.GetByteCount(part);
                    bEndOfFile = nSeekPosition >= stream.Length;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads line number nLine (from 0) of a UTF-8 file and moves nLine to the next line.
        /// Returns false, with bEndOfFile set, when the file has no such line.
        /// </summary>
        public bool ReadUTF8FileLine(string strFilePath, ref long nLine, ref string strLine, ref bool bEndOfFile)
        {
            string path = NativePath(strFilePath);
            try
            {
                if (!File.Exists(path))
                {
                    return false;
                }
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                using (StreamReader reader = new StreamReader(stream, Encoding.UTF8, true))
                {
                    string line = null;
                    for (long i = 0; i <= nLine; i++)
                    {
                        line = reader.ReadLine();
                        if (line == null)
                        {
                            bEndOfFile = true;
                            return false;
                        }
                    }
                    strLine = line;
                    nLine++;
                    bEndOfFile = reader.Peek() < 0;
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>Deletes a file (bIsFolder false) or a folder with all it holds; never throws.</summary>
        public static void Delete(bool bIsFolder, string strPath)
        {
            try
            {
                string path = NativePath(strPath);
                if (bIsFolder)
                {
                    ForceDeleteDirectory(strPath);
                }
                else if (File.Exists(path))
                {
                    File.SetAttributes(path, FileAttributes.Normal);
                    File.Delete(path);
                }
            }
            catch
            {
            }
        }

        /// <summary>Deletes a file, clearing a read-only attribute first. True when it is gone.</summary>
        public static bool DeleteFileEx(string strFilePath)
        {
            try
            {
                string path = NativePath(strFilePath);
                if (File.Exists(path))
                {
                    File.SetAttributes(path, FileAttributes.Normal);
                    File.Delete(path);
                }
                return !File.Exists(path);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>Deletes a backup data file; a missing file is not an error.</summary>
        public static void DeleteBackupFile(string strFilePath)
        {
            DeleteFileEx(strFilePath);
        }

        /// <summary>
        /// Removes a backup set folder, trying up to seven times a second apart while another
        /// process still holds files in it.
        /// </summary>
        public static void DeleteBackupsetfolder(string strFolderPath)
        {
            for (int attempt = 0; attempt < 7; attempt++)
            {
                Thread.Sleep(1000);
                ForceDeleteDirectory(strFolderPath);
                if (!Directory.Exists(NativePath(strFolderPath)))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Removes a folder tree, clearing read-only and hidden attributes on the way; never
        /// throws. Callers check Directory.Exists afterwards.
        /// </summary>
        public static void ForceDeleteDirectory(string strPath)
        {
            try
            {
                DirectoryInfo root = new DirectoryInfo(NativePath(strPath));
                if (!root.Exists)
                {
                    return;
                }
                Stack<DirectoryInfo> stack = new Stack<DirectoryInfo>();
                stack.Push(root);
                while (stack.Count > 0)
                {
                    DirectoryInfo dir = stack.Pop();
                    dir.Attributes &= ~(FileAttributes.ReadOnly | FileAttributes.Hidden);
                    foreach (DirectoryInfo child in dir.GetDirectories())
                    {
                        stack.Push(child);
                    }
                    foreach (FileInfo file in dir.GetFiles())
                    {
                        file.Attributes = FileAttributes.Normal;
                        file.Delete();
                    }
                }
                root.Delete(true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates the folders that hold the path's last part: "C:\a\b\" makes C:\a\b, "C:\a\f.txt"
        /// makes C:\a. True when that folder exists afterwards.
        /// </summary>
        public static bool CreateDirStructure(string strPath)
        {
            try
            {
                string path = Path.GetDirectoryName(NativePath(strPath)) ?? NativePath(strPath);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return Directory.Exists(path);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>True when a file exists; long paths are given the \\?\ form on Windows.</summary>
        public static bool FileExists_Long(string strFilePath)
        {
            return !string.IsNullOrEmpty(strFilePath) && File.Exists(NativePath(strFilePath));
        }

        /// <summary>True when a file exists.</summary>
        public static bool FileExists(string strFilePath)
        {
            return FileExists_Long(strFilePath);
        }

        /// <summary>True when a folder exists.</summary>
        public static bool DirectoryExists_Long(string strPath)
        {
            return !string.IsNullOrEmpty(strPath) && Directory.Exists(NativePath(strPath));
        }

        /// <summary>
        /// True when the path is a folder; for a file, nSize receives its length. bFollowLink
        /// treats a junction or link to a folder as a folder.
        /// </summary>
        public bool IsDirectory(string strPath, bool bFollowLink, ref long nSize)
        {
            try
            {
                string path = NativePath(strPath);
                if (Directory.Exists(path))
                {
                    DirectoryInfo info = new DirectoryInfo(path);
                    return bFollowLink || (info.Attributes & FileAttributes.ReparsePoint) == 0;
                }
                if (File.Exists(path))
                {
                    nSize = new FileInfo(path).Length;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Moves every file of a folder into another, replacing files of the same name.
        /// </summary>
        public void MoveFiles(string strSourceFolder, string strDestFolder)
        {
            try
            {
                string source = NativePath(strSourceFolder);
                string dest = NativePath(strDestFolder);
                if (!Directory.Exists(source))
                {
                    return;
                }
                Directory.CreateDirectory(dest);
                foreach (string file in Directory.GetFiles(source))
                {
                    string target = Path.Combine(dest, Path.GetFileName(file));
                    if (File.Exists(target))
                    {
                        File.Delete(target);
                    }
                    File.Move(file, target);
                }
            }
            catch (Exception ex)
            {
                Write_Trace("MoveFiles: " + ex.Message);
            }
        }

        /// <summary>
        /// Gives a file name in strFolder made of the prefix, a number and the extension that no
        /// file holds yet: the plain name (prefix and extension) while no such file is in the way,
        /// so that a caller that reads the plain name afterwards reads what the engine wrote.
        /// </summary>
        public void VerifyAndReassignFileName(string strFolder, string strPrefix, string strExtension, ref string strFileName)
        {
            int index = 0;
            string name;
            do
            {
                name = strPrefix + (index == 0 ? string.Empty : index.ToString()) + strExtension;
                index++;
            }
            while (File.Exists(NativePath(JoinPath(strFolder, name))));
            strFileName = name;
        }

        /// <summary>The path as this system's file calls take it: backslashes become '/' off Windows.</summary>
        internal static string NativePath(string path)
        {
            if (string.IsNullOrEmpty(path) || Path.DirectorySeparatorChar == '\\')
            {
                return path;
            }
            return path.Replace('\\', '/');
        }

        private static bool ReadText(string filePath, Encoding encoding, bool bFirstLine, ref string strData)
        {
            string path = NativePath(filePath);
            try
            {
                if (string.IsNullOrEmpty(path) || !File.Exists(path))
                {
                    return false;
                }
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                using (StreamReader reader = new StreamReader(stream, encoding, true))
                {
                    if (!reader.EndOfStream)
                    {
                        strData = bFirstLine ? reader.ReadLine() : reader.ReadToEnd();
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        private static bool WriteText(string filePath, string strData, Encoding encoding, bool bAppend)
        {
            string path = NativePath(filePath);
            try
            {
                lock (s_FileLock)
                {
                    EnsureFolderOf(path);
                    using (StreamWriter writer = new StreamWriter(path, bAppend, encoding))
                    {
                        writer.Write(strData ?? string.Empty);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
