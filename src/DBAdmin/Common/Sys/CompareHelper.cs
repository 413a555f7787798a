namespace Quest.DBAdmin.Common.Sys
{
	/// <summary>
	/// helpers for comparing different objects
	/// </summary>
	public class CompareHelper
	{
		/// <summary>
		/// Compares the byte arrays
		/// </summary>
		/// <param name="abyteFirst">The first array</param>
		/// <param name="abyteSecond">The second array</param>
		/// <param name="nLength">Number of bytes to compare</param>
		/// <param name="nX">Start offset in the first array</param>
		/// <param name="nY">Start offset in the second array</param>
		/// <returns></returns>
		public static bool CompareByteArrays (ref byte[] abyteFirst, 
			ref byte[] abyteSecond, int nLength, int nX, int nY)
		{
			int i;
			for (i = 0; i < nLength; ++i) 
				if (abyteFirst[nX + i] != abyteSecond[nY + i])
					break;
			// i equals nLength only if no mismatch ended the loop. A zero length gives true and a
			// negative length gives false. Offsets are not checked, so an overrun throws.
			return i == nLength;
		}
	}
}
