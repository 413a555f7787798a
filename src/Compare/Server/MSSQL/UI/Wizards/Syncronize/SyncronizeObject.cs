/*
 * Holds one object's synchronization data for the wizard: the consolidated object, the forward and
 * back scripts, a log, the type and result for each direction, and a state list. Scripts are
 * stored as set; SyncScript and BackScript return them through SyncManager.PasswordsHide for
 * showing, while SyncScriptExec returns PasswordsShow output for executing.
 */
using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.PL.SyncManager;
namespace Quest.Compare.Server.MSSQL.UI.Wizards.Syncronize
{
    public class SyncronizeObject
    {
        #region Private
        ConsolidateObject m_syncObject;
        /// <summary>
        /// Scripts and log start as empty strings, not null, so the getters always hand SyncManager
        /// a string.
        /// </summary>
        string m_syncScript = string.Empty;
        string m_backScript = string.Empty;
        string m_syncLog = string.Empty;
        SyncType m_syncType;
        SyncType m_backType;
        SyncResult m_syncResult;
        SyncResult m_backResult;
        /// <summary>
        /// Created once here and exposed only through a getter, so callers change the list's
        /// contents but never replace it.
        /// </summary>
        StateList m_state = new StateList();
        #endregion

        #region Constructor
        public SyncronizeObject()
        {
        }
        #endregion

        #region Public

        public ConsolidateObject SyncObject 
        {
            get { return m_syncObject; }
            set { m_syncObject = value; }
        }

        /// <summary>
        /// Script for show
        /// </summary>
        public string SyncScript 
        {
            // Masking happens on every read while the field keeps the text as set, so
            // SyncScriptExec still works from the same value.
            get { return SyncManager.PasswordsHide(m_syncScript); }
            set { m_syncScript = value; }
        }

        /// <summary>
        /// Script for execute
        /// </summary>
        public string SyncScriptExec 
        {
            // Has no setter; the executable form is always derived from what SyncScript was given.
            get { return SyncManager.PasswordsShow(m_syncScript); }
        }

        /// <summary>
        /// Script for show
        /// </summary>
        public string BackScript 
        {
            // No executable counterpart exists for the back script; only the hidden form is
            // readable.
            get { return SyncManager.PasswordsHide(m_backScript); }
            set { m_backScript = value; }
        }

        public string SyncLog 
        {
            get { return m_syncLog; }
            set { m_syncLog = value; }
        }

        public SyncType SyncType
        {
            get { return m_syncType; }
            set { m_syncType = value; }
        }

        public SyncType BackType
        {
            get { return m_backType; }
            set { m_backType = value; }
        }
        public SyncResult SyncResult
        {
            get { return m_syncResult; }
            set { m_syncResult = value; }
        }

        public SyncResult BackResult
        {
            get { return m_backResult; }
            set { m_backResult = value; }
        }

        public StateList State
        {
            get { return m_state; }
        }

        #endregion
    }
}
