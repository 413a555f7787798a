/*
 * Compares two texts word by word by turning each one into a sequence of integer word IDs.
 * RefreshDictionary splits a text with a regex into maximal runs of non-delimiter characters and
 * looks each run up in one Hashtable shared by both texts. New words get the next free ID, so
 * equal words in either text get equal IDs. Each text's TextAdaptor keeps the IDs packed as
 * Int32Size-byte slots, plus the start and length of every word. Compare hands the two ID byte
 * arrays to StrCompareByWagner.Compare, and the GetItem and SearchItem methods map item positions
 * back to text positions.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace Quest.DBAdmin.Common.Sys
{
	public abstract class TextsComparerByItems
	{
		#region Constructors

		protected TextsComparerByItems() {}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Compares whatever ID arrays the adaptors currently hold, so both must be filled first;
		/// the item size argument makes each Int32Size-byte slot one compared element.
		/// </summary>
		public int Compare(out int[] anLCSFirst, out int[] anLCSSecond)
		{
			anLCSFirst	= null;
			anLCSSecond	= null;
			return StrCompareByWagner.Compare(
				ref m_txtadaptorFirst.m_abyteID,
				ref m_txtadaptorSecond.m_abyteID,
				TypeHelper.TypeSizeof.Int32Size,
				out anLCSFirst,
				out anLCSSecond);
		}

		#endregion Methods

		#region Properties

		public int LengthFirst	{get {return m_txtadaptorFirst.m_anStart.Length;}}
		public int LengthSecond	{get {return m_txtadaptorSecond.m_anStart.Length;}}

		#endregion Properties

		#region Methods

		/// <summary>
		/// The three overloads chain: this one fills the word length, the next fills the start
		/// offset in the text, and the last returns what ConvertHelper.ByteArrayToInt32 reads from
		/// the ID bytes at nPos.
		/// </summary>
		public int GetItemFirst(int nPos, ref int nTextPos, ref int nLength)
		{
			nLength = m_txtadaptorFirst.m_anLength[nPos];
			return GetItemFirst(nPos, ref nTextPos);
		}

		public int GetItemFirst(int nPos, ref int nTextPos)
		{
			nTextPos = m_txtadaptorFirst.m_anStart[nPos];
			return GetItemFirst(nPos);
		}

		public int GetItemFirst(int nPos)
		{
			return ConvertHelper.ByteArrayToInt32(ref m_txtadaptorFirst.m_abyteID, nPos);
		}

		public int GetItemSecond(int nPos, ref int nTextPos, ref int nLength)
		{
			nLength = m_txtadaptorSecond.m_anLength[nPos];
			return GetItemSecond(nPos, ref nTextPos);
		}

		public int GetItemSecond(int nPos, ref int nTextPos)
		{
			nTextPos = m_txtadaptorSecond.m_anStart[nPos];
			return GetItemSecond(nPos);
		}

		public int GetItemSecond(int nPos)
		{
			return ConvertHelper.ByteArrayToInt32(ref m_txtadaptorSecond.m_abyteID, nPos);
		}

		public bool SearchItemPrepareFirst(string sSearch)
		{
			return SearchItemPrepare(m_txtadaptorFirst, sSearch);
		}

		public bool SearchItemPrepareSecond(string sSearch)
		{
			return SearchItemPrepare(m_txtadaptorSecond, sSearch);
		}

		public int SearchItemNextFirst(out int nTextPos, out int nLength)
		{
			return SearchItemNext(m_txtadaptorFirst, out nTextPos, out nLength);
		}

		public int SearchItemNextSecond(out int nTextPos, out int nLength)
		{
			return SearchItemNext(m_txtadaptorSecond, out nTextPos, out nLength);
		}

		/// <summary>
		/// A word never seen in either text leaves the sentinels int.MinValue and int.MaxValue,
		/// which make SearchItemNext return int.MinValue at once; a known word restarts the scan at
		/// item 0. Because the dictionary is shared, a word found only in the other text still
		/// prepares successfully but then yields no hits.
		/// </summary>
		private bool SearchItemPrepare(TextsComparerByItems.TextAdaptor txtadaptor, string sSearch)
		{
			Object objectID = m_htblDictionary[sSearch];
			if (objectID == null)
			{
				txtadaptor.m_nSearchID	= int.MinValue;
				txtadaptor.m_nSearchPos = int.MaxValue;
				return false;
			}
			txtadaptor.m_nSearchID	= (int)objectID;
			txtadaptor.m_nSearchPos	= 0;
			return true;
		}

		/// <summary>
		/// Returns one hit per call and resumes after it. Example: with the first text "a b a" and
		/// "a" prepared, the calls return its ID at positions 0 and 4, then int.MinValue with
		/// nTextPos int.MaxValue and nLength int.MinValue.
		/// </summary>
		private int SearchItemNext(TextsComparerByItems.TextAdaptor txtadaptor, out int nTextPos, out int nLength)
		{
			nTextPos	= int.MaxValue;
			nLength		= int.MinValue;
			int nID		= int.MinValue;

			if (txtadaptor.m_nSearchID == int.MinValue || txtadaptor.m_nSearchPos == int.MaxValue)
				return nID;

			byte[] abyteID = new byte[TypeHelper.TypeSizeof.Int32Size];
			ConvertHelper.Int32ToByteArray(txtadaptor.m_nSearchID, ref abyteID, 0);
			// Scans slot by slot from the saved position, comparing the search ID's Int32Size
			// bytes with the slot at offset m_nSearchPos times Int32Size.
			for(; txtadaptor.m_nSearchPos * TypeHelper.TypeSizeof.Int32Size < txtadaptor.m_abyteID.Length; ++txtadaptor.m_nSearchPos)
				if (CompareHelper.CompareByteArrays(
					ref abyteID,
					ref txtadaptor.m_abyteID,
					TypeHelper.TypeSizeof.Int32Size,
					0,
					txtadaptor.m_nSearchPos * TypeHelper.TypeSizeof.Int32Size
					))
					break;

			// With no further hit, m_nSearchPos is left past the last slot, so later calls keep
			// returning int.MinValue until SearchItemPrepare is called again.
			if (txtadaptor.m_nSearchPos * TypeHelper.TypeSizeof.Int32Size >= txtadaptor.m_abyteID.Length)
				return nID;

			nTextPos	= txtadaptor.m_anStart[txtadaptor.m_nSearchPos];
			nLength		= txtadaptor.m_anLength[txtadaptor.m_nSearchPos];
			nID			= txtadaptor.m_nSearchID;
			++txtadaptor.m_nSearchPos;
			return nID;
		}

		#endregion Methods

		#region Data Declarations

		/// <summary>
		/// Maps each word string to its integer ID. It is created on the first refresh and never
		/// cleared, so IDs stay stable across refreshes and new words keep taking higher numbers.
		/// </summary>
		protected Hashtable				m_htblDictionary;
		protected TextsComparerByItems.TextAdaptor			m_txtadaptorFirst	= new TextAdaptor();
		protected TextsComparerByItems.TextAdaptor			m_txtadaptorSecond	= new TextAdaptor();

		private char[] m_achDelimiters = new char[] {
														'\\', '\u0000', '\\', '\u0007', '\\', '\u0008', '\\', '\u0009', 
														'\\', '\u000a', '\\', '\u000b', '\\', '\u000c', '\\', '\u000d',
														'\\', '\u0020', '\\', '\u00a0', '\\', '\u0085', '\\', '\u2028', 
														'\\', '\u2029', '\\', '\u3000', '\\', 's'
													};

		private string m_sDelimitersByDefault = string.Empty;

		#endregion Data Declarations

		#region INNER CLASSE

		/// <summary>
		/// Holds one text's state: m_abyteID, m_anStart and m_anLength run in parallel by item
		/// index, and the two search fields start at the sentinels meaning no search is prepared.
		/// </summary>
		protected class TextAdaptor	{	public byte[] m_abyteID;
										public int[] m_anStart;
										public int[] m_anLength;
										
										public int m_nSearchPos	= int.MaxValue;
										public int m_nSearchID	= int.MinValue;	}
		#endregion
	}

	public class TextsComparerByWords : TextsComparerByItems
	{
		#region Data Declarations

		/// <summary>
		/// Each delimiter character is preceded by a backslash so it is escaped inside the regex
		/// character class, and the final pair forms \s, the regex whitespace class.
		/// </summary>
		private char[] m_achDelimiters = new char[] {
														'\\', '\u0000', '\\', '\u0007', '\\', '\u0008', '\\', '\u0009', 
														'\\', '\u000a', '\\', '\u000b', '\\', '\u000c', '\\', '\u000d',
														'\\', '\u0020', '\\', '\u00a0', '\\', '\u0085', '\\', '\u2028', 
														'\\', '\u2029', '\\', '\u3000', '\\', 's'
													};

		private string m_sDelimitersByDefault = string.Empty;

		#endregion Data Declarations

		#region Constructors

		//	Constructors
		public TextsComparerByWords(ref string sFirst, ref string sSecond)
		{
			// Must be built before RefreshDictionary, which inserts this string into the regex
			// character class.
			m_sDelimitersByDefault = new string(m_achDelimiters);
			RefreshDictionary(ref sFirst, ref sSecond);
		}

		#endregion Constructors

		#region General Methods

		/// <summary>
		/// A null text is skipped, which leaves that side's arrays from the previous refresh in
		/// place.
		/// </summary>
		public void RefreshDictionary(ref string sFirst, ref string sSecond)
		{
			if (sFirst != null)
				RefreshDictionary(ref sFirst, m_txtadaptorFirst);

			if (sSecond != null)
				RefreshDictionary(ref sSecond, m_txtadaptorSecond);
		}

		/// <summary>
		/// With bRefreshDictionary false, the strings are not read and the arrays built earlier are
		/// compared.
		/// </summary>
		public int Compare(ref string sFirst, ref string sSecond, 
							 bool bRefreshDictionary,
							 out int[] anLCSFirst, out int[] anLCSSecond)
		{
			if (bRefreshDictionary)
				RefreshDictionary(ref sFirst, ref sSecond);

			return base.Compare(out anLCSFirst, out anLCSSecond);
		}

		#endregion General Methods

		#region Key functionality

		private void RefreshDictionary(ref string sText, TextsComparerByItems.TextAdaptor txtadaptor)
		{	
			//	"[^" OR S_DELIMITERS_BY_DEFAULT OR "]+"
			string sPattern				= "[^" + m_sDelimitersByDefault + "]+";
			// The pattern matches maximal runs of non-delimiter characters, so each match is one
			// word and the delimiters never become items.
			Regex re					= new Regex(sPattern, RegexOptions.None);
			MatchCollection mc			= re.Matches(sText);

			// Sized from the first refreshed text's word count only; later texts let the Hashtable
			// grow as needed.
			if ( m_htblDictionary == null )
				m_htblDictionary  = new Hashtable(mc.Count*2);

			// Starting at Count minus one makes the first new word take ID Count. Example: after
			// "a b a" gives a=0 and b=1, a second text "b c" reuses 1 for b and gives c the ID 2.
			int nLastID		= m_htblDictionary.Count-1;
			int nPos					= -1;
			// The arrays are replaced, not appended to, so each refresh discards this side's
			// previous words.
			txtadaptor.m_abyteID		= new byte[mc.Count * TypeHelper.TypeSizeof.Int32Size];
			txtadaptor.m_anStart		= new int[mc.Count];
			txtadaptor.m_anLength		= new int[mc.Count];
			int nID;
			foreach(Match m in mc)
			{
				Object objectID = m_htblDictionary[m.Value];
				if (objectID == null)
				{
					m_htblDictionary.Add(m.Value, ++nLastID);
					nID = nLastID;
				}
				else
				{
					nID = (int)objectID;
				}
				// nPos is pre-incremented, so the first match writes slot 0 at byte offset 0, and
				// its start and length go to the same index.
				ConvertHelper.Int32ToByteArray(nID, ref txtadaptor.m_abyteID, ++nPos*TypeHelper.TypeSizeof.Int32Size);
				txtadaptor.m_anStart[nPos]	= m.Index;
				txtadaptor.m_anLength[nPos]	= m.Length;
			}
		}

		#endregion Key functionality
	}
}
