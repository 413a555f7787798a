/*
 * Carries an immutable pair for UI event handlers: a browsable object and the action requested on
 * it.
 */
using System;

using Quest.Compare.Server.MSSQL.PL.Interfaces;
using Action = Quest.Compare.Server.MSSQL.PL.Enumerators.ObjectAction;

namespace Quest.Compare.Server.MSSQL.UI
{
    public class ObjectActionEventArgs : EventArgs
    {
        readonly IBrowsableObject m_target;
        readonly Action m_action;

        public ObjectActionEventArgs(IBrowsableObject target, Action action)
        {
            m_target = target;
            m_action = action;
        }

        public IBrowsableObject Target
        {
            get
            {
                return m_target;
            }
        }

        /// <summary>
        /// Action is the alias for the ObjectAction enumeration set by the using directive, so the
        /// property has the same name as its type.
        /// </summary>
        public Action Action
        {
            get
            {
                return m_action;
            }
        }
    }
}
