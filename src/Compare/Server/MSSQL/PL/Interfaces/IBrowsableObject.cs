/*
 * Declares the contract each node in the browsable object tree meets: identity and display, check
 * state, children reached through ChildObjects, errors and warnings, links to a server and master
 * object, a supported version range, and calls to open, refresh, find children and read or write
 * named properties.
 */
using System;
using System.Collections.Specialized;
using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.PL.Enumerators;


namespace Quest.Compare.Server.MSSQL.PL.Interfaces
{
	/// <summary>
	/// IComparable is what lets BrowsableObjectCollection.Sort order the items.
	/// </summary>
	public interface IBrowsableObject: IComparable
	{
		IBrowsableObject Parent { get; }
		string Type { get; }
		RegistrationType RegistrationType { get; }
		PropertyType PropertyType { get; }
		string Name { get; }
		string Caption { get; set; }
		bool IsOpen { get; }
		bool IsSystem { get; }
		bool CanCheck { get; }
		bool Checked { get; set; }
		CheckState4 CheckState { get; }
		bool HasChildObjects { get; }
		IBrowsableObjectCollection ChildObjects { get; }
		BrowsableObjectIcons IconType { get; }
		ViewerType ViewerType { get; }
		object ItemData { get; set; }
		bool HasError { get; }
		string ErrorText { get; }
		bool ErrorIfNotExists { get; }
		string ErrorIfNotExistsText { get; }
		bool HasWarnings { get; }
		StringCollection Warnings { get; }
		ObjectAction Actions { get; }
		IBrowsableObject ServerObject { get; }
		IBrowsableObject MasterObject { get; }
		SyncType SyncType { get; }
		bool IsEncrypt { get; }
		int SupportFromVersion { get; }
		int SupportToVersion { get; }
		/// <summary>
		/// BrowsableObjectCollection uses this to decide whether to match the object by name or
		/// search its children, and whether it may keep a name index.
		/// </summary>
		bool VisibleInPath { get; }

		void Open(bool OpenChilds);
		void OpenWithPassword(bool OpenChilds, string password);
		void Close();
		void Refresh();
		void Refresh(IBrowsableObject child);
		bool ValidateAction(ObjectAction action);
		IBrowsableObject FindChild(string name);
		object GetProperty(string propertyName);
		void SetProperty(string propertyName, object value);
		DependenceInfo[] GetDependences();
	}
}
