/*
 * Compares two sequences of fixed-size items and returns their edit distance, where each
 * insertion, deletion or substitution of one item costs 1. It also returns the zero-based indexes
 * of the items matched in both. The byte-array, string and stream overloads run the same
 * dynamic-programming table and backtrack. They differ only in how CompareItems reads item nX or
 * nY, which are 1-based in the table. An item is nItemSize consecutive bytes or characters, so the
 * same code compares by byte, by character or by larger records.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace Quest.DBAdmin.Common.Sys{
	public class StrCompareByWagner{
		public static int Compare(ref byte[] abyteFirst, ref byte[] abyteSecond,
							int nItemSize,
							int nStartFirst, int nEndFirst,	//	start and end of compared substring in first stream
							int nStartSecond, int nEndSecond,//	start and end of compared substring in second stream
							out int[] anLCSFirst, out int[] anLCSSecond){
			anLCSFirst = null;
			anLCSSecond = null;
			return -1;
		}

		public static int Compare(
							ref byte[] abyteFirst, ref byte[] abyteSecond,
							int nItemSize,
							out int[] anLCSFirst, out int[] anLCSSecond){
			//	check stream lengths
			anLCSFirst = null;
			anLCSSecond = null;
			// Both lengths must be whole multiples of nItemSize. Item counts use integer division,
			// so a trailing partial item would be ignored.
			Trace.Assert(abyteFirst.Length % nItemSize == 0, "StrCompareByWagner.Compare: Invalid first stream!");
			Trace.Assert(abyteSecond.Length % nItemSize == 0, "StrCompareByWagner.Compare: Invalid first stream!");
			int	nLenItemsFirst = abyteFirst.Length / nItemSize;
			int	nLenItemsSecond = abyteSecond.Length / nItemSize;
			// When either input has no whole item, the method returns 0 at once and both index
			// arrays stay null, so callers must handle null before using them.
			if (nLenItemsFirst <= 0 || nLenItemsSecond <= 0)
				return 0;	//	distance 0 means that any of string is empty?
			
			// anD[x, y] holds the edit distance between the first x items of the first input and
			// the first y items of the second. Row 0 and column 0 are the cost of building a
			// prefix from nothing, so anD[x, 0] = x and anD[0, y] = y. The table takes (n+1) times
			// (m+1) ints.
			int[,] anD = new int[nLenItemsFirst+1, nLenItemsSecond+1];
			int nX, nY;

			//	base conditions
			for (nX=0; nX<=nLenItemsFirst; nX++)
				anD[nX, 0] = nX;
			for (nY=1; nY<=nLenItemsSecond; nY++)
				anD[0, nY] = nY;

			//	count LDS length
			nX = 1;
			while (nX <= nLenItemsFirst){
				nY = 1;
				while (nY <= nLenItemsSecond){
					int	nValA;
					int	nValB;
					int	nValM;

					// nValA is the diagonal step, costing 0 when the items match and 1 for a
					// substitution; nValB drops an item of the first input and nValM drops one of
					// the second. The nested ifs store the smallest of the three. With item size
					// 1, comparing "ab" against "b" gives anD[1,1] = 1 for a against b, and
					// anD[2,1] = anD[1,0] = 1 because b matches b, so the method returns 1.
					if (CompareItems(ref abyteFirst, ref abyteSecond, nItemSize, nX, nY))
						nValA = anD[nX-1, nY-1];
					else
						nValA = anD[nX-1, nY-1] + 1;
					nValB = anD[nX-1, nY] + 1;
					nValM = anD[nX, nY-1] + 1;
					if (nValA <= nValM){
						if (nValA <= nValB)
							anD[nX, nY] = nValA;
						else if (nValB <= nValM)
							anD[nX, nY] = nValB;
						else
							anD[nX, nY] = nValM;
					}else if (nValM <= nValB)
						anD[nX, nY] = nValM;
					else
						anD[nX, nY] = nValB;
					nY++;
				}
				nX++;
			}
			int	nCurr;
			// A match uses one item from each input, so the shorter input's item count bounds how
			// many matches can be recorded. The arrays are filled from the back so the indexes end
			// up in ascending order.
			int	nLenAdded = nLenItemsFirst <= nLenItemsSecond? nLenItemsFirst: nLenItemsSecond;
			int[]	anAddedFirst = new int[nLenAdded];
			int[]	anAddedSecond = new int[nLenAdded];


			nX = nLenItemsFirst;
			nY = nLenItemsSecond;
			// Backtracks from the bottom-right cell, stepping up or left when that neighbour is
			// smaller and diagonally otherwise. In the diagonal branch neither neighbour is
			// smaller, so the cell equals the diagonal exactly when items nX and nY match, and
			// that pair is recorded as zero-based indexes. For "ab" against "b", at (2,1) up is 1
			// and left is 2, so diagonal 1 equals 1 and (1, 0) is recorded; the loop then stops at
			// (1, 0).
			while (nX > 1 && nY > 0 || nY > 1 && nX > 0){
				nCurr = anD[nX, nY];
				int	nValA = anD[nX-1,nY-1];
				int	nValB = anD[nX-1, nY];
				int	nValM = anD[nX, nY-1];
				if (nValB < nCurr)
					nX--;
				else if (nValM < nCurr)
					nY--;
				else {
					if (nValA == nCurr)	//	we does not simply increment a sequence step?
					{
						anAddedFirst[--nLenAdded] = nX-1;
						anAddedSecond[nLenAdded] = nY-1;
					}
					nX--;
					nY--;
				}
			}
			
			//	set 'End of Sequence' history item
			if (nX == 1 && nY == 1 && anD[nX-1, nY-1] == anD[nX, nY]){
				anAddedFirst[--nLenAdded] = nX-1;
				anAddedSecond[nLenAdded] = nY-1;
			}
			// Only the filled tail of the arrays, from nLenAdded on, is copied out; in the example
			// anLCSFirst is [1] and anLCSSecond is [0].
			anLCSFirst = new int[anAddedFirst.Length - nLenAdded];
			anLCSSecond = new int[anLCSFirst.Length];
			Array.Copy(anAddedFirst, nLenAdded, anLCSFirst, 0, anLCSFirst.Length);
			Array.Copy(anAddedSecond, nLenAdded, anLCSSecond, 0, anLCSSecond.Length);
			// Returns the full edit distance from the table's last cell, not the number of matched
			// items.
			return anD[nLenItemsFirst,nLenItemsSecond];
		}

		/// <summary>
		/// Same algorithm as the byte-array overload, but lengths count characters and each item is
		/// a substring of nItemSize characters.
		/// </summary>
		public static int Compare(
							ref string sFirst, ref string sSecond,
							int nItemSize,
							out int[] anLCSFirst, out int[] anLCSSecond){
			//	check stream lengths
			anLCSFirst = null;
			anLCSSecond = null;
			Trace.Assert(sFirst.Length % nItemSize == 0, "StrCompareByWagner.Compare: Invalid first stream!");
			Trace.Assert(sSecond.Length % nItemSize == 0, "StrCompareByWagner.Compare: Invalid first stream!");
			int	nLenItemsFirst = sFirst.Length / nItemSize;
			int	nLenItemsSecond = sSecond.Length / nItemSize;
			if (nLenItemsFirst <= 0 || nLenItemsSecond <= 0)
				return 0;	//	distance 0 means that any of string is empty?
			
			int[,] anD = new int[nLenItemsFirst+1, nLenItemsSecond+1];
			int nX, nY;

			//	base conditions
			for (nX=0; nX<=nLenItemsFirst; nX++)
				anD[nX, 0] = nX;
			for (nY=1; nY<=nLenItemsSecond; nY++)
				anD[0, nY] = nY;
			
			//	count LDS length
			nX = 1;
			while (nX <= nLenItemsFirst){
				nY = 1;
				while (nY <= nLenItemsSecond){
					int	nValA;
					int	nValB;
					int	nValM;

					if (CompareItems(ref sFirst, ref sSecond, nItemSize, nX, nY))
						nValA = anD[nX-1, nY-1];
					else
						nValA = anD[nX-1, nY-1] + 1;
					nValB = anD[nX-1, nY] + 1;
					nValM = anD[nX, nY-1] + 1;
					if (nValA <= nValM){
						if (nValA <= nValB)
							anD[nX, nY] = nValA;
						else if (nValB <= nValM)
							anD[nX, nY] = nValB;
						else
							anD[nX, nY] = nValM;
					}else if (nValM <= nValB)
						anD[nX, nY] = nValM;
					else
						anD[nX, nY] = nValB;
					nY++;
				}
				nX++;
			}
			int	nCurr;
			int	nLenAdded = nLenItemsFirst <= nLenItemsSecond? nLenItemsFirst: nLenItemsSecond;
			int[]	anAddedFirst = new int[nLenAdded];
			int[]	anAddedSecond = new int[nLenAdded];


			nX = nLenItemsFirst;
			nY = nLenItemsSecond;
			while (nX > 1 && nY > 0 || nY > 1 && nX > 0){
				nCurr = anD[nX, nY];
				int	nValA = anD[nX-1,nY-1];
				int	nValB = anD[nX-1, nY];
				int	nValM = anD[nX, nY-1];
				if (nValB < nCurr)
					nX--;
				else if (nValM < nCurr)
					nY--;
				else {
					if (nValA == nCurr)	//	we does not simply increment a sequence step?
					{
						anAddedFirst[--nLenAdded] = nX-1;
						anAddedSecond[nLenAdded] = nY-1;
					}
					nX--;
					nY--;
				}
			}
			
			//	set 'End of Sequence' history item
			if (nX == 1 && nY == 1 && anD[nX-1, nY-1] == anD[nX, nY]){
				anAddedFirst[--nLenAdded] = nX-1;
				anAddedSecond[nLenAdded] = nY-1;
			}
			anLCSFirst = new int[anAddedFirst.Length - nLenAdded];
			anLCSSecond = new int[anLCSFirst.Length];
			Array.Copy(anAddedFirst, nLenAdded, anLCSFirst, 0, anLCSFirst.Length);
			Array.Copy(anAddedSecond, nLenAdded, anLCSSecond, 0, anLCSSecond.Length);
			return anD[nLenItemsFirst,nLenItemsSecond];
		}

		/// <summary>
		/// Same algorithm using long counts and a long table. Items are read from the streams on
		/// demand, so both streams must allow seeking and reading. Every cell costs two seeks and
		/// two reads, and the table of (n+1) times (m+1) longs is still held in memory.
		/// </summary>
		public static long Compare(
							Stream streamFirst, Stream streamSecond,
							int nItemSize,
							out long[] anLCSFirst, out long[] anLCSSecond){
			//	check stream lengths
			anLCSFirst = null;
			anLCSSecond = null;
			Trace.Assert(streamFirst.Length % nItemSize == 0, "StrCompareByWagner.Compare: Invalid first stream!");
			Trace.Assert(streamSecond.Length % nItemSize == 0, "StrCompareByWagner.Compare: Invalid first stream!");
			long	nLenItemsFirst = streamFirst.Length / nItemSize;
			long	nLenItemsSecond = streamSecond.Length / nItemSize;
			if (nLenItemsFirst <= 0 || nLenItemsSecond <= 0)
				return 0;	//	distance 0 means that any of string is empty?
			
			long[,] anD = new long[nLenItemsFirst+1, nLenItemsSecond+1];
			long	nX, nY;
			// Two item-sized buffers are allocated once here and reused by every CompareItems
			// call, rather than one allocation per cell.
			byte[]	abyteFirst = new byte[nItemSize];
			byte[]	abyteSecond = new byte[nItemSize];

			//	base conditions
			for (nX=0; nX<=nLenItemsFirst; nX++)
				anD[nX, 0] = nX;
			for (nY=1; nY<=nLenItemsSecond; nY++)
				anD[0, nY] = nY;
			
			//	count LDS length
			nX = 1;
			while (nX <= nLenItemsFirst){
				nY = 1;
				while (nY <= nLenItemsSecond){
					long	nValA;
					long	nValB;
					long	nValM;

					if (CompareItems(streamFirst, streamSecond, nItemSize, nX, nY, abyteFirst, abyteSecond))
						nValA = anD[nX-1, nY-1];
					else
						nValA = anD[nX-1, nY-1] + 1;
					nValB = anD[nX-1, nY] + 1;
					nValM = anD[nX, nY-1] + 1;
					if (nValA <= nValM){
						if (nValA <= nValB)
							anD[nX, nY] = nValA;
						else if (nValB <= nValM)
							anD[nX, nY] = nValB;
						else
							anD[nX, nY] = nValM;
					}else if (nValM <= nValB)
						anD[nX, nY] = nValM;
					else
						anD[nX, nY] = nValB;
					nY++;
				}
				nX++;
			}
			long	nCurr;
			long	nLenAdded = nLenItemsFirst <= nLenItemsSecond? nLenItemsFirst: nLenItemsSecond;
			long[]	anAddedFirst = new long[nLenAdded];
			long[]	anAddedSecond = new long[nLenAdded];


			nX = nLenItemsFirst;
			nY = nLenItemsSecond;
			while (nX > 1 && nY > 0 || nY > 1 && nX > 0){
				nCurr = anD[nX, nY];
				long	nValA = anD[nX-1,nY-1];
				long	nValB = anD[nX-1, nY];
				long	nValM = anD[nX, nY-1];
				if (nValB < nCurr)
					nX--;
				else if (nValM < nCurr)
					nY--;
				else {
					if (nValA == nCurr)	//	we does not simply increment a sequence step?
					{
						anAddedFirst[--nLenAdded] = nX-1;
						anAddedSecond[nLenAdded] = nY-1;
					}
					nX--;
					nY--;
				}
			}
			
			//	set 'End of Sequence' history item
			if (nX == 1 && nY == 1 && anD[nX-1, nY-1] == anD[nX, nY]){
				anAddedFirst[--nLenAdded] = nX-1;
				anAddedSecond[nLenAdded] = nY-1;
			}
			anLCSFirst = new long[anAddedFirst.LongLength - nLenAdded];
			anLCSSecond = new long[anLCSFirst.LongLength];
			Array.Copy(anAddedFirst, nLenAdded, anLCSFirst, 0, anLCSFirst.LongLength);
			Array.Copy(anAddedSecond, nLenAdded, anLCSSecond, 0, anLCSSecond.LongLength);
			return anD[nLenItemsFirst,nLenItemsSecond];
		}


		//////////////////////////////////////////////////////////////////////////////
		//	CompareItems: Compare items - element of string (String, not char item;))

		private static bool CompareItems(ref byte[] abyteFirst, ref byte[] abyteSecond, int nItemSize, int nX, int nY){
			// Converts the 1-based item numbers to zero-based start offsets, e.g. item 3 of size 4
			// starts at byte 8. CompareHelper.CompareByteArrays then compares nItemSize bytes from
			// those offsets.
			return CompareHelper.CompareByteArrays(ref abyteFirst, ref abyteSecond, nItemSize, (nX-1)*nItemSize, (nY-1)*nItemSize);
		}

		private static bool CompareItems(ref string sFirst, ref string sSecond, int nItemSize, int nX, int nY){
			//	simple string comparison:(
			string sItemFirst = sFirst.Substring((nX-1)*nItemSize, nItemSize);
			string sItemSecond = sSecond.Substring((nY-1)*nItemSize, nItemSize);
			return sItemFirst == sItemSecond;
		}

		private static bool CompareItems(Stream streamFirst, Stream streamSecond, int nItemSize, long nX, long nY, byte[] abyteFirst, byte[] abyteSecond){
			// Each call moves both streams to the item's byte offset, so the streams' positions
			// are left changed after Compare returns.
			streamFirst.Position = (nX-1)*nItemSize;
			streamSecond.Position = (nY-1)*nItemSize;
			streamFirst.Read(abyteFirst, 0, nItemSize);
			streamSecond.Read(abyteSecond, 0, nItemSize);
			int	i = 0;
			for (; i < nItemSize; i++)
				if (abyteFirst[i] != abyteSecond[i])
					break;
			// i reaches nItemSize only when no byte differed, which is the equality result.
			return i == nItemSize;
		}
	}
}
