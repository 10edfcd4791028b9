/*
 * Wraps a prepared statement that returns rows. DBInterface.ExecuteQuery steps it, calls
 * GetFieldValue once per column for each row to fill a DataTable, and then finalizes the handle.
 * Reset and BindParameter let the same statement run again with new values, following the same
 * rules as DBCommand's methods of the same names.
 */
using System;

namespace SqliteWrapper
{
	public class DBQuery:DBStatement
	{

		public DBQuery(IntPtr dbpointer, IntPtr vmpointer):base(dbpointer,vmpointer)
		{
		}

		
		#region Public Methods

		
		/// <summary>
		/// To be used to retreive data from resultset.
		/// The statement pointer of this query is used after executing the query.
		/// index is the zero based column index from the result set.
		/// </summary>
		public string GetFieldValue(int index)
		{
			// The value stays empty for BLOB and NULL columns, and also when a native call throws,
			// since the catch below swallows the exception.
			string fieldValue = string.Empty;
			IntPtr stmtHandle = VMPointer;
			try
			{
				// Only meaningful after sqlite3_step has returned ROW, and the column index here
				// starts at 0, unlike bind indexes.
				int iDataType = SqliteDefinitions.sqlite3_column_type(VMPointer,index);
				switch(iDataType)
				{
					//integer
					case (int)DataType.INTEGER:
						// Integers are fetched as text, so SQLite does the formatting, and 42
						// comes back as "42" with no managed conversion.
						fieldValue=Util.PointerToString(SqliteDefinitions.sqlite3_column_text(stmtHandle,index));
						break;

					//float
					case (int)DataType.FLOAT:
						//gets double value for a float type database field value
						//and converts it to string value....
						double fltValue = SqliteDefinitions.sqlite3_column_double(stmtHandle, index);
						// Formats with the current culture, so 2.5 may read "2,5" on some
						// machines.
						fieldValue = fltValue.ToString();
						break;
					case (int)DataType.TEXT:
						fieldValue=Util.PointerToString(SqliteDefinitions.sqlite3_column_text(stmtHandle,index));
						break;
				}
			}
			catch
			{}
			return fieldValue;
		}

		public Result Reset()
		{
			bool bSuccess = true;
			string strMessage = string.Empty;
			try
			{
				IntPtr hVm = VMPointer;

				// Rewinds the statement so it can be stepped again, and bound values are kept
				// unless cleared.
				int iRes = SqliteDefinitions.sqlite3reset(VMPointer);
				if( iRes != (int)SQLResult.OK )
				{
					bSuccess = false;
					strMessage = Util.PointerToString(SqliteDefinitions.sqlite3_errmsg(DBPointer));
				}
			}
			catch(Exception ex)
			{
				bSuccess = false;
				strMessage = ex.ToString();
			}
			return new Result(bSuccess,strMessage);
		}
		public Result BindParameter(int paramindex,object value,Type type)
		{
			try
			{
				int iResult = (int)SQLResult.OK;
				IntPtr stmtHandle = VMPointer; 

				// A null value or a null type binds SQL NULL.
				if(type == null || value == null)
				{
					iResult = SqliteDefinitions.bind_null(VMPointer,paramindex);
				}
				else
				{
					switch(type.Name)
					{
						case "Int32":
							iResult = SqliteDefinitions.bind_int(VMPointer, paramindex, Convert.ToInt32(value));
							break;

						case "String":
							byte[] utf8StringBytes = System.Text.Encoding.UTF8.GetBytes(value.ToString());
							int  nbytes = System.Text.Encoding.UTF8.GetByteCount(value.ToString());
							iResult = SqliteDefinitions.bind_text(VMPointer, paramindex, utf8StringBytes, nbytes, (IntPtr)(int)Parameter.TRANSIENT);
							break;

						case "Double":
							iResult = SqliteDefinitions.bind_double(VMPointer, paramindex, Convert.ToDouble(value));
							break;
						default:
							break;
					}
				}

				if(iResult != (int)SQLResult.OK)
					return new Result(false,"Error binding NULL param");
			}
			catch (Exception ex)
			{
				return new Result(false, ex.ToString());
			}

			return new Result(true,string.Empty);

		}
		#endregion
	}
}
