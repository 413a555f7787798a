/*
 * Declares a cloneable queue collection and a cloneable sorted dictionary with positional access,
 * key lookup by value and order number, and a ranged key search.
 */
using System; 
using System.Collections;


namespace Quest.DBAdmin.Common.Sys
{
	/// <summary>
	/// Summary description for IQueueAdv.
	/// </summary>
	public interface IQueueAdv: ICollection, ICloneable
	{
		void Enqueue(object obj);
		object Dequeue();
		object Peek();
	}
	public interface ISortedListAdv: IDictionary, ICloneable
	{
		object GetByIndex(int nIndex);
		bool ContainsValue(object oValue);
		object GetKey(int index);
		int IndexOfKey(object oKey);
		object KeyOfValue(object oValue, int nOrderNumber);
		int Search(int nIndexStart, int nLength, object oKey);
	}
}
