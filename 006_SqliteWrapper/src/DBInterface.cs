using System;
using System.Data;
using System.Threading;

namespace SqliteWrapper
{
	/// <summary>
	/// This class provides an interface on top of the C-interface for SQLITE
	/// </summary>
	public class DBInterface : object
	{

		#region Class Data
		/// <summary>
		/// The pointer to the pointer which corresponds to the opened database
		/// </summary>
		private IntPtr dbPointer;
		/// <summary>
		/// Holds the path given to the last OpenDataBase call; it is set even when the native open
		/// failed.
		/// </summary>
		private string DBPath = string.Empty;
		public string Name
		{
			get { return DBPath; }
		}
		/// <summary>
		///Property function for the data base pointer
		/// </summary>
		public IntPtr DBPointer
		{
			get
			{
				return dbPointer;
			}
		}
		 

		#endregion


		#region Constructor

		public DBInterface(){}


		#endregion

		#region Public Methods

		/// <summary>
		/// This function is used to open the database whose path is passed as a parameter
		/// </summary>
		/// <param name="databasePath">the complete filepath for the database</param>
		public Result OpenDataBase(string databasePath)
		{
			bool bSuccess = true;
			string strMessage = string.Empty;
			try
			{
				IntPtr pathUtf8 = Util.StringToPointer(databasePath);
				// The native open writes a handle even on failure, so the error text below is read
				// through that same handle.
				int iResult = SqliteDefinitions.sqlite3_open(pathUtf8,out dbPointer);
				// The UTF-8 copy came from the process heap in StringToPointer, so it is released
				// on that heap once the open call has returned.
				SqliteDefinitions.HeapFree(SqliteDefinitions.GetProcessHeap(), 0, pathUtf8);
				
				if(iResult != 0)
				{
					string strErrMsg = string.Empty;
					strErrMsg = Util.PointerToString(SqliteDefinitions.sqlite3_errmsg(dbPointer));
					SqliteDefinitions.sqlite3_close(dbPointer);
					dbPointer = IntPtr.Zero;
					bSuccess = false;
					strMessage = string.Format("[ERROR] Unable to open mdb: error string: {0} for path {1}",strErrMsg,databasePath);
				}
				DBPath = databasePath;
			}
			catch (Exception ex)
			{
				bSuccess = false;
				strMessage = ex.ToString();
			}
			return new Result(bSuccess,strMessage);
		}

		/// <summary>
		/// This is used to close the Database
		/// </summary>
		public Result CloseDatabase()
		{
			bool bSuccess = true;
			string strMessage = string.Empty;
			try
			{
				int iResult = SqliteDefinitions.sqlite3_close(dbPointer);
				if(iResult == 0)
				{
					// Cleared only when the close succeeds, so a failed close keeps the handle for
					// a later retry.
					dbPointer = IntPtr.Zero;
				}
				else
				{
					string strErrMsg = string.Empty;
					strErrMsg = Util.PointerToString(SqliteDefinitions.sqlite3_errmsg(dbPointer));
					bSuccess = false;
					strMessage = string.Format("[Failed]Error in CloseDatabase. Reason: {0}",strErrMsg);
				}
			}
			catch(Exception ex)
			{
				bSuccess = false;
				strMessage = ex.ToString();
			}
			
			return new Result(bSuccess,strMessage);
		}

		/// <summary>
		/// This method executes a DML statement.
		/// Example UPDATE, INSERT, DELETE statements
		/// </summary>
		/// <param name="query">Valid SQL statement</param>
		/// <returns></returns>
		public Result ExecuteDML(string query)
		{
			IntPtr pException = IntPtr.Zero;
			IntPtr pszUtf8 = Util.StringToPointer(query);
			int iResult = -1;
			Result res = null;
			bool bSuccess = false;
			string strMessage = string.Empty;
			try
			{
				// With no open database the call reports MISUSE and does not reach the native
				// exec.
				if(dbPointer != IntPtr.Zero)
				{
					iResult = SqliteDefinitions.sqlite3_exec(dbPointer, pszUtf8, IntPtr.Zero, IntPtr.Zero, out pException);
					// The query buffer is released right after the exec; when the database is
					// closed it is released in the finally block instead.
					SqliteDefinitions.HeapFree(SqliteDefinitions.GetProcessHeap(), 0, pszUtf8);
					pszUtf8 = IntPtr.Zero;
					if(iResult == 0)
					{
						bSuccess = true;
						// On success iResult is reused to hold the row count changed by the last
						// statement, but only the success flag and message go into the returned
						// Result.
						iResult = SqliteDefinitions.sqlite3_changes(dbPointer);
					}
					else
					{
						bSuccess = false;
						iResult = (int)SqliteResult.ERROR;
					}
				}
				else
				{
					iResult = (int)SqliteResult.MISUSE;
					bSuccess = false;
				}
				if(!bSuccess)
				{
					strMessage = Util.PointerToString(SqliteDefinitions.sqlite3_errmsg(dbPointer));
				}
					res = new Result(bSuccess,strMessage);
			}
			catch (Exception e)
			{
				res = new Result(false,e.Message);
			}
			finally
			{
			    pException = IntPtr.Zero;
				if(pszUtf8 != IntPtr.Zero)
					SqliteDefinitions.HeapFree(SqliteDefinitions.GetProcessHeap(), 0, pszUtf8);
				pszUtf8 = IntPtr.Zero;
			}
			return res;
		}


		/// <summary>
		/// This returns a DBStatement
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public DBStatement GetDBStatement(string query,bool IsQuery)
		{
			IntPtr ppTail= IntPtr.Zero;
			IntPtr multiByteQry;
			IntPtr hStm = IntPtr.Zero;
			int cchMultiPtr=0;
			int tries=0;
			try
			{
				do
				{
					// Up to three prepare attempts are made, with a two second pause before each
					// retry, while no statement handle comes back.
					if (tries > 0)
					{
						Thread.Sleep(2000);
					}
					multiByteQry = Util.StringToPointer(query);
					// The byte length is taken from the NUL-terminated UTF-8 copy, so multi-byte
					// characters are counted in bytes, not characters.
					cchMultiPtr = SqliteDefinitions.lstrlen(multiByteQry);
					SqliteDefinitions.sqlite3_prepare_v2(dbPointer, multiByteQry, cchMultiPtr, out hStm, out ppTail);
					SqliteDefinitions.HeapFree(SqliteDefinitions.GetProcessHeap(), 0, multiByteQry);
					tries++;
				} while (hStm == IntPtr.Zero && tries < 3);

				// The statement object is returned even when every attempt failed, in which case
				// its VMPointer is zero.
				if(!IsQuery)
					return new DBCommand(dbPointer, hStm);
				else
					return new DBQuery(dbPointer, hStm);
			}
			catch
			{
				return null;
			}
			finally
			{
				multiByteQry = IntPtr.Zero;
				ppTail = IntPtr.Zero;
			}
		}


		/// <summary>
		/// This method executes a query that will return some data
		/// Most likely a select query
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public DBResult ExecuteQuery(string query)
		{
			DBQuery dbQuery = null;
			DBResult res = null;
			try
			{
				DBStatement stmt = this.GetDBStatement(query,true);
				if(stmt is DBQuery)
				{
					dbQuery = stmt as DBQuery;
					res = ExecuteQuery(dbQuery);

				}
				else
				{
					res = new DBResult(false,"not a valid query handle",null);
				}
			}
			catch(Exception ex)
			{
				// Failures are only appended to a trace file, and null is returned to the caller.
				System.IO.File.AppendAllText("E:\\DBTrace.txt",ex.ToString());
			}
			return res;
		}


		public int GetColumnCount(string query)
		{
			try
			{
				int count = 0;
				DBQuery stmt = (DBQuery)this.GetDBStatement(query,true);
				// The column count comes from the prepared statement before stepping; it is
				// returned only if the full read succeeds, otherwise 0.
				int iCols = SqliteDefinitions.sqlite3_column_count(stmt.VMPointer);
				DBResult res = this.ExecuteQuery(stmt);
				if(res.IsSuccess)
					count = iCols;
			
				return count;
			}
			catch
			{
				return 0;
			}
		}


		/// <summary>
		/// The data of the returned value needs to be typecasted to a datatable
		/// </summary>
		/// <example>
		/// DBResult res = (DBResult)ExecuteQuery(query);
		/// if(res.IsSuccess)
		///		 dt = (DataTable)res.Data
		/// else
		///		 MessageBox.Show("Unable to fetch data due to : " + res.Message);
		/// </example>
		/// <param name="dbquery">A select query</param>
		/// <returns>The result is a datatable</returns>
		public DBResult ExecuteQuery(DBQuery dbquery)
		{
			int iResult = -1;
			bool bSuccess = true;
			string strMessage = string.Empty;
			DataTable dt =new DataTable();
			try
			{
				try
				{
					int iCols = -1;
					do
					{
						iResult = SqliteDefinitions.sqlite3_step(dbquery.VMPointer);
						// The column count is read once, after the first step, and that many
						// unnamed columns are added to the table.
						if(iCols == -1)
						{
							iCols = SqliteDefinitions.sqlite3_column_count(dbquery.VMPointer);
							if(iCols > 0)
							{
								for(int i = 0 ; i < iCols;i++)
								{
									dt.Columns.Add(new DataColumn());
								}
							}
						}
						if(iResult == (int)SQLResult.ROW)
						{
							DataRow dr = dt.NewRow();
							for(int j = 0 ; j < iCols ; j++)
							{
								// Every value is stored as a string; BLOB and NULL columns come
								// back as an empty string.
								dr[j] = dbquery.GetFieldValue(j);
							}
							dt.Rows.Add(dr);
						}

					}while(iResult == (int)SQLResult.ROW);
					
					// Any step result other than ROW or DONE is treated as a failure, and the
					// native error text becomes the message.
					if(iResult != (int)SQLResult.DONE && iResult !=  (int)SQLResult.ROW)
					{
						bSuccess = false;
						strMessage = Util.PointerToString(SqliteDefinitions.sqlite3_errmsg(dbPointer));
					}


				}
				catch(Exception ex)
				{
					bSuccess = false;
					strMessage = ex.ToString();
				}
			}
			finally
			{
				// The statement is always finalized here, so a DBQuery cannot be run again after
				// this call.
				SqliteDefinitions.sqlite3_finalize(dbquery.VMPointer);
			}
			return new DBResult(bSuccess,strMessage,dt);
		}

		/// <summary>
		/// Use this method to execute a statement which does not return data
		/// use ExecuteDML for DML statements given as text
		/// 
		/// for existing statement. similar to SQLiteStatement.ExecuteNonQuery(string cmd);
		/// </summary>
		/// <param name="dbCommand"></param>
		/// <returns></returns>
		public DBResult ExecuteNonQuery(DBCommand dbCommand)
		{
			IntPtr hStm = IntPtr.Zero;
			int iChanges = -1;
			string strMessage = string.Empty;
			hStm = dbCommand.VMPointer;
			// The first native step result is kept in iChanges; it is the DONE code on success,
			// not a count.
			iChanges = SqliteDefinitions.sqlite3_step(hStm);
			long updateCount=0;
			if(iChanges == (int)SQLResult.DONE)
			{
				updateCount = SqliteDefinitions.sqlite3_changes(dbCommand.DBPointer);
				// After DONE the statement is reset and its bindings cleared so the same command
				// can be bound and run again.
				iChanges = SqliteDefinitions.sqlite3reset(dbCommand.VMPointer);
				if(iChanges != 0)
				{
					strMessage = Util.PointerToString(SqliteDefinitions.sqlite3_errmsg(dbPointer));
				}
				SqliteDefinitions.clear_bindings(dbCommand.VMPointer);
			}
			else
			{
				strMessage = Util.PointerToString(SqliteDefinitions.sqlite3_errmsg(dbPointer));
				// On failure the statement is neither reset nor cleared.
				return new DBResult(false,strMessage,iChanges);
			}
			// iChanges holds the reset result here (0 on success), while the changed-row count is
			// carried in UpdateCount.
			return new DBResult(true,string.Empty,iChanges,updateCount);
		}

		#endregion
	}
}
