/*
 * Binds values to a prepared statement's parameters and resets the statement so it can run again.
 * DBInterface.GetDBStatement creates it, and DBInterface.ExecuteNonQuery steps it, resets it and
 * clears its bindings.
 */
using System;
using System.Text;

namespace SqliteWrapper
{
	public class DBCommand:DBStatement
	{
		public DBCommand(IntPtr dbpointer, IntPtr vmpointer) :base(dbpointer,vmpointer)
		{
		}

		#region	Class Methods

		/// <summary>
		/// Parameter indexes start at 1, as in SQLite. The bind call is chosen by the type's short
		/// Name, not by the value's runtime type, and any exception becomes a failed Result.
		/// </summary>
		public Result BindParameter(int paramindex,object value,Type type)
		{
			try
			{
				int iResult = (int)SQLResult.OK;
				IntPtr stmtHandle = VMPointer; 

				// A missing type or a missing value binds SQL NULL.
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
							byte[] utf8StringBytes = Encoding.UTF8.GetBytes(value.ToString());
							int  nbytes = Encoding.UTF8.GetByteCount(value.ToString());
							// TRANSIENT makes SQLite copy the bytes, so the managed array need not
							// outlive this call.
							iResult = SqliteDefinitions.bind_text(VMPointer, paramindex, utf8StringBytes, nbytes, (IntPtr)(int)Parameter.TRANSIENT);
							break;

						case "Double":
							iResult = SqliteDefinitions.bind_double(VMPointer, paramindex, Convert.ToDouble(value));
							break;
						// Any other type name, such as Int64, binds nothing and still returns
						// success.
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


		public Result BindParameter(int paramindex)
		{
			return this.BindParameter(paramindex, null, null);
		}


		public Result Reset()
		{
			bool bSuccess = true;
			string strMessage = string.Empty;
			try
			{
				IntPtr hVm = VMPointer;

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
		#endregion

	}
}
