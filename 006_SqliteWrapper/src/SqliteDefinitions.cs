using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SqliteWrapper
{
	/// <summary>
	/// This class is used to define different function prototypes 
	/// defined by SQLITE
	/// </summary>
	public class SqliteDefinitions
	{
		#region Class Methods
		/// <summary>
		/// This function opens a database with the path specified by the filename parameter
		/// </summary>
		/// <param name="filename">Pointer to the UTF-8 encoded complete path of the database to be opened</param>
		/// <param name="db">The pointer returned by the function</param>
		/// <returns>int</returns>
		[DllImport("sqlite3.dll")]
		public static extern int sqlite3_open(IntPtr filename, out IntPtr db);
		
		/// <summary>
		/// This function closes the database connection that was opened using the sqlite3_open function
		/// </summary>
		/// <param name="db"></param>
		/// <returns></returns>
		[DllImport("sqlite3.dll")]
		public static extern int sqlite3_close(IntPtr db);

		/// <summary>
		/// This function prepares the query, i.e. the code is compiled to check for syntax errors
		/// </summary>		
		[DllImport("sqlite3.dll")]
		public static extern int sqlite3_prepare_v2(
				IntPtr db,          /* Database handle */
				[MarshalAs(UnmanagedType.LPUTF8Str)] string zSql,       /* SQL statement, UTF-8 encoded */
				int nByte,          /* Maximum length of zSql in bytes. */
				out IntPtr ppStmpt,  /* OUT: Statement handle */
				IntPtr pzTail     /* OUT: Pointer to unused portion of zSql */
			);

		/// <summary>
		/// This method evaluates the statement.
		/// Return one of the SQLITE RESULT codes
		/// </summary>
		/// <param name="stmHandle"></param>
		/// <returns></returns>
		[DllImport("sqlite3.dll")]
		public static extern int sqlite3_step(IntPtr stmHandle);


		/// <summary>
		/// This mehod resets the bindings of a statement (Make all binded parameters NULL) 
		/// </summary>
		/// <param name="hStm"></param>
		/// <returns></returns>
		[DllImport("sqlite3.dll", EntryPoint="sqlite3_clear_bindings", CallingConvention=CallingConvention.Cdecl)]
		public static extern int clear_bindings(IntPtr hStm);

		/// <summary>
		///This function destroys the prepared statement object
		///The statement has to destroyed/finalized after every query that 
		///has been executed 
		/// </summary>
		[DllImport("sqlite3.dll")]
		public static extern int sqlite3_finalize(IntPtr stmHandle);


		/// <summary>
		/// This function returns the numbe rof columns in the result set	
		/// </summary>
		/// <param name="stmHandle"></param>
		/// <returns></returns>
		[DllImport("sqlite3.dll")]
		public static extern int sqlite3_column_count( IntPtr stmHandle );

		
		/// <summary>
		/// fetch the column names fromthe result set
		/// </summary>
		/// <returns></returns>
		[DllImport("sqlite3")]
		private static extern IntPtr sqlite3_column_name( IntPtr statement,
			int columnNumber
			);

		/// <summary>
		/// A "decorated" column is one where the result column
		/// name is a string literal that includes meta-data.
		/// The meta-data may include database name, table name, and
		/// column name.
		///
		///SQLITE_API extern const char *sqlite3_column_origin_name(sqlite3_stmt * , int);
		/// </summary>
		/// <param name="stmHandle"></param>
		/// <param name="iCol"></param>
		/// <returns></returns>
		[DllImport("sqlite3.dll")]
		public static extern IntPtr sqlite3_column_origin_name(IntPtr stmHandle, int iCol);

		/// <summary>
		/// fetch the table column names from the result set.
		/// </summary>
		/// <param name="statement"></param>
		/// <param name="columnNumber"></param>
		/// <returns></returns>
		[DllImport("sqlite3")]
		private static extern IntPtr sqlite3_column_table_name( IntPtr statement,
			int columnNumber
			);	


		/// <summary>
		///get the datatype of the field vlaue from the result set
		///the type is used to determine what is the datatype that 
		///the vlaues have.. convert the value into that data type 
		/// </summary>
		[DllImport("sqlite3.dll")]
		public static extern int sqlite3_column_type(IntPtr stmHandle, int iCol);

		
		/// <summary>
		/// This function returns a numeric value for the passed in column from the passed statement
		/// </summary>
		[DllImport("sqlite3.dll")]
		public static extern int sqlite3_column_int(IntPtr stmHandle, int iCol);

		/// <summary>
		/// This function returns a string value for the passed in column from the passed statement
		/// </summary>
		[DllImport("sqlite3.dll")]
		public static extern IntPtr sqlite3_column_text(IntPtr stmHandle, int iCol);
		
		/// <summary>
		/// This function returns a floating point value for the passed in column from the passed statement
		/// </summary>
		[DllImport("sqlite3.dll")]
		public static extern double sqlite3_column_double(IntPtr stmHandle, int iCol);


		/// <summary>
		/// BIND PARAMETERS TO QUERY 
		/// </summary>
		[DllImport("sqlite3.dll", EntryPoint="sqlite3_bind_parameter_count")]
		public static extern int bind_parameter_count(IntPtr hStm);

		/// <summary>
		/// Native parameter positions used by these bind functions start at 1.
		/// </summary>
		[DllImport("sqlite3.dll", EntryPoint="sqlite3_bind_parameter_name")]
		public static extern IntPtr bind_parameter_name(IntPtr hStm, int n);

		[DllImport("sqlite3.dll", EntryPoint="sqlite3_bind_blob")]
		public static extern int bind_blob(IntPtr hStm, int n, byte[] blob, int length, IntPtr freetype);

		[DllImport("sqlite3.dll", EntryPoint="sqlite3_bind_double")]
		public static extern int bind_double(IntPtr hStm, int n, double value);

		[DllImport("sqlite3.dll", EntryPoint="sqlite3_bind_int")]
		public static extern int bind_int(IntPtr hStm, int n, int value);

		[DllImport("sqlite3.dll", EntryPoint="sqlite3_bind_int64")]
		public static extern int bind_int64(IntPtr hStm, int n, long value);

		[DllImport("sqlite3.dll", EntryPoint="sqlite3_bind_null")]
		public static extern int bind_null(IntPtr hStm, int n);

		/// <summary>
		/// length is in bytes, not characters; TRANSIENT (-1) as freetype makes the library keep
		/// its own copy.
		/// </summary>
		[DllImport("sqlite3.dll", EntryPoint="sqlite3_bind_text")]
		public static extern int bind_text(IntPtr hStm, int n, byte[] value, int length, IntPtr freetype);


		[DllImport("sqlite3.dll")]
		public static extern int sqlite3_changes(IntPtr i);



		/// <summary>
		/// This is used to free the memory associated with the pointer
		/// </summary>
		/// <param name="error"></param>
		[DllImport("sqlite3")]
		public static extern IntPtr sqlite3_free(IntPtr error);



		/// <summary>
		/// This function is used to reset the query to its original state
		/// </summary>
		/// <example>
		///  	bool bRead = false;
		///		int result = sqlite3_step(hStmt);
		///		if(SQLITE_ROW == result ) 
		///		{
		///			bRead = true;
  		///		} 
		///		
		///		//Reset the query
		///		result = sqlite3reset(hStmt);
		/// </example>
		/// <param name="statementhandle"></param>
		[DllImport("Sqlite3.Dll", EntryPoint="sqlite3_reset")]
		public static extern int sqlite3reset(IntPtr statementhandle);

		[DllImport("kernel32.dll")]
		public static extern int GetLongPathName([MarshalAs(UnmanagedType.LPTStr)] string path, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder longPath, int longPathLength);

		[DllImport("kernel32")]
		public static extern IntPtr HeapAlloc(IntPtr heap, uint flags, uint bytes);

		[DllImport("kernel32")]
		public static extern bool HeapFree(IntPtr heap, uint flags, IntPtr block);
		
		[DllImport("kernel32")]
		public static extern IntPtr GetProcessHeap();

		[DllImport("kernel32")]
		public static extern int lstrlen(IntPtr str);

		[DllImport("sqlite3")]
		public static extern int sqlite3_exec(IntPtr database, IntPtr query,IntPtr callback, IntPtr arguments, out IntPtr error);

		[DllImport("sqlite3")]
		public static extern IntPtr sqlite3_errmsg(IntPtr database);

		/// <summary>
		/// This overload takes a caller-built UTF-8 buffer, so the text is not re-marshalled to the
		/// ANSI code page.
		/// </summary>
		[DllImport("sqlite3")]
		public static extern int sqlite3_prepare_v2(IntPtr database, IntPtr query, 
			int length, out IntPtr statement, out IntPtr tail);

		[DllImport("kernel32.dll")]
		public static extern int WritePrivateProfileString(string ApplicationName, string KeyName, string StrValue, string FileName);
		#endregion
	}

	/// <summary>
	/// This Class is used to hold all the Enumerations related to Database
	/// </summary>
	public enum SqliteResult
	{
		/// <summary>
		/// Values match the native result codes; ROW and DONE come only from stepping.
		/// </summary>
		OK          =   0,   /* Successful result */
		ERROR       =   1,   /* SQL error or missing database */
		INTERNAL    =   2,   /* An internal logic error in SQLite */
		PERM        =   3,   /* Access permission denied */
		ABORT       =   4,   /* Callback routine requested an abort */
		BUSY        =   5,   /* The database file is locked */
		LOCKED      =   6,   /* A table in the database is locked */
		NOMEM       =   7,   /* A malloc() failed */
		READONLY    =   8,   /* Attempt to write a readonly database */
		INTERRUPT   =   9,   /* Operation terminated by sqlite3_interrupt()*/
		IOERR       =  10,   /* Some kind of disk I/O error occurred */
		CORRUPT     =  11,   /* The database disk image is malformed */
		NOTFOUND    =  12,   /* (Internal Only) Table or record not found */
		FULL        =  13,   /* Insertion failed because database is full */
		CANTOPEN    =  14,   /* Unable to open the database file */
		PROTOCOL    =  15,   /* Database lock protocol error */
		EMPTY       =  16,   /* Database is empty */
		SCHEMA      =  17,   /* The database schema changed */
		TOOBIG      =  18,   /* Too much data for one row of a table */
		CONSTRAINT  =  19,   /* Abort due to contraint violation */
		MISMATCH    =  20,   /* Data type mismatch */
		MISUSE      =  21,   /* Library used incorrectly */
		NOLFS       =  22,   /* Uses OS features not supported on host */
		AUTH        =  23,   /* Authorization denied */
		FORMAT      =  24,   /* Auxiliary database format error */
		RANGE       =  25,   /* 2nd parameter to sqlite3_bind out of range */
		NOTADB      =  26,   /* File opened that is not a database file */
		ROW         =  100,  /* sqlite3_step() has another row ready */
		DONE        =  101,   /* sqlite3_step() has finished executing */
		/// <summary>
		/// Not a native code; it has no use in the code shown.
		/// </summary>
		NULL_COLUMN = -2
	}

	public enum SQLResult
	{
		OK          =   0,   /* Successful result */
		ERROR       =   1,   /* SQL error or missing database */
		INTERNAL    =   2,   /* An internal logic error in SQLite */
		PERM        =   3,   /* Access permission denied */
		ABORT       =   4,   /* Callback routine requested an abort */
		BUSY        =   5,   /* The database file is locked */
		LOCKED      =   6,   /* A table in the database is locked */
		NOMEM       =   7,   /* A malloc() failed */
		READONLY    =   8,   /* Attempt to write a readonly database */
		INTERRUPT   =   9,   /* Operation terminated by sqlite3_interrupt()*/
		IOERR       =  10,   /* Some kind of disk I/O error occurred */
		CORRUPT     =  11,   /* The database disk image is malformed */
		NOTFOUND    =  12,   /* (Internal Only) Table or record not found */
		FULL        =  13,   /* Insertion failed because database is full */
		CANTOPEN    =  14,   /* Unable to open the database file */
		PROTOCOL    =  15,   /* Database lock protocol error */
		EMPTY       =  16,   /* Database is empty */
		SCHEMA      =  17,   /* The database schema changed */
		TOOBIG      =  18,   /* Too much data for one row of a table */
		CONSTRAINT  =  19,   /* Abort due to contraint violation */
		MISMATCH    =  20,   /* Data type mismatch */
		MISUSE      =  21,   /* Library used incorrectly */
		NOLFS       =  22,   /* Uses OS features not supported on host */
		AUTH        =  23,   /* Authorization denied */
		FORMAT      =  24,   /* Auxiliary database format error */
		RANGE       =  25,   /* 2nd parameter to sqlite3_bind out of range */
		NOTADB      =  26,   /* File opened that is not a database file */
		ROW         =  100,  /* sqlite3_step() has another row ready */
		DONE        =  101,   /* sqlite3_step() has finished executing */
		NULL_COLUMN = -2
	}



	/// <summary>
	/// Types used to specify properties for opening the database
	/// </summary>
	public enum Access
	{
		EXISTS      = 0,
		READWRITE   = 1,
		READ        = 2
	}


	/// <summary>
	/// Types used to specify fixed values for data stored in database.
	/// </summary>
	public enum DataType: int
	{
		/// <summary>
		/// Match the codes returned by sqlite3_column_type.
		/// </summary>
		INTEGER=1,
		FLOAT=2,
		TEXT=3,
		BLOB=4,
		NULL=5
	}
	public enum Parameter
	{
		/// <summary>
		/// Passed as the destructor argument of bind calls; -1 tells the library to copy the data.
		/// </summary>
		TRANSIENT = -1,
		STATIC = 0
	}
}
