using System;
using System.Drawing;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;

namespace Quest.DBAdmin.Common.UI
{
	/// <summary>
	/// Two read-only editors side by side, each under a header, whose texts are compared token by
	/// token: lines holding differences get a pale background and the differing tokens a stronger one.
	/// </summary>
	public class CompareSyntaxEditor2 : UserControl
	{
		private SplitContainer m_split;
		private Label m_lblLeft;
		private Label m_lblRight;
		private SyntaxEditorAdv m_editor1;
		private SyntaxEditorAdv m_editor2;
		private CompareSEDocs m_comparedDocs;

		public CompareSyntaxEditor2()
		{
			m_split = new SplitContainer();
			m_split.Dock = DockStyle.Fill;
			m_split.Orientation = Orientation.Vertical;
			m_editor1 = CreateEditor();
			m_editor2 = CreateEditor();
			m_lblLeft = CreateHeader();
			m_lblRight = CreateHeader();
			m_split.Panel1.Controls.Add(m_editor1);
			m_split.Panel1.Controls.Add(m_lblLeft);
			m_split.Panel2.Controls.Add(m_editor2);
			m_split.Panel2.Controls.Add(m_lblRight);
			// The fill editor must be docked after its header, so it goes to the front.
			m_editor1.BringToFront();
			m_editor2.BringToFront();
			Controls.Add(m_split);
			Size = new Size(600, 400);
		}

		private static SyntaxEditorAdv CreateEditor()
		{
			SyntaxEditorAdv editor = new SyntaxEditorAdv();
			editor.Dock = DockStyle.Fill;
			editor.Document = new SEDocumentAdv();
			// Differing tokens keep their syntax colour on an orange background; their lines turn pale yellow.
			editor.HighlightForeColor = Color.Empty;
			editor.HighlightBackColor = Color.FromArgb(255, 200, 120);
			editor.HighlightModificationForeColor = Color.Empty;
			editor.HighlightModificationBackColor = Color.FromArgb(255, 250, 205);
			editor.LineNumberMarginVisible = true;
			return editor;
		}

		private static Label CreateHeader()
		{
			Label label = new Label();
			label.Dock = DockStyle.Top;
			label.Height = 20;
			label.TextAlign = ContentAlignment.MiddleLeft;
			label.AutoEllipsis = true;
			label.BorderStyle = BorderStyle.FixedSingle;
			return label;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// The two editors share the width equally after every resize.
			if (m_split.Width > 2 * m_split.Panel1MinSize + m_split.SplitterWidth)
				m_split.SplitterDistance = (m_split.Width - m_split.SplitterWidth) / 2;
		}

		public SyntaxEditorAdv SyntaxEditor1 { get { return m_editor1; } }

		public SyntaxEditorAdv SyntaxEditor2 { get { return m_editor2; } }

		public string LeftHeaderText
		{
			get { return m_lblLeft.Text; }
			set { m_lblLeft.Text = value; }
		}

		public string RightHeaderText
		{
			get { return m_lblRight.Text; }
			set { m_lblRight.Text = value; }
		}

		public void SetSettingsSE(SyntaxEditorAdv.Settings settings)
		{
			m_editor1.SetSettings(settings);
			m_editor2.SetSettings(settings);
		}

		public void SetSyntaxLanguage(SyntaxLanguages.Language language)
		{
			SetSyntaxLanguage(language, false);
		}

		public void SetSyntaxLanguage(SyntaxLanguages.Language language, bool force)
		{
			m_editor1.SetSyntaxLanguage(language, force);
			m_editor2.SetSyntaxLanguage(language, force);
		}

		/// <summary>
		/// Removes the difference marks from both editors.
		/// </summary>
		public void ClearAllHighlights()
		{
			m_editor1.ClearAllHighlights();
			m_editor1.ClearAllHighlightLines();
			m_editor2.ClearAllHighlights();
			m_editor2.ClearAllHighlightLines();
		}

		/// <summary>
		/// Compares the non-whitespace tokens of the two texts and marks the tokens that are not in
		/// their longest common sequence, with the lines they are on.
		/// </summary>
		public void Compare()
		{
			SEDocumentAdv first = (SEDocumentAdv)m_editor1.Document;
			SEDocumentAdv second = (SEDocumentAdv)m_editor2.Document;
			if (m_comparedDocs != null)
				m_comparedDocs.Dispose();
			m_comparedDocs = new CompareSEDocs(first, second);
			TextsComparerByTokens comparer = new TextsComparerByTokens(first.GetTokenStream(0), second.GetTokenStream(0));
			int[] commonFirst, commonSecond;
			comparer.Compare(out commonFirst, out commonSecond);
			MarkDifferences(m_editor1, comparer, true, commonFirst);
			MarkDifferences(m_editor2, comparer, false, commonSecond);
		}

		/// <summary>
		/// Marks the tokens of one side whose indexes are not in common; neighbouring differing
		/// tokens on the same line are marked as one range.
		/// </summary>
		private static void MarkDifferences(SyntaxEditorAdv editor, TextsComparerByTokens comparer, bool bFirst, int[] common)
		{
			Document document = editor.Document;
			int count = bFirst ? comparer.LengthFirst : comparer.LengthSecond;
			bool[] same = new bool[count];
			if (common != null)
				foreach (int index in common)
					same[index] = true;
			int rangeStart = -1, rangeEnd = -1, rangeLine = -1;
			for (int i = 0; i <= count; i++)
			{
				int start = 0, length = 0, line = -1;
				bool differs = i < count && !same[i];
				if (differs)
				{
					if (bFirst)
						comparer.GetItemFirst(i, ref start, ref length);
					else
						comparer.GetItemSecond(i, ref start, ref length);
					line = document.OffsetToPosition(start).Line;
				}
				if (rangeStart >= 0 && (!differs || line != rangeLine))
				{
					editor.HighlightLines(rangeStart, rangeEnd - 1, true, SyntaxEditorAdv.HighlightStyle.Modification);
					editor.HighlightPositions(rangeStart, rangeEnd, SyntaxEditorAdv.HighlightStyle.Difference);
					rangeStart = -1;
				}
				if (differs)
				{
					if (rangeStart < 0)
					{
						rangeStart = start;
						rangeLine = line;
					}
					rangeEnd = start + length;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_comparedDocs != null)
			{
				m_comparedDocs.Dispose();
				m_comparedDocs = null;
			}
			base.Dispose(disposing);
		}
	}
}
