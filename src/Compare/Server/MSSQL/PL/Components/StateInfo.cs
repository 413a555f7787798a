/*
 * Pairs an ObjectState with a description and renders the pair as one message line; StateList
 * collects these entries.
 */
using Quest.Compare.Server.MSSQL.PL.Enumerators;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
	public class StateInfo
	{
		ObjectState m_state;
		string m_descr = string.Empty;
		public StateInfo(ObjectState state, string description)
		{
			this.m_state = state;
			this.m_descr = description;
		}

		public ObjectState State
		{
			get {return m_state;}
		}
		
		public string Description
		{
			get {return m_descr;}
		}

		/// <summary>
		/// Picks a prefix by state, e.g. Warning with "Locked" gives "Warning: Locked"; any state
		/// without a case here, such as Success, gets no prefix.
		/// </summary>
		public override string ToString()
		{
			string stateName = string.Empty;

			switch(m_state)
			{
				case ObjectState.Inform : 
					stateName = "Note: "; break;
				case ObjectState.Warning :
					stateName = "Warning: "; break;
				case ObjectState.Error :
					stateName = "Error: "; break;

			}

			return stateName + m_descr;
		}
	}
}
