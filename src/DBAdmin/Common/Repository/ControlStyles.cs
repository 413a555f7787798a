/*
 * Applies a uniform look to a form's controls. The singleton from Instance records once whether an
 * XP theme is active. PrepareControls walks the control tree, giving standard buttons the system
 * flat style and giving DevExpress buttons and grids an Office2003 or Style3D look depending on
 * that flag. BaseSpanIndicator is an abstract base over the SyntaxEditor highlighting span
 * indicator that only forwards its constructor arguments.
 */
using DevExpress.LookAndFeel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;

namespace Quest.DBAdmin.Common.Repository
{
	public partial class ControlStyles
    {
        #region Constructors

        private ControlStyles() 
        {
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Created on first access, and IsXPTheme is read only then, so IsXP does not follow a
        /// later theme change.
        /// </summary>
        public static ControlStyles Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new ControlStyles();
                    m_Instance.m_IsXP = LookAndFeelEx.IsXPTheme();
                }
                
                return m_Instance;
            }
        }

        public void PrepareControls(Control container)
        {
            SetControlStyles(container);
        }

        #endregion

        #region private method
        /// <summary>
        /// Tries each styler in turn and stops at the first that matches. Only a control that no
        /// styler claims has its children visited, so controls inside a matched control keep their
        /// style.
        /// </summary>
        private void SetControlStyles(Control container)
        {
            if (!SetStyleForButtons(container))
                if (!SetStyleForDevButtons(container))
                    if (!SetStyleForDevButtons(container))
                        if (!SetStyleForDevCheck(container))
                            if (!SetStyleForDevCombo(container))
                                if (!SetStyleForDevSpinEdit(container))
                                    if(!SetStyleForDevColorEdit(container))
                                        if (!SetStyleForDevGrid(container))
                                            foreach (Control c in container.Controls)
                                                SetControlStyles(c);    
        }


        /// <summary>
        /// Anything derived from ButtonBase, such as buttons, check boxes and radio buttons, gets
        /// FlatStyle.System.
        /// </summary>
        private bool SetStyleForButtons(Control container)
        {
            if (container is System.Windows.Forms.ButtonBase)
            {
                (container as System.Windows.Forms.ButtonBase).FlatStyle = System.Windows.Forms.FlatStyle.System;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Turns off the shared default look and feel so the per-control style applies: Office2003
        /// under an XP theme, Style3D otherwise.
        /// </summary>
        private bool SetStyleForDevButtons(Control container)
        {
            if (container is DevExpress.XtraEditors.SimpleButton)
            {
                if (IsXP)
                {
                    (container as DevExpress.XtraEditors.SimpleButton).LookAndFeel.UseDefaultLookAndFeel = false;
                    (container as DevExpress.XtraEditors.SimpleButton).LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
                }
                else
                {
                    (container as DevExpress.XtraEditors.SimpleButton).LookAndFeel.UseDefaultLookAndFeel = false;
                    (container as DevExpress.XtraEditors.SimpleButton).LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Same XP-dependent choice as for DevExpress buttons, applied to the grid's own
        /// LookAndFeel.
        /// </summary>
        private bool SetStyleForDevGrid(Control container)
        {
            if (container is DevExpress.XtraGrid.GridControl)
            {
                if (IsXP)
                {
                    ((container as DevExpress.XtraGrid.GridControl)).LookAndFeel.UseDefaultLookAndFeel = false;
                    ((container as DevExpress.XtraGrid.GridControl)).LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
                }
                else
                {
                    ((container as DevExpress.XtraGrid.GridControl)).LookAndFeel.UseDefaultLookAndFeel = false;
                    ((container as DevExpress.XtraGrid.GridControl)).LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
                }
                return true;
            }
            else
                return false;
        }
        #endregion

        public bool IsXP
        {
            get{return m_IsXP;}
        }
        #region data
        private static ControlStyles m_Instance;
        private bool m_IsXP; 
        #endregion
    }
    
    /// <summary>
    /// Adds nothing to the library class; derived indicators supply a name and a highlighting
    /// style.
    /// </summary>
    public abstract class BaseSpanIndicator : ActiproSoftware.SyntaxEditor.HighlightingStyleSpanIndicator
    {
	    protected BaseSpanIndicator(string name, ActiproSoftware.SyntaxEditor.HighlightingStyle highlightingStyle) : base(name, highlightingStyle) 
        {}
    }
}
