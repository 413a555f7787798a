/*
 * Runs the server synchronization wizard. InitializeSteps lays out the pages, and ShowWizard runs
 * the wizard modally over a SyncronizeParams built from the object to synchronize. The result is
 * true only if the wizard finished and the params report execution. A host can subscribe to
 * ScriptGenerated to take over the generated script.
 */
using System.Windows.Forms;
using Quest.Compare.Server.MSSQL.PL.Interfaces;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.UI.ConnectDlg;
using Quest.DBAdmin.CnS.Common;

namespace Quest.Compare.Server.MSSQL.UI.Wizards.Syncronize
{
	public class SyncronizeWizard : WizardBase
    {
        #region Data
        private SyncronizeParams m_params;
        #endregion

        #region Public Method
        protected override void InitializeSteps()
        {
            // The welcome page is optional; the other pages are always added, in this order.
            if (SyncronizeWelcome.ShowWelcomeStep)
                AddStep(new SyncronizeWelcome());
            AddStep(new SyncronizeDirection());
            AddStep(new SyncronizeOptions());
            AddStep(new SyncronizeObjects());
            AddStep(new SyncronizeErrors());
            AddStep(new SyncronizeScript());
            AddStep(new SyncronizeAction());
            AddStep(new SyncronizeExecute());
            AddStep(new SyncronizeLog());
            AddStep(new SyncronizeFinish());
            Title = Settings.GetResString("SynchronizeWizardHeader");
            ExitMessage = Settings.GetResString("SynchronizeWizardExitMessage");
        }

        public static bool ShowWizard(IWin32Window owner, ConsolidateObject syncObject)
        {
            SyncronizeWizard wizard = new SyncronizeWizard();
            wizard.Params = new SyncronizeParams(syncObject);
            wizard.ShowDialog(owner);
            return wizard.WizardResult;
        }

        #endregion

        #region Properties
        public SyncronizeParams Params
        {
            get{ return m_params;}
            set{ m_params = value;}
        }
        public override bool WizardResult
        {
            get
            {
                // Finishing the dialog is not enough: m_params.Executed must also be set, so
                // finishing without executing returns false.
                return base.WizardResult && this.m_params.Executed;
            }
        }
        #endregion

        #region Event
        private event ScriptGeneratedEventHandler m_scriptGenerated;
        #endregion
        #region TOAD WIZARD IMPLEMENT
        #region public method
        public event ScriptGeneratedEventHandler ScriptGenerated
        {
            add{m_scriptGenerated += value;}
            remove{m_scriptGenerated -= value;}
        }
        /// <summary>
        /// Raises ScriptGenerated with the script and SyncServer's connection parameters, then
        /// returns the handler's Handled flag. With no subscriber, or if a handler throws, it
        /// returns false.
        /// </summary>
        public bool FinishScriptGeneration()
        {
            bool stepOver = false;
            if(m_scriptGenerated != null)
            {
                try
                {
                    ScriptGeneratedEventArgs args = new ScriptGeneratedEventArgs(Params.SyncScript, Params.SyncServer.ConnectParams);
                    m_scriptGenerated(this, args);
                    stepOver = args.Handled;
                }
                catch{}
            }
            return stepOver;
        }
        #endregion
        #region publick property
        /// <summary>
        /// True whenever at least one ScriptGenerated handler is attached.
        /// </summary>
        public bool IsInTOAD
        {
            get { return m_scriptGenerated != null; }
        }
        #endregion
        #endregion
    }
}
