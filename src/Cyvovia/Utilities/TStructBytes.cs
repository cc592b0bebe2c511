#region Using Directives

using System;
using System.Runtime.InteropServices;
#endregion // Using Directives

namespace Cyvovia.Utilities
{
	/// <summary>
	/// Converts a struct or formatted class to the bytes of its marshalled layout, and back.
	/// </summary>
	public static class TStructBytes
	{
		public static byte[] ToBytes(object Data)
		{
			int iSize = Marshal.SizeOf(Data);
			byte[] u8Bytes = new byte[iSize];
			IntPtr Ptr = Marshal.AllocHGlobal(iSize);
			try
			{
				Marshal.StructureToPtr(Data, Ptr, false);
				Marshal.Copy(Ptr, u8Bytes, 0, iSize);
			}
			finally
			{
				Marshal.FreeHGlobal(Ptr);
			}
			return u8Bytes;
		}

		/// <summary>
		/// Bytes missing from the end of u8Bytes read as 0; extra bytes are ignored.
		/// </summary>
		public static T FromBytes<T>(byte[] u8Bytes)
		{
			byte[] u8Layout = new byte[Marshal.SizeOf(typeof(T))];
			Array.Copy(u8Bytes, u8Layout, Math.Min(u8Bytes.Length, u8Layout.Length));
			IntPtr Ptr = Marshal.AllocHGlobal(u8Layout.Length);
			try
			{
				Marshal.Copy(u8Layout, 0, Ptr, u8Layout.Length);
				return (T)Marshal.PtrToStructure(Ptr, typeof(T));
			}
			finally
			{
				Marshal.FreeHGlobal(Ptr);
			}
		}
	}
}
