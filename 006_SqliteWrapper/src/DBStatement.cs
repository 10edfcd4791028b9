/*
 * Holds the connection handle and the prepared statement handle that DBCommand and DBQuery build
 * on, and releases the statement through Finalize.
 */
using System;

namespace SqliteWrapper
{
	public class DBStatement
	{
		#region Class Data

		IntPtr dbPointer = IntPtr.Zero;
		IntPtr vmPointer = IntPtr.Zero;
		public IntPtr DBPointer
		{
			get { return dbPointer;}
			set { dbPointer = value; }
		}

		public IntPtr VMPointer
		{
			get { return vmPointer;}
			set { vmPointer = value; }
		}

		#endregion
		#region Construction

		public DBStatement(IntPtr dbpointer, IntPtr vmpointer)
		{
			vmPointer  = vmpointer;
			dbPointer = dbpointer;
		}


		#endregion
		#region Public Methods

		/// <summary>
		/// The statement handle is zeroed after either a successful or a failed finalize, so a
		/// second call reports a null pointer instead of finalizing twice.
		/// </summary>
		public virtual Result Finalize()
		{
			bool bSuccess = true;
			string strMessage = string.Empty;
			try
			{
				// A zero handle, such as one from a statement that never prepared, is reported as
				// a failure.
				if(vmPointer != IntPtr.Zero)
				{
					int iResult = SqliteDefinitions.sqlite3_finalize(vmPointer);
					if(iResult != (int)SQLResult.OK)
					{
						bSuccess = false;
						strMessage = Util.PointerToString(SqliteDefinitions.sqlite3_errmsg(dbPointer));
					}
					vmPointer = IntPtr.Zero;
				}
				else
				{
					bSuccess = false;
					strMessage = "Null Virtual Machine pointer";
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
