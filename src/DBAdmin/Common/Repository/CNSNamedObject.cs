/*
 * Serializable base that holds a name and a Filled flag, with FriendlyName defaulting to the name.
 * Both are virtual so derived types can override them.
 */
using System;

namespace Quest.DBAdmin.Common.Repository
{
	[Serializable]
	public class CNSNamedObject : ICNSNamedObject
	{
		private string m_sName;
		private bool m_bFilled;

		#region Constructor
		public CNSNamedObject()
		{
		}

		public CNSNamedObject(string sObjectName) : this()
		{
			Name = sObjectName;
		}
		#endregion

		#region Implementation of ICNSNamedObject
		public virtual string Name
		{
			get { return m_sName; }
			set {m_sName = value;}
		}
		public virtual string FriendlyName
		{
			get { return Name; }
		}
		public bool Filled
		{
			get { return m_bFilled; }
			set { m_bFilled = value;}
		}
		/// <summary>
		/// Only marks the object as not filled; it loads nothing itself.
		/// </summary>
		public virtual void Refresh()
		{
			Filled = false;
		}
		#endregion
	}
}
