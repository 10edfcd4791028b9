using System;

namespace SqliteWrapper
{
	/// <summary>
	/// This class is used to provide utility functions
	/// </summary>
	internal class Util
	{
		public static IntPtr StringToPointer(string stringToConvert)
		{
			if(stringToConvert == null)
			{
				return IntPtr.Zero;
			}
				
			// need to allocate space for trailing 0
			System.Text.Encoding encoding = System.Text.Encoding.UTF8;
			byte[] bytes = encoding.GetBytes(stringToConvert);
			int size = bytes.Length + 1;
			// The caller must free this with HeapFree on the process heap; null input returns a
			// zero pointer.
			IntPtr ptr = SqliteDefinitions.HeapAlloc(SqliteDefinitions.GetProcessHeap(), 0, (uint)size);
			System.Runtime.InteropServices.Marshal.Copy(bytes, 0, ptr, bytes.Length);
			// Adds the terminating zero so native code and lstrlen find the end, e.g. "abc" needs
			// 4 bytes.
			System.Runtime.InteropServices.Marshal.WriteByte(ptr, bytes.Length, 0);
			return ptr;
		}


		private static int GetPointerLength(IntPtr ptr)
		{
			if (ptr == IntPtr.Zero) {return 0;}
			return SqliteDefinitions.lstrlen(ptr);
		}

		
		/// <summary>
		/// This function converts an Unmanaged Pointer  to 
		/// UTF-8 encoded string
		/// </summary>
		public static string PointerToString(IntPtr pointerToConvert)
		{
			if(pointerToConvert == IntPtr.Zero) 
				return null;

			System.Text.Encoding encoding	= System.Text.Encoding.UTF8;
			IntPtr ptrChar		= pointerToConvert;
			// lstrlen counts bytes up to the first zero, which matches UTF-8 text from the
			// library.
			int    length		= GetPointerLength(ptrChar);
			byte[] buffer		= new byte[length];
			System.Runtime.InteropServices.Marshal.Copy(pointerToConvert, buffer, 0, length);
			
			return encoding.GetString(buffer,0,length);
		}
	}
}
