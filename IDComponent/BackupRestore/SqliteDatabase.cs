/*
 * Wraps the native sqlite3 library through P/Invoke. The constructor opens a connection handle
 * kept in m_Db. Execute prepares one statement, binds each value as UTF-8 text to its ? mark, and
 * steps through the results, turning every column into a string. Each statement is finalized
 * whether Execute succeeds or throws. Dispose closes the handle, so calls follow the order
 * construct, Execute any number of times, Dispose.
 */
namespace IDComponent.BackupRestore
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// The few calls of the native sqlite3 library that the local databases of this library
    /// use (permission database, local backup database): open, run with text parameters, read rows.
    /// </summary>
    internal sealed class SqliteDatabase : IDisposable
    {
        private const int SQLITE_ROW = 100;
        private const int SQLITE_DONE = 101;
        /// <summary>
        /// The value -1 tells sqlite to copy bound bytes at once, so the managed arrays may move or
        /// be collected after sqlite3_bind_text returns.
        /// </summary>
        private static readonly IntPtr SQLITE_TRANSIENT = new IntPtr(-1);

        [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
        private static extern int sqlite3_open_v2(byte[] filename, out IntPtr db, int flags, IntPtr vfs);

        [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
        private static extern int sqlite3_close(IntPtr db);

        [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
        private static extern int sqlite3_prepare_v2(IntPtr db, byte[] sql, int nBytes, out IntPtr stmt, IntPtr tail);

        [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
        private static extern int sqlite3_bind_text(IntPtr stmt, int index, byte[] value, int nBytes, IntPtr destructor);

        [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
        private static extern int sqlite3_step(IntPtr stmt);

        [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
        private static extern int sqlite3_finalize(IntPtr stmt);

        [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
        private static extern int sqlite3_column_count(IntPtr stmt);

        [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr sqlite3_column_text(IntPtr stmt, int index);

        [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
        private static extern int sqlite3_column_bytes(IntPtr stmt, int index);

        [DllImport("sqlite3", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr sqlite3_errmsg(IntPtr db);

        /// <summary>
        /// Native connection handle; it is IntPtr.Zero after Dispose.
        /// </summary>
        private IntPtr m_Db;

        /// <summary>Opens the database file, creating it when missing.</summary>
        public SqliteDatabase(string sPath)
        {
            // SQLITE_OPEN_READWRITE | SQLITE_OPEN_CREATE | SQLITE_OPEN_FULLMUTEX
            int rc = sqlite3_open_v2(Utf8(sPath), out m_Db, 0x2 | 0x4 | 0x10000, IntPtr.Zero);
            if (rc != 0)
            {
                // sqlite usually returns a handle even when opening fails, so it is closed here
                // before throwing.
                sqlite3_close(m_Db);
                throw new InvalidOperationException("Cannot open database " + sPath);
            }
        }

        /// <summary>Runs a statement whose ? marks take the given values in order; returns the rows.</summary>
        public List<string[]> Execute(string sSql, params string[] values)
        {
            IntPtr stmt;
            // A length of -1 makes sqlite read the SQL up to the NUL that Utf8 appends. Only the
            // first statement is prepared, because the tail is not returned.
            if (sqlite3_prepare_v2(m_Db, Utf8(sSql), -1, out stmt, IntPtr.Zero) != 0)
            {
                throw new InvalidOperationException(Marshal.PtrToStringAnsi(sqlite3_errmsg(m_Db)));
            }
            List<string[]> rows = new List<string[]>();
            try
            {
                // Parameter indexes start at 1, so values[0] fills the first ?. A null value is
                // bound as empty text, not SQL NULL: ("a", null) binds "a" and "".
                for (int i = 0; i < values.Length; i++)
                {
                    byte[] value = Encoding.UTF8.GetBytes(values[i] ?? string.Empty);
                    sqlite3_bind_text(stmt, i + 1, value, value.Length, SQLITE_TRANSIENT);
                }
                int rc;
                while ((rc = sqlite3_step(stmt)) == SQLITE_ROW)
                {
                    int count = sqlite3_column_count(stmt);
                    string[] row = new string[count];
                    for (int c = 0; c < count; c++)
                    {
                        IntPtr text = sqlite3_column_text(stmt, c);
                        // The length is read after sqlite3_column_text so it counts the UTF-8
                        // bytes. A NULL column gives a zero pointer and length 0, which becomes
                        // "".
                        int length = sqlite3_column_bytes(stmt, c);
                        byte[] bytes = new byte[length];
                        if (text != IntPtr.Zero)
                        {
                            Marshal.Copy(text, bytes, 0, length);
                        }
                        row[c] = Encoding.UTF8.GetString(bytes);
                    }
                    rows.Add(row);
                }
                // Any code other than DONE, such as a busy or constraint error, ends the loop and
                // raises the connection's message.
                if (rc != SQLITE_DONE)
                {
                    throw new InvalidOperationException(Marshal.PtrToStringAnsi(sqlite3_errmsg(m_Db)));
                }
            }
            finally
            {
                sqlite3_finalize(stmt);
            }
            return rows;
        }

        public void Dispose()
        {
            // Zeroing the handle makes a second Dispose do nothing.
            if (m_Db != IntPtr.Zero)
            {
                sqlite3_close(m_Db);
                m_Db = IntPtr.Zero;
            }
        }

        private static byte[] Utf8(string s)
        {
            // The trailing NUL ends the string for the C functions that take no length, such as
            // sqlite3_open_v2.
            return Encoding.UTF8.GetBytes(s + "\0");
        }
    }
}
