/*
 * Keeps browsable objects in list order and finds them by position or by name. Without an index,
 * name lookup scans the list, comparing the names of objects visible in the path and searching the
 * children of hidden ones. Add and Insert build a hashtable name index once five objects are held,
 * but a single hidden object drops it and blocks it until Clear. Keys are lowercased unless
 * CaseSensitive is set.
 */
using System;
using System.Collections;
using Quest.Compare.Server.MSSQL.PL.Interfaces;


namespace Quest.Compare.Server.MSSQL.PL.Components
{
	[Serializable]
	public class BrowsableObjectCollection: ReadOnlyCollectionBase, IBrowsableObjectCollection
	{
		/// <summary>
		/// The fifth visible Add or Insert (Count reaches 5) builds the index from all five items,
		/// and later visible adds update it in place.
		/// </summary>
		private const int NameIndexThreshold = 5;

		private Hashtable m_nameIndex;
		private bool m_caseSensitive;
		private bool m_sortNeed;
		private bool m_allowNameIndex = true;

		public BrowsableObjectCollection()
		{
		}

		public bool CaseSensitive
		{
			get { return m_caseSensitive; }
			set { m_caseSensitive = value; }
		}

		public bool SortNeed
		{
			get { return m_sortNeed; }
			set { m_sortNeed = value; }
		}

		public IBrowsableObject this[int index]
		{
			get { return (IBrowsableObject)InnerList[index]; }
		}

		public IBrowsableObject this[string name]
		{
			get { return this[name, false]; }
		}

		public IBrowsableObject this[string name, bool ignorePathVisible]
		{
			get
			{
				// The index exists only while every item is visible in the path, so no hidden
				// children need searching; for duplicate names it holds whichever was indexed
				// last, whereas the scan below returns the first match.
				if (m_nameIndex != null)
					return (IBrowsableObject)m_nameIndex[GetIndexKey(name)];

				if (!CaseSensitive)
					name = name.ToLower();

				foreach (IBrowsableObject child in InnerList)
				{
					if (ignorePathVisible || child.VisibleInPath)
					{
						if (GetIndexKey(child.Name) == name)
							return child;
					}
					else if (child.HasChildObjects)
					{
						// Here name is already lowercased if this collection is case-insensitive,
						// and the child collection then applies its own CaseSensitive setting.
						IBrowsableObject found = child.ChildObjects[name];
						if (found != null)
							return found;
					}
				}
				return null;
			}
		}

		public void Add(IBrowsableObject obj)
		{
			InnerList.Add(obj);
			if (!obj.VisibleInPath)
			{
				m_nameIndex = null;
				m_allowNameIndex = false;
				return;
			}
			UpdateNameIndex(obj);
		}

		public void Insert(int index, IBrowsableObject obj)
		{
			InnerList.Insert(index, obj);
			if (!obj.VisibleInPath)
			{
				m_nameIndex = null;
				m_allowNameIndex = false;
				return;
			}
			UpdateNameIndex(obj);
		}

		public void Remove(IBrowsableObject obj)
		{
			InnerList.Remove(obj);
			if (m_nameIndex != null)
				m_nameIndex.Remove(GetIndexKey(obj.Name));
		}

		public void RemoveAt(int index)
		{
			if (m_nameIndex != null)
			{
				IBrowsableObject obj = (IBrowsableObject)InnerList[index];
				m_nameIndex.Remove(GetIndexKey(obj.Name));
			}
			InnerList.RemoveAt(index);
		}

		public int IndexOf(IBrowsableObject obj)
		{
			return InnerList.IndexOf(obj);
		}

		public void Clear()
		{
			InnerList.Clear();
			m_nameIndex = null;
			m_allowNameIndex = true;
		}

		public void Sort()
		{
			InnerList.Sort();
		}

		private string GetIndexKey(string name)
		{
			return CaseSensitive ? name : name.ToLower();
		}

		private void UpdateNameIndex(IBrowsableObject obj)
		{
			if (m_nameIndex != null)
			{
				m_nameIndex[GetIndexKey(obj.Name)] = obj;
				return;
			}

			if (!m_allowNameIndex || InnerList.Count < NameIndexThreshold)
				return;

			m_nameIndex = new Hashtable();
			foreach (IBrowsableObject item in InnerList)
				m_nameIndex[GetIndexKey(item.Name)] = item;
		}
	}
}
