/*
 * Declares the collection contract for browsable objects: lookup by position or by name, the
 * latter optionally matching objects not visible in the path, plus list edits and sorting.
 */
using System.Collections;


namespace Quest.Compare.Server.MSSQL.PL.Interfaces
{
	public interface IBrowsableObjectCollection: ICollection
	{
		bool CaseSensitive { get; set; }
		bool SortNeed { get; set; }

		IBrowsableObject this[int index] { get; }
		IBrowsableObject this[string name] { get; }
		IBrowsableObject this[string name, bool ignorePathVisible] { get; }

		void Add(IBrowsableObject obj);
		void Insert(int index, IBrowsableObject obj);
		void Remove(IBrowsableObject obj);
		void RemoveAt(int index);
		int IndexOf(IBrowsableObject obj);
		void Clear();
		void Sort();
	}
}
