/*
 * Collects StateInfo entries in insertion order and summarizes them: ResultState reports the
 * highest state among them, and ToString joins each entry's message line with newlines.
 */
using System;
using System.Collections;
using Quest.Compare.Server.MSSQL.PL.Enumerators;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
	public class StateList
	{
		private ArrayList m_states = new ArrayList();

		public StateList()
		{
		}

		/// <summary>
		/// Starts at Success and keeps the greatest enum value seen, so an empty list yields
		/// Success and a state ordered below Success never wins.
		/// </summary>
		public ObjectState ResultState
		{
			get
			{
				ObjectState curState = ObjectState.Success;

				foreach (StateInfo stateInfo in m_states)
					if (stateInfo.State > curState)
						curState = stateInfo.State;

				return curState;
			}	
		}

		public StateInfo[] States
		{
			// ToArray builds a new array, so changing it does not change the list.
			get { return (StateInfo[])m_states.ToArray(typeof(StateInfo)); }
		}

		public void AddStateInfo(ObjectState state, string description)
		{
			AddStateInfo(new StateInfo(state, description));
		}

		public void AddStateInfo(StateInfo stateInfo)
		{
			m_states.Add(stateInfo);
		}

		public void RemoveStateInfo(StateInfo stateInfo)
		{
			m_states.Remove(stateInfo);
		}

		public void Reset()
		{
			m_states.Clear();
		}

		public override string ToString()
		{
			string str = string.Empty;

			foreach (StateInfo stateInfo in m_states)
			{
				// The separator goes only between entries, so there is no leading or trailing
				// newline; an empty list gives an empty string.
				if (str != string.Empty) str += Environment.NewLine;
				str += stateInfo.ToString();
			}

			return str;
		}
	}
}
