// Stand-in for the editor component's SyntaxEditor control: a custom-painted, read-mostly code view.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ActiproSoftware.ComponentModel;

namespace ActiproSoftware.SyntaxEditor
{
	public enum WordWrapType
	{
		None,
		Character,
		Token
	}

	public enum SyntaxEditorSplitType
	{
		None,
		DualHorizontal,
		DualVertical,
		FourWay
	}

	/// <summary>
	/// One line as shown on screen: a whole document line, or a piece of it when wrapping.
	/// </summary>
	public class DisplayLine
	{
		private int m_start;
		private int m_end;
		private int m_lineIndex;

		internal DisplayLine(int startOffset, int endOffset, int lineIndex)
		{
			m_start = startOffset;
			m_end = endOffset;
			m_lineIndex = lineIndex;
		}

		public int StartOffset { get { return m_start; } }
		public int EndOffset { get { return m_end; } }
		internal int LineIndex { get { return m_lineIndex; } }
	}

	public class DisplayLineCollection
	{
		private List<DisplayLine> m_lines;

		internal DisplayLineCollection(List<DisplayLine> lines)
		{
			m_lines = lines;
		}

		public int Count { get { return m_lines.Count; } }

		public DisplayLine this[int index] { get { return m_lines[index]; } }

		/// <summary>
		/// Index of the display line holding the offset.
		/// </summary>
		public int IndexOf(int offset)
		{
			int lo = 0, hi = m_lines.Count - 1;
			while (lo < hi)
			{
				int mid = (lo + hi + 1) / 2;
				if (m_lines[mid].StartOffset <= offset)
					lo = mid;
				else
					hi = mid - 1;
			}
			return lo;
		}
	}

	/// <summary>
	/// The editor's view of its document.
	/// </summary>
	public class EditorView
	{
		private SyntaxEditor m_editor;

		internal EditorView(SyntaxEditor editor)
		{
			m_editor = editor;
		}

		public DisplayLineCollection DisplayLines { get { return m_editor.GetDisplayLines(); } }

		public DocumentLine CurrentDocumentLine
		{
			get
			{
				Document document = m_editor.Document;
				return document.Lines[document.Lines.IndexOf(m_editor.Caret.Offset)];
			}
		}
	}

	public class Caret
	{
		private SyntaxEditor m_editor;

		internal Caret(SyntaxEditor editor)
		{
			m_editor = editor;
		}

		/// <summary>
		/// Setting it clears the selection and scrolls the caret into view.
		/// </summary>
		public int Offset
		{
			get { return m_editor.CaretOffset; }
			set { m_editor.MoveCaret(value, false); }
		}

		public Position DocumentPosition
		{
			get { return m_editor.Document.OffsetToPosition(m_editor.CaretOffset); }
		}
	}

	/// <summary>
	/// Shows a document with its language's colours, span indicators and line backgrounds, in a
	/// monospaced font, with optional line-number and indicator margins and word wrap. Text can be
	/// selected and copied; it can be typed into unless the document is read-only.
	/// </summary>
	public class SyntaxEditor : Control
	{
		private const int TabSize = 4;
		private const int IndicatorMarginWidth = 18;
		private const int TextPadding = 4;

		private Document m_document;
		private Caret m_caret;
		private EditorView m_view;
		private VScrollBar m_vScroll;
		private HScrollBar m_hScroll;
		private bool m_lineNumberMarginVisible;
		private int m_lineNumberMarginWidth = 40;
		private bool m_indicatorMarginVisible = true;
		private SyntaxEditorSplitType m_splitType = SyntaxEditorSplitType.None;
		private WordWrapType m_wordWrap = WordWrapType.None;
		private int m_caretOffset;
		private int m_anchorOffset;
		private bool m_mouseSelecting;

		private DisplayLineCollection m_displayLines;
		private int m_maxColumns;
		private float m_charWidth = 8;
		private int m_lineHeight = 15;
		private Font[] m_fonts;
		private StringFormat m_format;

		public SyntaxEditor()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			m_format = (StringFormat)StringFormat.GenericTypographic.Clone();
			m_format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
			m_caret = new Caret(this);
			m_view = new EditorView(this);
			m_vScroll = new VScrollBar();
			m_vScroll.Dock = DockStyle.Right;
			m_vScroll.ValueChanged += new EventHandler(OnScroll);
			m_hScroll = new HScrollBar();
			m_hScroll.Dock = DockStyle.Bottom;
			m_hScroll.ValueChanged += new EventHandler(OnScroll);
			Controls.Add(m_vScroll);
			Controls.Add(m_hScroll);
			BackColor = SystemColors.Window;
			ForeColor = SystemColors.WindowText;
			Cursor = Cursors.IBeam;
			AttachDocument(new Document());
			Font = new Font(FontFamily.GenericMonospace, 9.75f);
		}

		#region Properties

		public Document Document
		{
			get { return m_document; }
			set
			{
				if (value == null || value == m_document)
					return;
				AttachDocument(value);
				OnDocumentTextChanged(new DocumentModificationEventArgs(value));
			}
		}

		public override string Text
		{
			get { return m_document == null ? base.Text : m_document.Text; }
			set
			{
				if (m_document == null)
					base.Text = value;
				else
					m_document.Text = value;
			}
		}

		public Caret Caret { get { return m_caret; } }

		public EditorView SelectedView { get { return m_view; } }

		public bool LineNumberMarginVisible
		{
			get { return m_lineNumberMarginVisible; }
			set
			{
				m_lineNumberMarginVisible = value;
				InvalidateLayout();
			}
		}

		/// <summary>
		/// Width of the line-number margin in pixels; it is widened when the numbers need more.
		/// </summary>
		public int LineNumberMarginWidth
		{
			get { return m_lineNumberMarginWidth; }
			set
			{
				m_lineNumberMarginWidth = value;
				InvalidateLayout();
			}
		}

		public bool IndicatorMarginVisible
		{
			get { return m_indicatorMarginVisible; }
			set
			{
				m_indicatorMarginVisible = value;
				InvalidateLayout();
			}
		}

		/// <summary>
		/// Kept as a setting; the editor always shows one view.
		/// </summary>
		public SyntaxEditorSplitType SplitType
		{
			get { return m_splitType; }
			set { m_splitType = value; }
		}

		public WordWrapType WordWrap
		{
			get { return m_wordWrap; }
			set
			{
				m_wordWrap = value;
				InvalidateLayout();
			}
		}

		internal int CaretOffset { get { return m_caretOffset; } }

		#endregion

		#region Document and layout

		private void AttachDocument(Document document)
		{
			if (m_document != null)
			{
				m_document.TextChanged -= new EventHandler(OnDocumentTextChangedInternal);
				m_document.DisplayChanged -= new EventHandler(OnDocumentDisplayChanged);
			}
			m_document = document;
			m_document.TextChanged += new EventHandler(OnDocumentTextChangedInternal);
			m_document.DisplayChanged += new EventHandler(OnDocumentDisplayChanged);
			m_caretOffset = m_anchorOffset = 0;
		}

		private void OnDocumentTextChangedInternal(object sender, EventArgs e)
		{
			OnDocumentTextChanged(new DocumentModificationEventArgs(m_document));
		}

		private void OnDocumentDisplayChanged(object sender, EventArgs e)
		{
			Invalidate();
		}

		/// <summary>
		/// Called after the document's text changed or another document was set.
		/// </summary>
		protected virtual void OnDocumentTextChanged(DocumentModificationEventArgs e)
		{
			m_caretOffset = Math.Min(m_caretOffset, m_document.Length);
			m_anchorOffset = Math.Min(m_anchorOffset, m_document.Length);
			InvalidateLayout();
			OnTextChanged(EventArgs.Empty);
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			if (m_fonts != null)
				foreach (Font font in m_fonts)
					font.Dispose();
			m_fonts = new Font[4];
			for (int i = 0; i < 4; i++)
				m_fonts[i] = new Font(Font, (FontStyle)i);
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bitmap))
				m_charWidth = g.MeasureString(new string('x', 80), Font, PointF.Empty, m_format).Width / 80f;
			m_lineHeight = Font.Height;
			InvalidateLayout();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			InvalidateLayout();
		}

		private void InvalidateLayout()
		{
			m_displayLines = null;
			Invalidate();
		}

		private int MarginsWidth
		{
			get
			{
				int width = m_indicatorMarginVisible ? IndicatorMarginWidth : 0;
				if (m_lineNumberMarginVisible)
				{
					int digits = m_document.Lines.Count.ToString().Length;
					width += Math.Max(m_lineNumberMarginWidth, (int)(digits * m_charWidth) + 8);
				}
				return width;
			}
		}

		private Rectangle TextArea
		{
			get
			{
				int left = MarginsWidth;
				int width = ClientSize.Width - left - m_vScroll.Width;
				int height = ClientSize.Height - (m_wordWrap == WordWrapType.None ? m_hScroll.Height : 0);
				return new Rectangle(left, 0, Math.Max(0, width), Math.Max(0, height));
			}
		}

		private int VisibleLineCount
		{
			get { return Math.Max(1, TextArea.Height / m_lineHeight); }
		}

		internal DisplayLineCollection GetDisplayLines()
		{
			if (m_displayLines == null)
				BuildDisplayLines();
			return m_displayLines;
		}

		/// <summary>
		/// Columns of each character of the range, with tabs expanded: result[k] is the column
		/// where character start + k begins, and result[length] the column after the last one.
		/// </summary>
		private int[] Columns(int start, int end)
		{
			string text = m_document.Text;
			int[] columns = new int[end - start + 1];
			int column = 0;
			for (int i = start; i < end; i++)
			{
				columns[i - start] = column;
				column = text[i] == '\t' ? (column / TabSize + 1) * TabSize : column + 1;
			}
			columns[end - start] = column;
			return columns;
		}

		private void BuildDisplayLines()
		{
			List<DisplayLine> lines = new List<DisplayLine>();
			string text = m_document.Text;
			m_hScroll.Visible = m_wordWrap == WordWrapType.None;
			int wrapColumns = m_wordWrap == WordWrapType.None ? int.MaxValue
				: Math.Max(10, (int)((TextArea.Width - 2 * TextPadding) / m_charWidth));
			m_maxColumns = 0;
			for (int li = 0; li < m_document.Lines.Count; li++)
			{
				DocumentLine line = m_document.Lines[li];
				int[] columns = Columns(line.StartOffset, line.EndOffset);
				m_maxColumns = Math.Max(m_maxColumns, columns[columns.Length - 1]);
				int pos = line.StartOffset;
				do
				{
					int k = pos;
					while (k < line.EndOffset && columns[k + 1 - line.StartOffset] - columns[pos - line.StartOffset] <= wrapColumns)
						k++;
					if (k == pos && k < line.EndOffset)
						k++;
					if (m_wordWrap == WordWrapType.Token && k < line.EndOffset)
					{
						int b = k;
						while (b > pos + 1 && !char.IsWhiteSpace(text[b - 1]))
							b--;
						if (b > pos + 1)
							k = b;
					}
					lines.Add(new DisplayLine(pos, k, li));
					pos = k;
				}
				while (pos < line.EndOffset);
			}
			m_displayLines = new DisplayLineCollection(lines);
			UpdateScrollBars();
		}

		private void UpdateScrollBars()
		{
			int visible = VisibleLineCount;
			m_vScroll.Minimum = 0;
			m_vScroll.Maximum = Math.Max(0, m_displayLines.Count - 1);
			m_vScroll.LargeChange = visible;
			m_vScroll.SmallChange = 1;
			SetScroll(m_vScroll, m_vScroll.Value);
			if (m_wordWrap == WordWrapType.None)
			{
				m_hScroll.Minimum = 0;
				m_hScroll.Maximum = (int)(m_maxColumns * m_charWidth) + 2 * TextPadding;
				m_hScroll.LargeChange = Math.Max(1, TextArea.Width);
				m_hScroll.SmallChange = Math.Max(1, (int)m_charWidth);
				SetScroll(m_hScroll, m_hScroll.Value);
			}
			else
				m_hScroll.Value = 0;
		}

		private static void SetScroll(ScrollBar bar, int value)
		{
			int max = Math.Max(bar.Minimum, bar.Maximum - bar.LargeChange + 1);
			value = Math.Max(bar.Minimum, Math.Min(value, max));
			if (bar.Value != value)
				bar.Value = value;
		}

		private void OnScroll(object sender, EventArgs e)
		{
			Invalidate();
		}

		#endregion

		#region Caret and selection

		internal void MoveCaret(int offset, bool extendSelection)
		{
			m_caretOffset = Math.Max(0, Math.Min(offset, m_document.Length));
			if (!extendSelection)
				m_anchorOffset = m_caretOffset;
			EnsureCaretVisible();
			Invalidate();
		}

		private void EnsureCaretVisible()
		{
			DisplayLineCollection lines = GetDisplayLines();
			int index = lines.IndexOf(m_caretOffset);
			int visible = VisibleLineCount;
			if (index < m_vScroll.Value)
				SetScroll(m_vScroll, index);
			else if (index >= m_vScroll.Value + visible)
				SetScroll(m_vScroll, index - visible + 1);
			if (m_wordWrap == WordWrapType.None)
			{
				DisplayLine line = lines[index];
				int x = (int)(Columns(line.StartOffset, m_caretOffset)[m_caretOffset - line.StartOffset] * m_charWidth);
				int width = TextArea.Width - 2 * TextPadding;
				if (x < m_hScroll.Value)
					SetScroll(m_hScroll, x);
				else if (x > m_hScroll.Value + width)
					SetScroll(m_hScroll, x - width + (int)m_charWidth);
			}
		}

		private int OffsetAt(Point point)
		{
			DisplayLineCollection lines = GetDisplayLines();
			int index = Math.Max(0, Math.Min(lines.Count - 1, m_vScroll.Value + point.Y / m_lineHeight));
			DisplayLine line = lines[index];
			return OffsetAtColumn(line, (point.X - TextArea.Left - TextPadding + m_hScroll.Value) / m_charWidth);
		}

		private int OffsetAtColumn(DisplayLine line, float column)
		{
			int[] columns = Columns(line.StartOffset, line.EndOffset);
			for (int k = 0; k < columns.Length - 1; k++)
				if (column < (columns[k] + columns[k + 1]) / 2f)
					return line.StartOffset + k;
			return line.EndOffset;
		}

		private void MoveCaretByLines(int delta, bool extend)
		{
			DisplayLineCollection lines = GetDisplayLines();
			int index = lines.IndexOf(m_caretOffset);
			DisplayLine line = lines[index];
			int column = Columns(line.StartOffset, m_caretOffset)[m_caretOffset - line.StartOffset];
			int target = Math.Max(0, Math.Min(lines.Count - 1, index + delta));
			MoveCaret(OffsetAtColumn(lines[target], column), extend);
		}

		private void CopySelection()
		{
			int start = Math.Min(m_anchorOffset, m_caretOffset);
			int end = Math.Max(m_anchorOffset, m_caretOffset);
			if (end > start)
				Clipboard.SetText(m_document.Text.Substring(start, end - start).Replace("\n", Environment.NewLine));
		}

		private void ReplaceSelection(string text)
		{
			int start = Math.Min(m_anchorOffset, m_caretOffset);
			int end = Math.Max(m_anchorOffset, m_caretOffset);
			m_document.Replace(start, end - start, text);
			MoveCaret(start + text.Length, false);
		}

		#endregion

		#region Input

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.Home:
				case Keys.End:
				case Keys.PageUp:
				case Keys.PageDown:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			bool shift = e.Shift;
			DisplayLineCollection lines = GetDisplayLines();
			DisplayLine line = lines[lines.IndexOf(m_caretOffset)];
			bool handled = true;
			// Of the editing shortcuts, only copy (Ctrl+C or Ctrl+Insert), select-all (Ctrl+A) and
			// Backspace/Delete are handled here, and typed characters arrive through OnKeyPress.
			// Cut, paste and undo do nothing in this stub, whereas the SyntaxEditor control
			// supports them.
			switch (e.KeyCode)
			{
				case Keys.Left:
					MoveCaret(m_caretOffset - 1, shift);
					break;
				case Keys.Right:
					MoveCaret(m_caretOffset + 1, shift);
					break;
				case Keys.Up:
					MoveCaretByLines(-1, shift);
					break;
				case Keys.Down:
					MoveCaretByLines(1, shift);
					break;
				case Keys.PageUp:
					MoveCaretByLines(-VisibleLineCount, shift);
					break;
				case Keys.PageDown:
					MoveCaretByLines(VisibleLineCount, shift);
					break;
				case Keys.Home:
					MoveCaret(e.Control ? 0 : line.StartOffset, shift);
					break;
				case Keys.End:
					MoveCaret(e.Control ? m_document.Length : line.EndOffset, shift);
					break;
				case Keys.A:
					handled = e.Control;
					if (handled)
					{
						m_anchorOffset = 0;
						MoveCaret(m_document.Length, true);
					}
					break;
				case Keys.C:
				case Keys.Insert:
					handled = e.Control;
					if (handled)
						CopySelection();
					break;
				case Keys.Back:
				case Keys.Delete:
					handled = !m_document.ReadOnly;
					if (handled)
					{
						if (m_anchorOffset == m_caretOffset)
							m_anchorOffset = e.KeyCode == Keys.Back ? Math.Max(0, m_caretOffset - 1) : Math.Min(m_document.Length, m_caretOffset + 1);
						ReplaceSelection(string.Empty);
					}
					break;
				default:
					handled = false;
					break;
			}
			e.Handled = handled;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (m_document.ReadOnly || e.Handled)
				return;
			char c = e.KeyChar;
			if (c == '\r' || c == '\t' || !char.IsControl(c))
			{
				ReplaceSelection(c == '\r' ? "\n" : c.ToString());
				e.Handled = true;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			if (e.Button == MouseButtons.Left && e.X >= TextArea.Left)
			{
				MoveCaret(OffsetAt(e.Location), (ModifierKeys & Keys.Shift) != 0);
				m_mouseSelecting = true;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (m_mouseSelecting)
				MoveCaret(OffsetAt(e.Location), true);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			m_mouseSelecting = false;
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			SetScroll(m_vScroll, m_vScroll.Value - 3 * e.Delta / 120);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			Invalidate();
		}

		#endregion

		#region Painting

		private struct Mark
		{
			public SpanIndicator Indicator;
			public TextRange Range;
		}

		private List<Mark> CollectMarks()
		{
			List<Mark> marks = new List<Mark>();
			SpanIndicatorLayerCollection layers = m_document.SpanIndicatorLayers;
			for (int l = 0; l < layers.Count; l++)
			{
				SpanIndicatorLayer layer = layers.LayerAt(l);
				for (int i = 0; i < layer.Count; i++)
				{
					Mark mark;
					mark.Indicator = layer.IndicatorAt(i);
					mark.Range = layer.RangeAt(i);
					marks.Add(mark);
				}
			}
			return marks;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			DisplayLineCollection lines = GetDisplayLines();
			Graphics g = e.Graphics;
			Rectangle area = TextArea;
			g.Clear(BackColor);
			if (m_indicatorMarginVisible)
				g.FillRectangle(SystemBrushes.Control, 0, 0, IndicatorMarginWidth, area.Height);

			List<Mark> marks = CollectMarks();
			TokenCollection tokens = m_document.Tokens;
			SyntaxLanguage language = m_document.Language;
			string text = m_document.Text;
			int selStart = Math.Min(m_anchorOffset, m_caretOffset);
			int selEnd = Math.Max(m_anchorOffset, m_caretOffset);
			float originX = area.Left + TextPadding - m_hScroll.Value;

			// Backgrounds of all lines first, so no background covers glyph parts hanging below a line.
			for (int pass = 0; pass < 2; pass++)
			{
				bool background = pass == 0;
				for (int di = m_vScroll.Value; di < lines.Count && (di - m_vScroll.Value) * m_lineHeight < area.Height; di++)
				{
					DisplayLine line = lines[di];
					DocumentLine docLine = m_document.Lines[line.LineIndex];
					int y = (di - m_vScroll.Value) * m_lineHeight;
					int[] columns = Columns(docLine.StartOffset, line.EndOffset);
					int baseColumn = columns[line.StartOffset - docLine.StartOffset];

					g.SetClip(new Rectangle(area.Left, 0, area.Width, area.Height));
					if (background && !docLine.BackColor.IsEmpty)
						using (Brush brush = new SolidBrush(docLine.BackColor))
							g.FillRectangle(brush, area.Left, y, area.Width, m_lineHeight);

					// Cut the line at every token, indicator and selection boundary.
					SortedSet<int> cuts = new SortedSet<int>();
					cuts.Add(line.StartOffset);
					cuts.Add(line.EndOffset);
					for (int ti = tokens.IndexOf(line.StartOffset); ti < tokens.Count && tokens[ti].StartOffset < line.EndOffset; ti++)
					{
						AddCut(cuts, tokens[ti].StartOffset, line);
						AddCut(cuts, tokens[ti].EndOffset, line);
					}
					foreach (Mark mark in marks)
					{
						AddCut(cuts, mark.Range.Min, line);
						AddCut(cuts, mark.Range.Max, line);
					}
					AddCut(cuts, selStart, line);
					AddCut(cuts, selEnd, line);

					int prev = -1;
					foreach (int cut in cuts)
					{
						if (prev >= 0 && cut > prev)
						{
							float x = originX + (columns[prev - docLine.StartOffset] - baseColumn) * m_charWidth;
							float width = (columns[cut - docLine.StartOffset] - columns[prev - docLine.StartOffset]) * m_charWidth;
							if (x + width >= area.Left && x <= area.Right)
								PaintPiece(g, background, text, prev, cut, columns, docLine.StartOffset, x, width, y, tokens, language, marks, selStart, selEnd);
						}
						prev = cut;
					}
					// A selected line break shows as a one-character block.
					if (background && selStart <= line.EndOffset && line.EndOffset < selEnd && line.EndOffset < text.Length && text[line.EndOffset] == '\n')
						g.FillRectangle(SystemBrushes.Highlight,
							originX + (columns[line.EndOffset - docLine.StartOffset] - baseColumn) * m_charWidth, y, m_charWidth, m_lineHeight);
					if (background)
					{
						g.ResetClip();
						continue;
					}

					foreach (Mark mark in marks)
					{
						int a = Math.Max(mark.Range.Min, line.StartOffset);
						int b = Math.Min(mark.Range.Max, line.EndOffset);
						if (a < b)
						{
							int x = (int)(originX + (columns[a - docLine.StartOffset] - baseColumn) * m_charWidth);
							int width = (int)((columns[b - docLine.StartOffset] - columns[a - docLine.StartOffset]) * m_charWidth);
							mark.Indicator.PaintMarks(e, m_view, new Rectangle(x, y, width, m_lineHeight), di, mark.Range);
						}
					}
					if (Focused && m_caretOffset >= line.StartOffset && m_caretOffset <= line.EndOffset
						&& (m_caretOffset < line.EndOffset || di + 1 >= lines.Count || lines[di + 1].StartOffset != m_caretOffset))
					{
						float x = originX + (columns[m_caretOffset - docLine.StartOffset] - baseColumn) * m_charWidth;
						g.DrawLine(SystemPens.WindowText, x, y, x, y + m_lineHeight - 1);
					}

					g.ResetClip();
					if (m_indicatorMarginVisible)
					{
						foreach (Mark mark in marks)
						{
							int first = Math.Min(mark.Range.Min, text.Length);
							if (mark.Indicator.HasGlyph && first >= line.StartOffset
								&& (first < line.EndOffset || (first == line.EndOffset && (di + 1 >= lines.Count || lines[di + 1].StartOffset != first))))
								mark.Indicator.DrawGlyph(e, new Rectangle(0, y, IndicatorMarginWidth, Math.Min(IndicatorMarginWidth, m_lineHeight)));
						}
					}
					if (m_lineNumberMarginVisible && line.StartOffset == docLine.StartOffset)
					{
						int left = m_indicatorMarginVisible ? IndicatorMarginWidth : 0;
						RectangleF box = new RectangleF(left, y, area.Left - left - 4, m_lineHeight);
						using (StringFormat format = new StringFormat())
						{
							format.Alignment = StringAlignment.Far;
							g.DrawString((line.LineIndex + 1).ToString(), Font, SystemBrushes.GrayText, box, format);
						}
					}
				}
			}
			if (m_lineNumberMarginVisible)
				g.DrawLine(SystemPens.ControlDark, area.Left - 2, 0, area.Left - 2, area.Height);
			if (m_wordWrap == WordWrapType.None)
				g.FillRectangle(SystemBrushes.Control, m_vScroll.Left, m_hScroll.Top, m_vScroll.Width, m_hScroll.Height);
		}

		private static void AddCut(SortedSet<int> cuts, int offset, DisplayLine line)
		{
			if (offset > line.StartOffset && offset < line.EndOffset)
				cuts.Add(offset);
		}

		private void PaintPiece(Graphics g, bool background, string text, int start, int end, int[] columns, int columnsStart, float x, float width, int y,
			TokenCollection tokens, SyntaxLanguage language, List<Mark> marks, int selStart, int selEnd)
		{
			HighlightingStyle tokenStyle = language.GetStyle(tokens[tokens.IndexOf(start)].Key);
			HighlightingStyle markStyle = null;
			foreach (Mark mark in marks)
				if (mark.Indicator.Style != null && mark.Range.Min <= start && start < mark.Range.Max)
					markStyle = mark.Indicator.Style;
			bool selected = start >= selStart && start < selEnd;

			Color back = Color.Empty;
			Color fore = ForeColor;
			if (tokenStyle != null && !tokenStyle.BackColor.IsEmpty)
				back = tokenStyle.BackColor;
			if (tokenStyle != null && !tokenStyle.ForeColor.IsEmpty)
				fore = tokenStyle.ForeColor;
			if (markStyle != null && !markStyle.BackColor.IsEmpty)
				back = markStyle.BackColor;
			if (markStyle != null && !markStyle.ForeColor.IsEmpty)
				fore = markStyle.ForeColor;
			if (selected)
			{
				back = SystemColors.Highlight;
				fore = SystemColors.HighlightText;
			}
			if (background)
			{
				if (!back.IsEmpty)
					using (Brush brush = new SolidBrush(back))
						g.FillRectangle(brush, x, y, width, m_lineHeight);
				return;
			}

			string piece = text.Substring(start, end - start);
			if (piece.Trim().Length == 0)
				return;
			if (piece.IndexOf('\t') >= 0)
			{
				StringBuilder expanded = new StringBuilder();
				for (int k = start; k < end; k++)
				{
					if (text[k] == '\t')
						expanded.Append(' ', columns[k + 1 - columnsStart] - columns[k - columnsStart]);
					else
						expanded.Append(text[k]);
				}
				piece = expanded.ToString();
			}
			bool bold = markStyle != null && markStyle.Bold != DefaultableBoolean.Default
				? markStyle.Bold == DefaultableBoolean.True : tokenStyle != null && tokenStyle.Bold == DefaultableBoolean.True;
			bool italic = markStyle != null && markStyle.Italic != DefaultableBoolean.Default
				? markStyle.Italic == DefaultableBoolean.True : tokenStyle != null && tokenStyle.Italic == DefaultableBoolean.True;
			Font font = m_fonts[(bold ? 1 : 0) | (italic ? 2 : 0)];
			using (Brush brush = new SolidBrush(fore))
				g.DrawString(piece, font, brush, x, y, m_format);
			if ((markStyle != null && markStyle.UnderlineStyle != HighlightingStyleLineStyle.None)
				|| (tokenStyle != null && tokenStyle.UnderlineStyle != HighlightingStyleLineStyle.None))
				using (Pen pen = new Pen(fore))
					g.DrawLine(pen, x, y + m_lineHeight - 2, x + width, y + m_lineHeight - 2);
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_fonts != null)
			{
				foreach (Font font in m_fonts)
					font.Dispose();
				m_fonts = null;
			}
			base.Dispose(disposing);
		}
	}
}
