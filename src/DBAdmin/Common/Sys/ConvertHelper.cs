using System;

namespace Quest.DBAdmin.Common.Sys
{
	/// <summary>
	/// Conversions between integers and their byte or text forms.
	/// </summary>
	public static class ConvertHelper
	{
		/// <summary>
		/// Writes value into array at the byte offset, low byte first (TypeHelper.TypeSizeof.Int32Size
		/// bytes).
		/// </summary>
		public static void Int32ToByteArray(int value, ref byte[] array, int offset)
		{
			array[offset] = (byte)value;
			array[offset + 1] = (byte)(value >> 8);
			array[offset + 2] = (byte)(value >> 16);
			array[offset + 3] = (byte)(value >> 24);
		}

		/// <summary>
		/// Reads the index-th integer of an array filled by Int32ToByteArray; index counts
		/// integers, not bytes, so it is the item's position in the array.
		/// </summary>
		public static int ByteArrayToInt32(ref byte[] array, int index)
		{
			int offset = index * TypeHelper.TypeSizeof.Int32Size;
			return array[offset]
				| (array[offset + 1] << 8)
				| (array[offset + 2] << 16)
				| (array[offset + 3] << 24);
		}

		/// <summary>
		/// Eight binary digits, most significant first: 5 gives "00000101".
		/// </summary>
		public static string ByteToBinString(byte value)
		{
			return Convert.ToString(value, 2).PadLeft(8, '0');
		}
	}
}
