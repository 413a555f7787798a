/*
 * Fills a printable report that summarises a server comparison: header labels first, then a table
 * with one row per object category, then overall counts. FillReport sets the header texts and
 * trims the table down to its designer header row. It detaches the designer example row and uses
 * it as a cell template. Then, for each category folder it finds under the root comparison object,
 * it tallies the children's compare results in a Descriptor, clones the template cells into a new
 * row and adds the tally into a running total. That total ends up in the summary labels.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Runtime;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.PL.Enumerators;


namespace Quest.Compare.Server.MSSQL.UI.Reports
{
	public class CNSMSPrintReport : XtraReport
	{
        #region Inner descriptor

        /// <summary>
        /// Per-category tally of compare results. Because it is a value type, every assignment or
        /// unboxing makes an independent copy, so counts must be read from the same copy that
        /// received the Add calls.
        /// </summary>
        private struct Descriptor
        {
            private string m_name;
            /// <summary>
            /// When true, Addition and Missing results are not counted and the running total is not
            /// advanced; Identical and Different are always counted.
            /// </summary>
            private bool m_diffsOnly;

            private int m_equal;
            private int m_nonEqual;
            private int m_added;
            private int m_removed;
            private int m_total;

            public Descriptor(string name)
                : this(name, false)
            {
            }

            public Descriptor(string name, bool diffsOnly)
            {
                m_name = name;
                m_diffsOnly = diffsOnly;

                m_equal = 0;
                m_nonEqual = 0;
                m_added = 0;
                m_removed = 0;
                m_total = 0;
            }

            public string Name
            {
                get
                {
                    return m_name;
                }
            }

            public bool DiffsOnly
            {
                get
                {
                    return m_diffsOnly;
                }
            }

            public int Equal
            {
                get
                {
                    return m_equal;
                }
            }

            public int NonEqual
            {
                get
                {
                    return m_nonEqual;
                }
            }

            public int Added
            {
                get
                {
                    return m_added;
                }
            }

            public int Removed
            {
                get
                {
                    return m_removed;
                }
            }

            public int Total
            {
                get
                {
                    return m_total;
                }
            }

            /// <summary>
            /// Example: on a normal descriptor, Identical, Addition, Addition gives Equal 1, Added
            /// 2, Total 3. On a diffs-only descriptor the same calls give Equal 1, Added 0, Total
            /// 0. A result outside the four cases only advances Total (when not diffs-only), so
            /// Total can exceed the sum of the other counters.
            /// </summary>
            public void Add(CompareResult value)
            {
                switch (value)
                {
                    case CompareResult.Identical:
                        m_equal++;
                        break;

                    case CompareResult.Different:
                        m_nonEqual++;
                        break;

                    case CompareResult.Addition:
                        if (!m_diffsOnly)
                        {
                            m_added++;
                        }
                        break;

                    case CompareResult.Missing:
                        if (!m_diffsOnly)
                        {
                            m_removed++;
                        }
                        break;
                }

                // Total counts every call, not just the four recognised results.
                if (!m_diffsOnly)
                {
                    m_total++;
                }
            }

            /// <summary>
            /// Merges another tally into this one. Equal and NonEqual always flow in, but Added,
            /// Removed and Total flow in only when the source is not diffs-only; this descriptor's
            /// own flag is not consulted.
            /// </summary>
            public void Add(Descriptor value)
            {
                m_equal += value.m_equal;
                m_nonEqual += value.m_nonEqual;
                if (!value.m_diffsOnly)
                {
                    m_added += value.m_added;
                    m_removed += value.m_removed;
                    m_total += value.m_total;
                }
            }
        }

        #endregion

		private DevExpress.XtraReports.UI.DetailBand Detail;
		private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
		private DevExpress.XtraReports.UI.XRLabel xrlProductName;
		private DevExpress.XtraReports.UI.XRLabel xrlProductVersion;
		private DevExpress.XtraReports.UI.XRPictureBox xrPictureBox1;
		private DevExpress.XtraReports.UI.XRLine xrLine1;
		private DevExpress.XtraReports.UI.XRLabel xrlWordReport;
		private DevExpress.XtraReports.UI.XRLabel xrlDateTime;
		private DevExpress.XtraReports.UI.XRLine xrLine2;
		private DevExpress.XtraReports.UI.XRLabel xrLabel6;
		private DevExpress.XtraReports.UI.XRLabel xrlTargetDatabase;
		private DevExpress.XtraReports.UI.XRLabel xrlSourceDatabase;
		private DevExpress.XtraReports.UI.XRLabel xrlEqual;
		private DevExpress.XtraReports.UI.XRLabel xrlDifferent;
		private DevExpress.XtraReports.UI.XRLabel xrlMissing;
		private DevExpress.XtraReports.UI.XRLabel xrlAdditional;
		private DevExpress.XtraReports.UI.XRLabel xrLabel17;
		private DevExpress.XtraReports.UI.XRLabel xrLabel12;
		private DevExpress.XtraReports.UI.XRLabel xrLabel19;
		private DevExpress.XtraReports.UI.XRLabel xrLabel18;
		private DevExpress.XtraReports.UI.XRLabel xrlTotal;
		private DevExpress.XtraReports.UI.XRLabel xrLabel10;
		private DevExpress.XtraReports.UI.XRLabel xrLabel9;
		private DevExpress.XtraReports.UI.XRLine xrLine3;
		private DevExpress.XtraReports.UI.XRLabel xrLabel11;
		private DevExpress.XtraReports.UI.XRLabel xrLabel14;
		private DevExpress.XtraReports.UI.XRLabel xrLabel13;
		private DevExpress.XtraReports.UI.XRLabel xrLabel16;
		private DevExpress.XtraReports.UI.XRLabel xrLabel15;
		private DevExpress.XtraReports.UI.XRLabel xrlSourceXXXDescr;
        private XRLabel xrlTargetXXXDescr;
        private XRTableCell xrTable1Cell1Header;
        private XRTableCell xrTable1Cell2Header;
        private XRTableCell xrTable1Cell3Header;
        private XRTableCell xrTable1Cell4Header;
        private XRTable xrTable1;
        private XRTableRow xrTableRowHeader;
        private XRTableRow xrTableRowExample;
        private XRTableCell xrTable1Cell1Example;
        private XRTableCell xrTable1Cell2Example;
        private XRTableCell xrTable1Cell3Example;
        private XRTableCell xrTable1Cell4Example;
        private XRTableCell xrTable1Cell6Header;
        private XRTableCell xrTable1Cell6Example;
        private XRTableCell xrTable1Cell5Header;
        private XRTableCell xrTable1Cell5Example;
        private XRPictureBox xrPictureBoxDiff;
        private XRPictureBox xrPictureBoxAdd;
        private XRPictureBox xrPictureBoxMiss;
 		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private readonly Font fEntityHeaders = new Font("Tahoma", 8.25F, FontStyle.Bold);
        /// <summary>
        /// Regular-weight font that CloneCell forces onto every generated table cell.
        /// </summary>
        private readonly Font fEntityList = new Font("Tahoma", 8.25F);
		public CNSMSPrintReport()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit dispose; the base report is
			// disposed in both paths.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

#region Code generated by Visual Studio .NET Component Designer

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CNSMSPrintReport));
			this.Detail = new DevExpress.XtraReports.UI.DetailBand();
			this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.xrPictureBoxMiss = new DevExpress.XtraReports.UI.XRPictureBox();
            this.xrPictureBoxAdd = new DevExpress.XtraReports.UI.XRPictureBox();
            this.xrPictureBoxDiff = new DevExpress.XtraReports.UI.XRPictureBox();
            this.xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRowHeader = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTable1Cell1Header = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable1Cell2Header = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable1Cell3Header = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable1Cell4Header = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable1Cell5Header = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable1Cell6Header = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRowExample = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTable1Cell1Example = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable1Cell2Example = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable1Cell3Example = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable1Cell4Example = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable1Cell5Example = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable1Cell6Example = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrLabel15 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel16 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel13 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel14 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel11 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLine3 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLabel9 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTotal = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel18 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel19 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel17 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlAdditional = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlMissing = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlDifferent = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlEqual = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTargetXXXDescr = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlSourceDatabase = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTargetDatabase = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLine2 = new DevExpress.XtraReports.UI.XRLine();
            this.xrlSourceXXXDescr = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlDateTime = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlWordReport = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            this.xrPictureBox1 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.xrlProductVersion = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlProductName = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Height = 25;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPictureBoxMiss,
            this.xrPictureBoxAdd,
            this.xrPictureBoxDiff,
            this.xrTable1,
            this.xrLabel15,
            this.xrLabel16,
            this.xrLabel13,
            this.xrLabel14,
            this.xrLabel11,
            this.xrLine3,
            this.xrLabel9,
            this.xrLabel10,
            this.xrlTotal,
            this.xrLabel18,
            this.xrLabel19,
            this.xrLabel12,
            this.xrLabel17,
            this.xrlAdditional,
            this.xrlMissing,
            this.xrlDifferent,
            this.xrlEqual,
            this.xrlTargetXXXDescr,
            this.xrlSourceDatabase,
            this.xrlTargetDatabase,
            this.xrLabel6,
            this.xrLine2,
            this.xrlSourceXXXDescr,
            this.xrlDateTime,
            this.xrlWordReport,
            this.xrLine1,
            this.xrPictureBox1,
            this.xrlProductVersion,
            this.xrlProductName});
            this.ReportHeader.Height = 465;
            this.ReportHeader.Name = "ReportHeader";
            this.ReportHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.ReportHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrPictureBoxMiss
            // 
            this.xrPictureBoxMiss.Image = ((System.Drawing.Image)(resources.GetObject("xrPictureBoxMiss.Image")));
            this.xrPictureBoxMiss.Location = new System.Drawing.Point(333, 233);
            this.xrPictureBoxMiss.Name = "xrPictureBoxMiss";
            this.xrPictureBoxMiss.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrPictureBoxMiss.Size = new System.Drawing.Size(17, 17);
            // 
            // xrPictureBoxAdd
            // 
            this.xrPictureBoxAdd.Image = ((System.Drawing.Image)(resources.GetObject("xrPictureBoxAdd.Image")));
            this.xrPictureBoxAdd.Location = new System.Drawing.Point(242, 233);
            this.xrPictureBoxAdd.Name = "xrPictureBoxAdd";
            this.xrPictureBoxAdd.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrPictureBoxAdd.Size = new System.Drawing.Size(17, 17);
            // 
            // xrPictureBoxDiff
            // 
            this.xrPictureBoxDiff.BackColor = System.Drawing.Color.Transparent;
            this.xrPictureBoxDiff.BorderColor = System.Drawing.SystemColors.ControlText;
            this.xrPictureBoxDiff.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrPictureBoxDiff.BorderWidth = 1;
            this.xrPictureBoxDiff.Font = new System.Drawing.Font("Times New Roman", 9.75F);
            this.xrPictureBoxDiff.ForeColor = System.Drawing.SystemColors.ControlText;
            this.xrPictureBoxDiff.Image = ((System.Drawing.Image)(resources.GetObject("xrPictureBoxDiff.Image")));
            this.xrPictureBoxDiff.Location = new System.Drawing.Point(83, 233);
            this.xrPictureBoxDiff.Name = "xrPictureBoxDiff";
            this.xrPictureBoxDiff.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrPictureBoxDiff.Size = new System.Drawing.Size(17, 17);
            // 
            // xrTable1
            // 
            this.xrTable1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(135)))), ((int)(((byte)(153)))), ((int)(((byte)(226)))));
            this.xrTable1.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left)));
            this.xrTable1.Location = new System.Drawing.Point(25, 292);
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrTableRowHeader,
            this.xrTableRowExample});
            this.xrTable1.Size = new System.Drawing.Size(608, 58);
            this.xrTable1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrTableRowHeader
            // 
            this.xrTableRowHeader.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTable1Cell1Header,
            this.xrTable1Cell2Header,
            this.xrTable1Cell3Header,
            this.xrTable1Cell4Header,
            this.xrTable1Cell5Header,
            this.xrTable1Cell6Header});
            this.xrTableRowHeader.Name = "xrTableRowHeader";
            this.xrTableRowHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableRowHeader.Size = new System.Drawing.Size(608, 33);
            this.xrTableRowHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrTable1Cell1Header
            // 
            this.xrTable1Cell1Header.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(179)))), ((int)(((byte)(205)))), ((int)(((byte)(238)))));
            this.xrTable1Cell1Header.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left)));
            this.xrTable1Cell1Header.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrTable1Cell1Header.Location = new System.Drawing.Point(0, 0);
            this.xrTable1Cell1Header.Name = "xrTable1Cell1Header";
            this.xrTable1Cell1Header.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTable1Cell1Header.Size = new System.Drawing.Size(192, 33);
            this.xrTable1Cell1Header.Text = "Object Type";
            this.xrTable1Cell1Header.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrTable1Cell2Header
            // 
            this.xrTable1Cell2Header.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(179)))), ((int)(((byte)(205)))), ((int)(((byte)(238)))));
            this.xrTable1Cell2Header.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom) 
            | DevExpress.XtraPrinting.BorderSide.Left)));
            this.xrTable1Cell2Header.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrTable1Cell2Header.Location = new System.Drawing.Point(192, 0);
            this.xrTable1Cell2Header.Name = "xrTable1Cell2Header";
            this.xrTable1Cell2Header.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTable1Cell2Header.Size = new System.Drawing.Size(83, 33);
            this.xrTable1Cell2Header.Text = "Different";
            this.xrTable1Cell2Header.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrTable1Cell3Header
            // 
            this.xrTable1Cell3Header.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(179)))), ((int)(((byte)(205)))), ((int)(((byte)(238)))));
            this.xrTable1Cell3Header.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom) 
            | DevExpress.XtraPrinting.BorderSide.Left)));
            this.xrTable1Cell3Header.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrTable1Cell3Header.Location = new System.Drawing.Point(275, 0);
            this.xrTable1Cell3Header.Name = "xrTable1Cell3Header";
            this.xrTable1Cell3Header.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTable1Cell3Header.Size = new System.Drawing.Size(83, 33);
            this.xrTable1Cell3Header.Text = "Identical";
            this.xrTable1Cell3Header.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrTable1Cell4Header
            // 
            this.xrTable1Cell4Header.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(179)))), ((int)(((byte)(205)))), ((int)(((byte)(238)))));
            this.xrTable1Cell4Header.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom) 
            | DevExpress.XtraPrinting.BorderSide.Left)));
            this.xrTable1Cell4Header.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrTable1Cell4Header.Location = new System.Drawing.Point(358, 0);
            this.xrTable1Cell4Header.Name = "xrTable1Cell4Header";
            this.xrTable1Cell4Header.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTable1Cell4Header.Size = new System.Drawing.Size(83, 33);
            this.xrTable1Cell4Header.Text = "Additional";
            this.xrTable1Cell4Header.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrTable1Cell5Header
            // 
            this.xrTable1Cell5Header.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(179)))), ((int)(((byte)(205)))), ((int)(((byte)(238)))));
            this.xrTable1Cell5Header.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom) 
            | DevExpress.XtraPrinting.BorderSide.Left)));
            this.xrTable1Cell5Header.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.xrTable1Cell5Header.Location = new System.Drawing.Point(441, 0);
            this.xrTable1Cell5Header.Name = "xrTable1Cell5Header";
            this.xrTable1Cell5Header.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTable1Cell5Header.Size = new System.Drawing.Size(83, 33);
            this.xrTable1Cell5Header.Text = "Missing";
            this.xrTable1Cell5Header.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrTable1Cell6Header
            // 
            this.xrTable1Cell6Header.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(179)))), ((int)(((byte)(205)))), ((int)(((byte)(238)))));
            this.xrTable1Cell6Header.Borders = ((DevExpress.XtraPrinting.BorderSide)((((DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom) 
            | DevExpress.XtraPrinting.BorderSide.Left) 
            | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTable1Cell6Header.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrTable1Cell6Header.Location = new System.Drawing.Point(524, 0);
            this.xrTable1Cell6Header.Name = "xrTable1Cell6Header";
            this.xrTable1Cell6Header.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTable1Cell6Header.Size = new System.Drawing.Size(84, 33);
            this.xrTable1Cell6Header.Text = "Total";
            this.xrTable1Cell6Header.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrTableRowExample
            // 
            this.xrTableRowExample.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTable1Cell1Example,
            this.xrTable1Cell2Example,
            this.xrTable1Cell3Example,
            this.xrTable1Cell4Example,
            this.xrTable1Cell5Example,
            this.xrTable1Cell6Example});
            this.xrTableRowExample.Name = "xrTableRowExample";
            this.xrTableRowExample.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTableRowExample.Size = new System.Drawing.Size(608, 25);
            this.xrTableRowExample.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrTable1Cell1Example
            // 
            this.xrTable1Cell1Example.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left)));
            this.xrTable1Cell1Example.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrTable1Cell1Example.Location = new System.Drawing.Point(0, 0);
            this.xrTable1Cell1Example.Name = "xrTable1Cell1Example";
            this.xrTable1Cell1Example.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTable1Cell1Example.Size = new System.Drawing.Size(192, 25);
            this.xrTable1Cell1Example.Text = "Tables";
            this.xrTable1Cell1Example.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrTable1Cell2Example
            // 
            this.xrTable1Cell2Example.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left)));
            this.xrTable1Cell2Example.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrTable1Cell2Example.Location = new System.Drawing.Point(192, 0);
            this.xrTable1Cell2Example.Name = "xrTable1Cell2Example";
            this.xrTable1Cell2Example.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTable1Cell2Example.Size = new System.Drawing.Size(83, 25);
            this.xrTable1Cell2Example.StylePriority.UseBorders = false;
            this.xrTable1Cell2Example.StylePriority.UseTextAlignment = false;
            this.xrTable1Cell2Example.Text = "xrTable1Cell2Example";
            this.xrTable1Cell2Example.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrTable1Cell3Example
            // 
            this.xrTable1Cell3Example.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left)));
            this.xrTable1Cell3Example.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrTable1Cell3Example.Location = new System.Drawing.Point(275, 0);
            this.xrTable1Cell3Example.Name = "xrTable1Cell3Example";
            this.xrTable1Cell3Example.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTable1Cell3Example.Size = new System.Drawing.Size(83, 25);
            this.xrTable1Cell3Example.StylePriority.UseBorders = false;
            this.xrTable1Cell3Example.StylePriority.UseTextAlignment = false;
            this.xrTable1Cell3Example.Text = "xrTable1Cell3Example";
            this.xrTable1Cell3Example.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrTable1Cell4Example
            // 
            this.xrTable1Cell4Example.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left)));
            this.xrTable1Cell4Example.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrTable1Cell4Example.Location = new System.Drawing.Point(358, 0);
            this.xrTable1Cell4Example.Name = "xrTable1Cell4Example";
            this.xrTable1Cell4Example.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTable1Cell4Example.Size = new System.Drawing.Size(83, 25);
            this.xrTable1Cell4Example.StylePriority.UseBorders = false;
            this.xrTable1Cell4Example.StylePriority.UseTextAlignment = false;
            this.xrTable1Cell4Example.Text = "xrTable1Cell4Example";
            this.xrTable1Cell4Example.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrTable1Cell5Example
            // 
            this.xrTable1Cell5Example.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom)));
            this.xrTable1Cell5Example.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrTable1Cell5Example.Location = new System.Drawing.Point(441, 0);
            this.xrTable1Cell5Example.Name = "xrTable1Cell5Example";
            this.xrTable1Cell5Example.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTable1Cell5Example.Size = new System.Drawing.Size(83, 25);
            this.xrTable1Cell5Example.StylePriority.UseBorders = false;
            this.xrTable1Cell5Example.StylePriority.UseTextAlignment = false;
            this.xrTable1Cell5Example.Text = "xrTable1Cell5Example";
            this.xrTable1Cell5Example.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrTable1Cell6Example
            // 
            this.xrTable1Cell6Example.Borders = ((DevExpress.XtraPrinting.BorderSide)((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right)));
            this.xrTable1Cell6Example.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrTable1Cell6Example.Location = new System.Drawing.Point(524, 0);
            this.xrTable1Cell6Example.Name = "xrTable1Cell6Example";
            this.xrTable1Cell6Example.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrTable1Cell6Example.Size = new System.Drawing.Size(84, 25);
            this.xrTable1Cell6Example.StylePriority.UseTextAlignment = false;
            this.xrTable1Cell6Example.Text = "xrTable1Cell6Example";
            this.xrTable1Cell6Example.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel15
            // 
            this.xrLabel15.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrLabel15.ForeColor = System.Drawing.SystemColors.ControlText;
            this.xrLabel15.Location = new System.Drawing.Point(350, 233);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel15.Size = new System.Drawing.Size(67, 17);
            this.xrLabel15.Text = "on target";
            this.xrLabel15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel16
            // 
            this.xrLabel16.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrLabel16.ForeColor = System.Drawing.SystemColors.ControlText;
            this.xrLabel16.Location = new System.Drawing.Point(100, 218);
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel16.Size = new System.Drawing.Size(67, 17);
            this.xrLabel16.Text = "Different";
            this.xrLabel16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel13
            // 
            this.xrLabel13.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrLabel13.ForeColor = System.Drawing.SystemColors.ControlText;
            this.xrLabel13.Location = new System.Drawing.Point(100, 233);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel13.Size = new System.Drawing.Size(67, 17);
            this.xrLabel13.Text = "on both";
            this.xrLabel13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel14
            // 
            this.xrLabel14.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrLabel14.ForeColor = System.Drawing.SystemColors.ControlText;
            this.xrLabel14.Location = new System.Drawing.Point(258, 233);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel14.Size = new System.Drawing.Size(67, 17);
            this.xrLabel14.Text = "on source";
            this.xrLabel14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel11
            // 
            this.xrLabel11.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrLabel11.ForeColor = System.Drawing.Color.Brown;
            this.xrLabel11.Location = new System.Drawing.Point(25, 258);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel11.Size = new System.Drawing.Size(58, 17);
            this.xrLabel11.Text = "Total:";
            this.xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLine3
            // 
            this.xrLine3.BorderColor = System.Drawing.SystemColors.ControlText;
            this.xrLine3.ForeColor = System.Drawing.Color.MediumSlateBlue;
            this.xrLine3.LineWidth = 2;
            this.xrLine3.Location = new System.Drawing.Point(25, 208);
            this.xrLine3.Name = "xrLine3";
            this.xrLine3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLine3.Size = new System.Drawing.Size(445, 8);
            // 
            // xrLabel9
            // 
            this.xrLabel9.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.xrLabel9.ForeColor = System.Drawing.Color.MidnightBlue;
            this.xrLabel9.Location = new System.Drawing.Point(25, 193);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel9.Size = new System.Drawing.Size(117, 17);
            this.xrLabel9.Text = "Report Contents";
            this.xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel10
            // 
            this.xrLabel10.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrLabel10.ForeColor = System.Drawing.Color.Brown;
            this.xrLabel10.Location = new System.Drawing.Point(25, 218);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel10.Size = new System.Drawing.Size(58, 17);
            this.xrLabel10.Text = "Object:";
            this.xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrlTotal
            // 
            this.xrlTotal.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrlTotal.Location = new System.Drawing.Point(425, 258);
            this.xrlTotal.Name = "xrlTotal";
            this.xrlTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrlTotal.Size = new System.Drawing.Size(42, 17);
            this.xrlTotal.Text = "Total";
            this.xrlTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel18
            // 
            this.xrLabel18.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrLabel18.Location = new System.Drawing.Point(182, 218);
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel18.Size = new System.Drawing.Size(50, 17);
            this.xrLabel18.Text = "Identical";
            this.xrLabel18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel19
            // 
            this.xrLabel19.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrLabel19.Location = new System.Drawing.Point(258, 218);
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel19.Size = new System.Drawing.Size(67, 17);
            this.xrLabel19.Text = "Additional";
            this.xrLabel19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel12
            // 
            this.xrLabel12.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrLabel12.Location = new System.Drawing.Point(425, 218);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel12.Size = new System.Drawing.Size(42, 17);
            this.xrLabel12.Text = "Total";
            this.xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel17
            // 
            this.xrLabel17.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrLabel17.Location = new System.Drawing.Point(350, 218);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel17.Size = new System.Drawing.Size(67, 17);
            this.xrLabel17.Text = "Missing";
            this.xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrlAdditional
            // 
            this.xrlAdditional.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrlAdditional.Location = new System.Drawing.Point(258, 258);
            this.xrlAdditional.Name = "xrlAdditional";
            this.xrlAdditional.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrlAdditional.Size = new System.Drawing.Size(67, 17);
            this.xrlAdditional.Text = "Additional";
            this.xrlAdditional.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrlMissing
            // 
            this.xrlMissing.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrlMissing.Location = new System.Drawing.Point(350, 258);
            this.xrlMissing.Name = "xrlMissing";
            this.xrlMissing.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrlMissing.Size = new System.Drawing.Size(67, 17);
            this.xrlMissing.Text = "Missing";
            this.xrlMissing.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrlDifferent
            // 
            this.xrlDifferent.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrlDifferent.Location = new System.Drawing.Point(100, 258);
            this.xrlDifferent.Name = "xrlDifferent";
            this.xrlDifferent.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrlDifferent.Size = new System.Drawing.Size(67, 17);
            this.xrlDifferent.Text = "Different";
            this.xrlDifferent.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrlEqual
            // 
            this.xrlEqual.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrlEqual.Location = new System.Drawing.Point(182, 258);
            this.xrlEqual.Name = "xrlEqual";
            this.xrlEqual.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrlEqual.Size = new System.Drawing.Size(50, 17);
            this.xrlEqual.Text = "Identical";
            this.xrlEqual.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrlTargetXXXDescr
            // 
            this.xrlTargetXXXDescr.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrlTargetXXXDescr.ForeColor = System.Drawing.Color.Brown;
            this.xrlTargetXXXDescr.Location = new System.Drawing.Point(25, 151);
            this.xrlTargetXXXDescr.Name = "xrlTargetXXXDescr";
            this.xrlTargetXXXDescr.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrlTargetXXXDescr.Size = new System.Drawing.Size(100, 17);
            this.xrlTargetXXXDescr.Text = "Target Database:";
            this.xrlTargetXXXDescr.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrlSourceDatabase
            // 
            this.xrlSourceDatabase.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrlSourceDatabase.Location = new System.Drawing.Point(125, 133);
            this.xrlSourceDatabase.Name = "xrlSourceDatabase";
            this.xrlSourceDatabase.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrlSourceDatabase.Size = new System.Drawing.Size(508, 17);
            this.xrlSourceDatabase.Text = "xrlSourceDatabase";
            this.xrlSourceDatabase.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrlTargetDatabase
            // 
            this.xrlTargetDatabase.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrlTargetDatabase.Location = new System.Drawing.Point(125, 151);
            this.xrlTargetDatabase.Name = "xrlTargetDatabase";
            this.xrlTargetDatabase.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrlTargetDatabase.Size = new System.Drawing.Size(508, 17);
            this.xrlTargetDatabase.Text = "xrlTargetDatabase";
            this.xrlTargetDatabase.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel6
            // 
            this.xrLabel6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.xrLabel6.ForeColor = System.Drawing.Color.MidnightBlue;
            this.xrLabel6.Location = new System.Drawing.Point(25, 108);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrLabel6.Size = new System.Drawing.Size(67, 17);
            this.xrLabel6.Text = "Summary";
            this.xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLine2
            // 
            this.xrLine2.BorderColor = System.Drawing.SystemColors.ControlText;
            this.xrLine2.ForeColor = System.Drawing.Color.MediumSlateBlue;
            this.xrLine2.LineWidth = 2;
            this.xrLine2.Location = new System.Drawing.Point(25, 126);
            this.xrLine2.Name = "xrLine2";
            this.xrLine2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLine2.Size = new System.Drawing.Size(445, 8);
            // 
            // xrlSourceXXXDescr
            // 
            this.xrlSourceXXXDescr.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrlSourceXXXDescr.ForeColor = System.Drawing.Color.Brown;
            this.xrlSourceXXXDescr.Location = new System.Drawing.Point(25, 133);
            this.xrlSourceXXXDescr.Name = "xrlSourceXXXDescr";
            this.xrlSourceXXXDescr.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrlSourceXXXDescr.Size = new System.Drawing.Size(100, 17);
            this.xrlSourceXXXDescr.Text = "Source Database:";
            this.xrlSourceXXXDescr.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrlDateTime
            // 
            this.xrlDateTime.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrlDateTime.Location = new System.Drawing.Point(442, 58);
            this.xrlDateTime.Name = "xrlDateTime";
            this.xrlDateTime.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrlDateTime.Size = new System.Drawing.Size(192, 17);
            this.xrlDateTime.Text = "Exported...";
            this.xrlDateTime.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrlWordReport
            // 
            this.xrlWordReport.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold);
            this.xrlWordReport.ForeColor = System.Drawing.Color.MidnightBlue;
            this.xrlWordReport.Location = new System.Drawing.Point(25, 67);
            this.xrlWordReport.Name = "xrlWordReport";
            this.xrlWordReport.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrlWordReport.Size = new System.Drawing.Size(100, 25);
            this.xrlWordReport.Text = "Report";
            this.xrlWordReport.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLine1
            // 
            this.xrLine1.BorderColor = System.Drawing.SystemColors.ControlText;
            this.xrLine1.ForeColor = System.Drawing.Color.MediumSlateBlue;
            this.xrLine1.LineWidth = 2;
            this.xrLine1.Location = new System.Drawing.Point(25, 50);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrLine1.Size = new System.Drawing.Size(608, 8);
            // 
            // xrPictureBox1
            // 
            this.xrPictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("xrPictureBox1.Image")));
            this.xrPictureBox1.Location = new System.Drawing.Point(500, 8);
            this.xrPictureBox1.Name = "xrPictureBox1";
            this.xrPictureBox1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrPictureBox1.Size = new System.Drawing.Size(133, 33);
            // 
            // xrlProductVersion
            // 
            this.xrlProductVersion.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xrlProductVersion.ForeColor = System.Drawing.Color.MidnightBlue;
            this.xrlProductVersion.Location = new System.Drawing.Point(25, 25);
            this.xrlProductVersion.Name = "xrlProductVersion";
            this.xrlProductVersion.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrlProductVersion.Size = new System.Drawing.Size(258, 17);
            this.xrlProductVersion.Text = "Version 1.0";
            this.xrlProductVersion.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrlProductName
            // 
            this.xrlProductName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.xrlProductName.ForeColor = System.Drawing.Color.MidnightBlue;
            this.xrlProductName.Location = new System.Drawing.Point(25, 8);
            this.xrlProductName.Name = "xrlProductName";
            this.xrlProductName.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.xrlProductName.Size = new System.Drawing.Size(417, 17);
            this.xrlProductName.Text = "DB2 Schema Compare";
            this.xrlProductName.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // CNSMSPrintReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.ReportHeader});
            this.Version = "8.2";
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

		}

		#endregion
        #region Implementation

        /// <summary>
        /// bUsedInBundle only changes the product name and version texts; root supplies the two
        /// compared servers and, as named children, the category folders.
        /// </summary>
        public void FillReport(ConsolidateObject root, bool bUsedInBundle)
        {
            // String concatenation formats the timestamp with the current culture's default
            // DateTime format.
            xrlDateTime.Text = "Exported: " + DateTime.Now;
            xrlProductName.Text = "Server Compare";
            if (bUsedInBundle)
            {
                // This prepends to the text assigned just above, so the two assignments must stay
                // in this order.
                xrlProductName.Text = "Compare IT for SQL Server. " + xrlProductName.Text;
            }
            xrlProductVersion.Text = "Version 2.0";
            if (bUsedInBundle)
            {
                xrlProductVersion.Text = "Version 1.0";
            }

            // The as casts give null when either side is absent or not a ServerObject, and that
            // case is shown as "No connection".
            ServerObject sourceservObj = root.FirstObject as ServerObject;
            ServerObject targetservObj = root.SecondObject as ServerObject;

            xrlSourceXXXDescr.Text = "Source Server";
            xrlTargetXXXDescr.Text = "Target Server";

            if (sourceservObj != null)
            {
                xrlSourceDatabase.Text = sourceservObj.ServerName;
            }
            else
            {
                xrlSourceDatabase.Text = "No connection";
            }

            if (targetservObj != null)
            {
                xrlTargetDatabase.Text = targetservObj.ServerName;
            }
            else
            {
                xrlTargetDatabase.Text = "No connection";
            }

            // Walking backwards keeps RemoveAt from shifting rows that have not been checked yet.
            // Only the designer header and example rows survive, so rows generated by an earlier
            // fill are dropped.
            for (int i = xrTable1.Rows.Count - 1; i >= 0; i--)
            {
                if (!(xrTableRowExample.Equals(xrTable1.Rows[i]) || xrTableRowHeader.Equals(xrTable1.Rows[i])))
                {
                    xrTable1.Rows.RemoveAt(i);
                }
            }

            // A separate reference keeps the example row's cells available as a template after the
            // row is taken out of the table, so the placeholder texts never print.
            XRTableRow rowExample = xrTableRowExample;
            xrTable1.Rows.Remove(xrTableRowExample);

            // Accumulates every found category through Descriptor.Add(Descriptor); it is not
            // diffs-only itself.
            Descriptor total = new Descriptor(string.Empty);
            ArrayList folders = new ArrayList();
            // Configuration values always show dashes in the last three columns and add nothing to
            // the overall Added, Missing and Total.
            folders.Add(new Descriptor("Configuration.ConfigValues", true));
            folders.Add(new Descriptor("Configuration.Assemblies"));
            // When the RegistrationType.Databases bit of Settings.Project.IgnoreNotExists is set, the databases row is
            // diffs-only. It then shows dashes in its last three columns and leaves them out of
            // the overall totals.
            folders.Add(new Descriptor("databases", ((int)Settings.Project.IgnoreNotExists & (int)RegistrationType.Databases) > 0));
            // The order of these Add calls is the row order in the printed table.
            folders.Add(new Descriptor("meta_data_packages"));
            folders.Add(new Descriptor("local_packages"));

            folders.Add(new Descriptor("logins"));
            folders.Add(new Descriptor("srvroles"));
            folders.Add(new Descriptor("credentials"));
            folders.Add(new Descriptor("endpoints"));
            folders.Add(new Descriptor("linked_servers"));
            folders.Add(new Descriptor("triggers"));

            folders.Add(new Descriptor("messages"));
            folders.Add(new Descriptor("categories"));
            folders.Add(new Descriptor("proxies"));
            folders.Add(new Descriptor("operators"));
            folders.Add(new Descriptor("Schedules"));
            folders.Add(new Descriptor("jobs"));
            folders.Add(new Descriptor("alerts"));
            folders.Add(new Descriptor("NotifServices"));


            // Each item is an unboxed copy, and category is yet another copy. The counts land in
            // category and the Descriptors stored in the list stay at zero. A folder name not
            // found under root produces no row and adds nothing to the total.
            foreach (Descriptor item in folders)
            {
                Descriptor category = item;
                ConsolidateObject parentfolder = root.FindChild(category.Name) as ConsolidateObject;
                if (parentfolder != null)
                {
                    // Only direct children are counted, each contributing its single
                    // CompareResult.
                    foreach (ConsolidateObject child in parentfolder.ChildObjects)
                    {
                        category.Add(child.CompareResult);
                    }

                    // This runs after the child loop so the finished category counts, not partial
                    // ones, reach the total.
                    total.Add(category);

                    XRTableRow newrow = new XRTableRow();
                    xrTable1.Rows.Add(newrow);
                    // One cell is cloned per template cell, and the column index picks the
                    // content. Example: 3 Different, 5 Identical, 1 Addition on a normal category
                    // gives "3", "5", "1", "0", "5" after the caption, where Total 9 goes in the
                    // last column. Wait: the cells are caption, "3", "5", "1", "0", "9".
                    for (int i = 0; i < rowExample.Cells.Count; i++)
                    {
                        XRTableCell newcell = CloneCell(rowExample.Cells[i]);
                        newrow.Cells.Add(newcell);

                        switch (i)
                        {
                            case 0:
                                newcell.Text = parentfolder.Caption;
                                break;

                            case 1:
                                newcell.Text = category.NonEqual.ToString();
                                break;

                            case 2:
                                newcell.Text = category.Equal.ToString();
                                break;

                            case 3:
                                // Diffs-only categories show "-" here and in the next two columns,
                                // because their Added, Removed and Total were never counted.
                                if (category.DiffsOnly)
                                {
                                    newcell.Text = "-";
                                }
                                else
                                {
                                    newcell.Text = category.Added.ToString();
                                }
                                break;

                            case 4:
                                if (category.DiffsOnly)
                                {
                                    newcell.Text = "-";
                                }
                                else
                                {
                                    newcell.Text = category.Removed.ToString();
                                }
                                break;

                            case 5:
                                if (category.DiffsOnly)
                                {
                                    newcell.Text = "-";
                                }
                                else
                                {
                                    newcell.Text = category.Total.ToString();
                                }
                                break;

                            // Reached only if the template row holds more than six cells; extra
                            // columns are left blank.
                            default:
                                newcell.Text = string.Empty;
                                break;

                        }
                    }
                }
            }

            xrTable1.InsertRowBelow(new XRTableRow());
            // These labels come from the merged total, so diffs-only categories contribute only to
            // Different and Identical.
            xrlDifferent.Text = total.NonEqual.ToString();
            xrlEqual.Text = total.Equal.ToString();
            xrlAdditional.Text = total.Added.ToString();
            xrlMissing.Text = total.Removed.ToString();
            xrlTotal.Text = total.Total.ToString();
        }

        /// <summary>
        /// Returns a new 16×16 picture box whose image is shared from the matching designer picture
        /// box; Identical and any other result leave it without an image.
        /// </summary>
        private XRPictureBox GetPicture(CompareResult Status)
        {
            XRPictureBox pb = new XRPictureBox();
            pb.Width = 16;
            pb.Height = 16;

            switch (Status)
            {
                case CompareResult.Different:
                    pb.Image = xrPictureBoxDiff.Image;
                    break;

                case CompareResult.Addition:
                    pb.Image = xrPictureBoxAdd.Image;
                    break;

                case CompareResult.Missing:
                    pb.Image = xrPictureBoxMiss.Image;
                    break;
            }

            return pb;
        }

        /// <summary>
        /// Copies alignment, borders, background, font and size from the template but not its text,
        /// which the caller sets afterwards. Copying Size keeps the columns aligned with the
        /// header: 192 + 4×83 + 84 = 608, the table width.
        /// </summary>
        private XRTableCell CloneCell(XRTableCell cellSource)
        {
            XRTableCell cellResult = new XRTableCell();
            cellResult.TextAlignment = cellSource.TextAlignment;
            cellResult.Borders = cellSource.Borders;
            cellResult.BackColor = cellSource.BackColor;
            cellResult.Font = cellSource.Font;
            cellResult.Size = cellSource.Size;

            // Turning off the inherited font first lets the explicit fEntityList font take effect
            // over any row or table style, replacing the font copied just above.
            cellResult.ParentStyleUsing.UseFont = false;
            cellResult.Font = fEntityList;

            return cellResult;
        }
        #endregion

    }
}
