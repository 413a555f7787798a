/*
 * Hosts a comparison detail area: a properties browser on top and a bottom tabbed group holding
 * messages and two read-only SQL editors that preview synchronization scripts. The outer
 * properties expose the inner browsers' root object, active object, filter and events. Setting the
 * root object, or changing the active object while the root has no server object, clears the
 * per-direction loaded flags and regenerates each script whose tab is visible. Script generation
 * runs with the sync manager's preview mode on and clears the file cache afterwards. The remaining
 * handlers size the docked tabs and paint and recolor the properties title so it resembles a
 * docking caption.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraBars.Docking;

using Quest.Compare.Server.MSSQL.PL;
using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.PL.SyncManager;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.DBAdmin.Common.UI;
using static Quest.DBAdmin.Common.UI.SyntaxLanguages;

namespace Quest.Compare.Server.MSSQL.UI
{
	public partial class DetailAreaControl : UserControl
	{
		/// <summary>
		/// Shows the SecondToFirst script and lives in the "Sync 2" tab, so the editor names and
		/// tab numbers are crossed.
		/// </summary>
		private SyntaxEditorAdv  m_sqlSyncToFirst;
		/// <summary>
		/// Shows the FirstToSecond script and lives in the "Sync 1" tab.
		/// </summary>
		private SyntaxEditorAdv  m_sqlSyncToSecond;
		private string m_titleFirst = string.Empty;
		private string m_titleSecond = string.Empty;
		/// <summary>
		/// Loaded flags let a loader skip regeneration until the root or active object changes or
		/// the tab is hidden.
		/// </summary>
		private bool	m_syncToFirstLoaded;
		private bool	m_syncToSecondLoaded;

		public DetailAreaControl()
		{
			InitializeComponent();

			// Skips building the editors while the control is hosted by the designer.
			if (!this.DesignMode)
			{

				MyInitialize();
			}
		}

		private void MyInitialize()
		{
			m_sqlSyncToFirst = new SyntaxEditorAdv();
			m_pnlSync2.Controls.Add(m_sqlSyncToFirst);
			m_sqlSyncToFirst.Dock=DockStyle.Fill;
			m_sqlSyncToFirst.SetSettings(SyntaxEditorAdv.Settings.ReadOnly|SyntaxEditorAdv.Settings.AutoOutlining|SyntaxEditorAdv.Settings.IndicatorMarginOff);
			// A language held by LanguageKeeper takes precedence; without one the editor falls
			// back to built-in SQL highlighting.
			if (LanguageKeeper.Lang != null)
				m_sqlSyncToFirst.SetSyntaxLanguage(Quest.DBAdmin.Common.UI.SyntaxLanguages.Language.TOAD_LANG, true, LanguageKeeper.Lang);
			else
				m_sqlSyncToFirst.SetSyntaxLanguage(Quest.DBAdmin.Common.UI.SyntaxLanguages.Language.SQL, true);

			m_sqlSyncToSecond = new SyntaxEditorAdv();
			m_pnlSync1.Controls.Add(m_sqlSyncToSecond);
			m_sqlSyncToSecond.Dock=DockStyle.Fill;
			m_sqlSyncToSecond.SetSettings(SyntaxEditorAdv.Settings.ReadOnly|SyntaxEditorAdv.Settings.AutoOutlining|SyntaxEditorAdv.Settings.IndicatorMarginOff);
			if (LanguageKeeper.Lang != null)
				m_sqlSyncToSecond.SetSyntaxLanguage(Quest.DBAdmin.Common.UI.SyntaxLanguages.Language.TOAD_LANG, true, LanguageKeeper.Lang);
			else
				m_sqlSyncToSecond.SetSyntaxLanguage(Quest.DBAdmin.Common.UI.SyntaxLanguages.Language.SQL, true);

			m_sqlSyncToSecond.Font = new Font("Courier New",9.75f);
			m_sqlSyncToFirst.Font = new Font("Courier New",9.75f);

			// This event forwards to m_properties, so the handler effectively listens to the
			// properties browser.
			ActiveObjectChanged+=new EventHandler(DetailAreaControl_ActiveObjectChanged);
			VisibleChanged+=new EventHandler(DetailAreaControl_VisibleChanged);
		}

		/// <summary>
		/// Visibles the changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void DetailAreaControl_VisibleChanged(object sender, EventArgs e)
		{
			// Unsubscribes on the first time the control becomes visible, so the initial tab
			// sizing runs only once.
			if(Visible)
			{
				VisibleChanged -= new EventHandler(DetailAreaControl_VisibleChanged);
				// Make first size adjust
				DetailAreaControl_Resize(this,EventArgs.Empty);
			}
		}

		#region Properties

		public ConsolidateObject RootObject
		{
			get	{ return m_properties.RootObject; }
			set	
			{
				// The properties browser is updated first because the loaders read RootObject and
				// ActiveObject back from it.
				m_properties.RootObject = value;
				// Both flags are cleared so each visible script tab regenerates for the new root;
				// hidden tabs stay unloaded.
				m_syncToFirstLoaded=false;
				m_syncToSecondLoaded=false;
				loadSyncToSecondScript();
				loadSyncToFirstScript();
				m_messages.RootObject = value;
			}
		}

		public CompareResult Filter
		{
			get
			{
				return m_properties.Filter;
			}
			set
			{
				m_properties.Filter = value;
			}
		}

		/// <summary>
		/// Add and remove go straight to the properties browser, so handlers are attached to the
		/// inner control rather than stored here.
		/// </summary>
		public event EventHandler ActiveObjectChanged
		{
			add		{ m_properties.ActiveObjectChanged+=value;		}
			remove	{ m_properties.ActiveObjectChanged-=value;		}
		}

		public event EventHandler ActiveObjectDoubleClick
		{
			add		{ m_properties.ActiveObjectDoubleClick+=value;	}
			remove	{ m_properties.ActiveObjectDoubleClick-=value;	}
		}

		public event ObjectActionEventHandler ObjectActionClick
		{
			add		{ m_properties.ObjectActionClick+=value;	}
			remove	{ m_properties.ObjectActionClick-=value;	}
		}

		public ConsolidateObject ActiveObject
		{
			get	{ return m_properties.ActiveObject; }
			set	{ m_properties.ActiveObject = value; }
		}

		public ConsolidateObject MessageObject
		{
			get	{ return m_messages.ActiveObject; }
			set	{ m_messages.ActiveObject = value; }
		}

		public event EventHandler MessageObjectDoubleClick
		{
			add		{ m_messages.ActiveObjectDoubleClick+=value;	}
			remove	{ m_messages.ActiveObjectDoubleClick-=value;	}
		}

		public bool CompareNeed
		{
			get	{ return m_properties.CompareNeed; }
			set	{ m_properties.CompareNeed = value; }
		}

		#endregion
		
		/// <summary>
		/// Sets the titles.
		/// </summary>
		/// <param name="title1">The title1.</param>
		/// <param name="title2">The title2.</param>
		#region Comparison Methods

		public void SetTitles(string title1, string title2)
		{
			// Stored here, while the properties browser gets its own copy for its column headers.
			m_titleFirst = title1;
			m_titleSecond = title2;
			m_properties.SetTitles(title1,title2);
		}

		#endregion


		/// <summary>
		/// Loads the sync to second script.
		/// </summary>
		#region Loaders

		private void loadSyncToSecondScript()
		{
			// Regeneration only happens while the "Sync 1" tab is visible, which avoids building
			// scripts nobody can see.
			if(m_wndSync1.Visible)
			{
				if(!m_syncToSecondLoaded)
				{
					ConsolidateObject obj = null;

					// get real object
					if( RootObject!=null )
					{
						// When the root is its own server object the whole root is scripted;
						// otherwise the currently selected object is used.
						if (RootObject.ServerObject==RootObject)
							obj = m_properties.RootObject;
						else
							obj = m_properties.ActiveObject;
					}

					// Objects that cannot be checked, or a missing object, produce an empty editor
					// instead of a script.
					if(obj!=null && obj.CanCheck)
					{
						// The finally block turns preview mode off and clears the file cache even
						// if script generation throws.
						SyncManager.PreviewMode = true;
						try
						{
							m_sqlSyncToSecond.Text = SyncManager.GetSyncronizeScript(SyncDirection.FirstToSecond,obj,SyncOptions.Empty);
						}
						finally
						{
							SyncManager.PreviewMode = false;
							FileCache.Clear();
						}
					}
					else
					{
						m_sqlSyncToSecond.Text = string.Empty;
					}

					m_syncToSecondLoaded = true;
				}
			}
			else
			{
				// Clearing the flag forces a fresh script the next time the tab is shown; the
				// editor text is reset to a single space.
				m_syncToSecondLoaded = false;
				m_sqlSyncToSecond.Text = " ";
			}
		}

		/// <summary>
		/// Loads the sync to first script.
		/// </summary>
		private void loadSyncToFirstScript()
		{
			// Same flow as the FirstToSecond loader, but for the "Sync 2" tab and the
			// SecondToFirst direction.
			if(m_wndSync2.Visible)
			{
				if(!m_syncToFirstLoaded)
				{
					ConsolidateObject obj = null;
					// get real object
					if( RootObject!=null )
					{
						if (RootObject.ServerObject==RootObject)
							obj = m_properties.RootObject;
						else
							obj = m_properties.ActiveObject;
					}

					if(obj!=null && obj.CanCheck)
					{
						SyncManager.PreviewMode = true;
						try
						{
							m_sqlSyncToFirst.Text = SyncManager.GetSyncronizeScript(SyncDirection.SecondToFirst,obj,SyncOptions.Empty);
						}
						finally
						{
							SyncManager.PreviewMode = false;
							FileCache.Clear();
						}
					}
					else
					{
						m_sqlSyncToFirst.Text = string.Empty;
					}

					m_syncToFirstLoaded = true;
				}
			}
			else
			{
				m_syncToFirstLoaded = false;
				m_sqlSyncToFirst.Text = " ";
			}
		}

		#endregion

		#region Event handlers

        /// <summary>
        /// Sets the size of the docked.
        /// </summary>
        /// <param name="wnd">The WND.</param>
        /// <param name="size">The size.</param>
		private void setDockedSize(DockPanel wnd, Size size)
		{
			// Control panel willl dictate actual panel requirement
			if (wnd.Parent is DockPanel)
				wnd.Parent.Size = size;
			else
				wnd.Size = size;
	
			// A hidden panel takes the full control extent along its docked edge, for example a
			// bottom panel in a 624x272 control gets 624x136.
			if (!wnd.Visible)
			{
				switch (wnd.Dock)
				{
					case DockingStyle.Top:
					case DockingStyle.Bottom:
						wnd.Size = new System.Drawing.Size(Width, size.Height);
						break;
					case DockingStyle.Left:
					case DockingStyle.Right:
						wnd.Size = new System.Drawing.Size(size.Width, Height);
						break;
				}
			}
		}

		private void DetailAreaControl_Resize(object sender, System.EventArgs e)
		{
			// A zero height, for example while minimized, would give zero-sized panels, so
			// resizing is skipped.
			if (Height>0)
			{
				// Each tab gets a third of the width and half of the height, for example 624x272
				// gives 208x136; tabs inside the tabbed container resize that container instead.
				Size size = new Size(this.Width/3,this.Height/2);
				setDockedSize(m_wndMessages,size);
				setDockedSize(m_wndSync1,size);
				setDockedSize(m_wndSync2,size);
			}
		}

		/// <summary>
		/// Regenerates the FirstToSecond script when the "Sync 1" tab's visibility changes.
		/// </summary>
		private void m_wndSync1_DockWindowVisibleChanged(object sender, EventArgs e)
		{
			loadSyncToSecondScript();
		}

		private void m_wndSync2_DockWindowVisibleChanged(object sender, EventArgs e)
		{
			loadSyncToFirstScript();
		}

		private void DetailAreaControl_ActiveObjectChanged(object sender, EventArgs e)
		{
			// With no server object on the root, the loaders script the active object, so a new
			// selection needs a new script.
			if (m_properties.RootObject!=null && m_properties.RootObject.ServerObject==null)
			{
				m_syncToFirstLoaded=false;
				m_syncToSecondLoaded=false;
				loadSyncToSecondScript();
				loadSyncToFirstScript();
			}
		}

		#endregion

        /// <summary>
        /// Paints the background and border of the properties panel.
        /// </summary>
        #region *** DevExpress emulation code ***

        private void m_pnlDock_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rect = m_pnlDock.Bounds;

            SolidBrush brush = new SolidBrush(m_pnlDock.BackColor);
            e.Graphics.FillRectangle(brush, rect);

            // The border is drawn one pixel in from the left and shrunk so its right and bottom
            // edges stay inside the fill.
            Pen pen = new Pen(Color.FromKnownColor(KnownColor.GrayText), 1);
            rect.X += 1;
            rect.Width -= 3;
            rect.Height -= 1;
            e.Graphics.DrawRectangle(pen, rect);
        }

        private void m_lblTitle_Paint(object sender, PaintEventArgs e)
        {
            DevExpress.XtraBars.Objects.TitleBarEl titleBar = this.getTitleBar();
            if (titleBar != null)
            {
                // Matches the label height to the docking title bar so both captions line up.
                if (titleBar.ElementRectangle.Height != m_lblTitle.Height)
                {
                    m_lblTitle.Height = titleBar.ElementRectangle.Height;
                }
            }

            Rectangle rect = m_lblTitle.ClientRectangle;

            SolidBrush brush = new SolidBrush(m_lblTitle.BackColor);
            e.Graphics.FillRectangle(brush, rect);

            if (titleBar != null && titleBar.Border != null
                    && !titleBar.Border.IsEmpty && titleBar.Border.Border == DevExpress.XtraBars.BarItemBorderStyle.Single)
            {
                Pen pen = new Pen(Color.FromKnownColor(KnownColor.GrayText), 1);
                rect.Width -= 1;
                rect.Height -= 1;
                e.Graphics.DrawRectangle(pen, rect);
            }

            // The height of a single character is used to center the title vertically, for example
            // a 20-pixel label with 14-pixel text gives an offset of 3.
            SizeF size = e.Graphics.MeasureString("A", m_lblTitle.Font);
            float y = (m_lblTitle.ClientRectangle.Height - size.Height) / 2;
            float x = 3;

            e.Graphics.DrawString(m_lblTitle.Text, m_lblTitle.Font,
                                new SolidBrush(m_lblTitle.ForeColor),
                                m_lblTitle.ClientRectangle.X + x, m_lblTitle.ClientRectangle.Y + y);
        }

        /// <summary>
        /// Focus entering the properties area shows the caption in active colors, otherwise the
        /// system active caption colors.
        /// </summary>
        private void m_pnlDock_Enter(object sender, EventArgs e)
        {
            DevExpress.XtraBars.Objects.TitleBarEl titleBar = this.getTitleBar();
            if (titleBar != null)
            {
                m_lblTitle.BackColor = titleBar.SelectedBackColor;
                m_lblTitle.ForeColor = titleBar.SelectedForeColor;
            }
            else
            {
                m_lblTitle.BackColor = Color.FromKnownColor(KnownColor.ActiveCaption);
                m_lblTitle.ForeColor = Color.FromKnownColor(KnownColor.ActiveCaptionText);
            }
        }

        /// <summary>
        /// Leaving restores the inactive caption colors set in the designer.
        /// </summary>
        private void m_pnlDock_Leave(object sender, EventArgs e)
        {
            DevExpress.XtraBars.Objects.TitleBarEl titleBar = this.getTitleBar();
            if (titleBar != null)
            {
                m_lblTitle.BackColor = titleBar.BackColor;
                m_lblTitle.ForeColor = titleBar.ForeColor;
            }
            else
            {
                m_lblTitle.BackColor = Color.FromKnownColor(KnownColor.InactiveCaption);
                m_lblTitle.ForeColor = Color.FromKnownColor(KnownColor.InactiveCaptionText);
            }
        }

        /// <summary>
        /// Invalidating makes the full panel and its border repaint after a size change instead of
        /// only the newly exposed area.
        /// </summary>
        private void m_pnlDock_Resize(object sender, EventArgs e)
        {
            m_pnlDock.Invalidate();
        }

        /// <summary>
        /// Clicking the caption moves focus into the panel, which triggers the Enter handler and
        /// its active colors.
        /// </summary>
        private void m_lblTitle_Click(object sender, EventArgs e)
        {
            m_pnlDock.Focus();
        }

        private DevExpress.XtraBars.Objects.TitleBarEl getTitleBar()
        {
            return null;
        }

        private void m_wndSync2_Click(object sender, EventArgs e)
        {

        }

        #endregion
    }
}
