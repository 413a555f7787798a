using System;
using Quest.DBAdmin.Common.Sys;

namespace Quest.DBAdmin.Common.Sys
{
	/// <summary>
	/// SortedList with value-to-key lookup and ranged key search.
	/// </summary>
	[Serializable()]
	public class SortedListAdv : System.Collections.SortedList, ISortedListAdv
	{			
		/// <summary>
		/// Returns the first time of occurrence of value from index.
		/// </summary>
		/// <param name="oValue">
		/// The value to search.
		/// </param>
		/// <param name="nOrderNumber">
		/// start from index. nOrderNumber == 0, find first-time.
		/// </param>
		/// <returns>
		/// The key about oValue.
		/// </returns>
		public virtual object KeyOfValue( object oValue, int nOrderNumber )
		{
			object oKey = null;
			// A negative order number yields null.
			if( nOrderNumber >= 0 )
			{
				int nIndex =	IndexOfValue( oValue );
				int nOrder =	0;
				if( nIndex >= 0 )
				{
					// Steps forward from the first match until nOrderNumber further matches have been
					// counted; the loop ends on the matched entry, so the key returned is its key.
					while( nIndex < Count && ( nOrder < nOrderNumber ) )
					{
						nIndex++;
						if( nIndex < Count && oValue.Equals( GetByIndex( nIndex )	) )
						{
							nOrder++;
						}
					}
				}
				// When the value is missing, IndexOfValue gives -1 and null is returned.
				if( nIndex >= 0 &&
					nIndex < Count )
					oKey = GetKey( nIndex );
			}
			return oKey;
		}


		/// <summary>
		/// Search function.
		/// This function returns the search result.
		/// An exact value is returned if a pertinence value is found.
		/// </summary>
		/// <param name="isortedlistadv">
		/// SortedListAdv instance.
		/// </param>
		/// <param name="nIndexStart">
		/// Search Start Index.
		/// </param>
		/// <param name="nLength">
		/// Search Length. ( -1 -> all the data until the end )
		/// </param>
		/// <param name="oKey">
		/// Key.
		/// </param>
		/// <returns>
		/// The search result.
		/// An exact value is returned if a pertinence value is found.
		/// </returns>
		public static int Search( ISortedListAdv isortedlistadv, int nIndexStart, int nLength, object oKey )
		{
			return SerialSearch( isortedlistadv, nIndexStart, nLength, oKey );
		}


		/// <summary>
		/// Search function.
		/// This function returns the search result.
		/// An exact value is returned if a pertinence value is found.
		/// </summary>
		/// <param name="nIndexStart">
		/// Search Start Index.
		/// </param>
		/// <param name="nLength">
		/// Search Length. ( -1 -> all the data until the end )
		/// </param>
		/// <param name="oKey">
		/// Key.
		/// </param>
		/// <returns>
		/// The search result.
		/// An exact value is returned if a pertinence value is found.
		/// </returns>
		public int Search( int nIndexStart, int nLength, object oKey )
		{
			return Search( this, nIndexStart, nLength, oKey );
		}
			

		/// <summary>
		/// Serial search function.
		/// This function returns the search result.
		/// An exact value is returned when the search result is found.
		/// </summary>
		/// <param name="isortedlistadv">
		/// SortedListAdv instance.
		/// </param>
		/// <param name="nIndexStart">
		/// Search Start Index.
		/// </param>
		/// <param name="nLength">
		/// Search Length.
		/// </param>
		/// <param name="oKey">
		/// Key.
		/// </param>
		/// <returns>
		/// The index of the key when it is contained within the searched range.
		/// -( index + 1 ) when the key is contained outside the searched range.
		/// Otherwise -( index + 1 ) of the first key in the range greater than the key,
		/// or of the range end when there is none.
		/// </returns>
		private static int SerialSearch( ISortedListAdv isortedlistadv, int nIndexStart, int nLength, object oKey )
		{
			if( nIndexStart < 0 )
				nIndexStart = 0;
			// A negative length means the rest of the list from nIndexStart.
			if( nLength < 0 )
				nLength = isortedlistadv.Count - nIndexStart;
			int nStopIndex = nIndexStart + nLength;
			if( isortedlistadv.Contains( oKey ) )
			{
				int nReturn = isortedlistadv.IndexOfKey( oKey );
				// The range end is exclusive, so a key at nStopIndex counts as outside.
				if( nReturn < nIndexStart || nReturn >= nStopIndex )
				{
					// Keys outside the range come back as -(index + 1), so 0 is never ambiguous
					// with a miss; e.g. index 4 gives -5.
					return -( nReturn += 1 );
				}
				else
				{
					return nReturn;	//  match without reverse
				}
			}
			else
			{
				int nIndex;

				// Linear scan up to the smaller of the range end and Count; keys must implement
				// IComparable.
				for( nIndex = nIndexStart; ( nIndex < ( nStopIndex < isortedlistadv.Count ? nStopIndex : isortedlistadv.Count ) ); ++nIndex )
				{
					if( ( (IComparable) isortedlistadv.GetKey( nIndex ) ).CompareTo( oKey ) > 0 )
					{
						return -( nIndex += 1 );
					}
				}


				// No greater key in range: returns -(end + 1); e.g. start 2, length 3 gives -6.
				return -( nIndex += 1 );
			}
		}
	}
}
