/*
 * Carries an operation's success flag and message, and in DBResult also the data and change count
 * that DBInterface returns.
 */
namespace SqliteWrapper
{
	public class Result
	{
		bool isSuccess = false;
		string strMessage = string.Empty;

		public bool IsSuccess
		{
			get{ return isSuccess;}
		}

		public string Message
		{
			get{ return strMessage;}
		}

		public Result(bool issuccess,string message)
		{
			isSuccess = issuccess;
			strMessage = message;
		}

	}
	public class DBResult:Result
	{
		object objData;
		public DBResult(bool issuccess, string message, object data): base(issuccess, message)
		{
			objData = data;
		}
		/// <summary>
		/// ExecuteNonQuery uses this to report sqlite3_changes, while the three-argument
		/// constructor leaves UpdateCount at 0.
		/// </summary>
		public DBResult(bool issuccess, string message, object data,long updateCount): base(issuccess, message)
		{
			objData = data;
			UpdateCount = updateCount;
		}
		public object Data
		{
			get{return objData;}
		}
		public long UpdateCount
		{
			get;
			set;
		}
	}
}
