/*
 * Holds one dependency entry: the browsable object depended on, a flag saying whether the
 * dependency can be ignored, and a description.
 */
using System.ComponentModel;
using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.PL.Interfaces;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
	public class DependenceInfo
	{
		private IBrowsableObject	m_dependenceObject;
		/// <summary>
		/// Starts true, so a new entry counts as ignorable until CanIgnore is set to false.
		/// </summary>
		private bool				m_canIgnore = true;
		private string				m_description = string.Empty;

		public DependenceInfo()
		{

		}

		public IBrowsableObject DependenceObject
		{
			get
			{
				return m_dependenceObject;
			}
			set	
			{
				m_dependenceObject = value;
			}
		}

		public bool CanIgnore
		{
			get
			{
				return m_canIgnore;
			}
			set	
			{
				m_canIgnore = value;
			}
		}

		public string Description
		{
			get
			{
				return m_description;
			}
			set	
			{
				m_description = value;
			}
		}
	}
}
