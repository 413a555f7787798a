// Stand-in for the editor component's span indicators: marks laid over ranges of the document.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ActiproSoftware.ComponentModel;

namespace ActiproSoftware.SyntaxEditor
{
	/// <summary>
	/// A mark over a range of text. Its Style (if any) colours the text; DrawMarks draws over the
	/// range on each display line, and DrawGlyph draws in the indicator margin of its first line.
	/// </summary>
	public abstract class SpanIndicator
	{
		private string m_name;

		protected SpanIndicator(string name)
		{
			m_name = name;
		}

		public string Name { get { return m_name; } }

		/// <summary>
		/// The colours and font flags for the text under the indicator, or null to keep the text's own.
		/// </summary>
		internal virtual HighlightingStyle Style { get { return null; } }

		public virtual bool HasGlyph { get { return false; } }

		/// <summary>
		/// Draws the margin glyph; only called when HasGlyph is true.
		/// </summary>
		public virtual void DrawGlyph(PaintEventArgs e, Rectangle bounds)
		{
		}

		/// <summary>
		/// Draws over the part of the range on one display line, after the text was drawn. The base
		/// draws nothing.
		/// </summary>
		protected virtual void DrawMarks(PaintEventArgs e, EditorView view, Rectangle bounds, int displayLineIndex, TextRange textRange)
		{
		}

		internal void PaintMarks(PaintEventArgs e, EditorView view, Rectangle bounds, int displayLineIndex, TextRange textRange)
		{
			DrawMarks(e, view, bounds, displayLineIndex, textRange);
		}
	}

	/// <summary>
	/// Draws the range's text with a highlighting style.
	/// </summary>
	public class HighlightingStyleSpanIndicator : SpanIndicator
	{
		private HighlightingStyle m_style;

		public HighlightingStyleSpanIndicator(string name, HighlightingStyle highlightingStyle) : base(name)
		{
			m_style = highlightingStyle;
		}

		public HighlightingStyle HighlightingStyle { get { return m_style; } }

		internal override HighlightingStyle Style { get { return m_style; } }
	}

	/// <summary>
	/// Marks a range with fore and back colours and a rounded block of the back colour in the margin.
	/// </summary>
	public class BreakpointSpanIndicator : HighlightingStyleSpanIndicator
	{
		public BreakpointSpanIndicator(string name, Color foreColor, Color backColor)
			: base(name, new HighlightingStyle(name, name, foreColor, backColor,
				DefaultableBoolean.Default, DefaultableBoolean.Default, HighlightingStyleLineStyle.None))
		{
		}

		public override bool HasGlyph { get { return true; } }

		public override void DrawGlyph(PaintEventArgs e, Rectangle bounds)
		{
			Rectangle r = new Rectangle(bounds.X + 2, bounds.Y + 2, bounds.Width - 5, bounds.Height - 5);
			using (Brush brush = new SolidBrush(HighlightingStyle.BackColor))
				e.Graphics.FillRectangle(brush, r);
			e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
		}
	}

	/// <summary>
	/// Underlines a range with a red wave.
	/// </summary>
	public class CompilerErrorSpanIndicator : SpanIndicator
	{
		public CompilerErrorSpanIndicator() : base("CompilerError")
		{
		}

		protected override void DrawMarks(PaintEventArgs e, EditorView view, Rectangle bounds, int displayLineIndex, TextRange textRange)
		{
			int y = bounds.Bottom - 2;
			List<Point> points = new List<Point>();
			for (int x = bounds.Left; x <= bounds.Right; x += 2)
				points.Add(new Point(x, ((x - bounds.Left) / 2) % 2 == 0 ? y : y - 2));
			if (points.Count > 1)
				e.Graphics.DrawLines(Pens.Red, points.ToArray());
		}
	}

	/// <summary>
	/// A set of indicators drawn together; layers with a higher display priority are drawn on top.
	/// </summary>
	public class SpanIndicatorLayer
	{
		private string m_key;
		private int m_displayPriority;
		private List<SpanIndicator> m_indicators = new List<SpanIndicator>();
		private List<TextRange> m_ranges = new List<TextRange>();
		internal Document Owner;

		public SpanIndicatorLayer(string key, int displayPriority)
		{
			m_key = key;
			m_displayPriority = displayPriority;
		}

		public string Key { get { return m_key; } }
		public int DisplayPriority { get { return m_displayPriority; } }

		internal int Count { get { return m_indicators.Count; } }
		internal SpanIndicator IndicatorAt(int index) { return m_indicators[index]; }
		internal TextRange RangeAt(int index) { return m_ranges[index]; }

		/// <summary>
		/// Adds an indicator; ranges within a layer must not overlap.
		/// </summary>
		public void Add(SpanIndicator indicator, TextRange textRange)
		{
			if (OverlapsWith(textRange))
				throw new InvalidOperationException("The range overlaps an indicator already in the layer.");
			m_indicators.Add(indicator);
			m_ranges.Add(textRange);
			Changed();
		}

		/// <summary>
		/// Removes the indicators with the given name (all of them when the name is null).
		/// </summary>
		public void Clear(string name)
		{
			for (int i = m_indicators.Count - 1; i >= 0; i--)
			{
				if (name == null || m_indicators[i].Name == name)
				{
					m_indicators.RemoveAt(i);
					m_ranges.RemoveAt(i);
				}
			}
			Changed();
		}

		public bool OverlapsWith(TextRange textRange)
		{
			foreach (TextRange r in m_ranges)
				if (r.Min < textRange.Max && textRange.Min < r.Max)
					return true;
			return false;
		}

		private void Changed()
		{
			if (Owner != null)
				Owner.NotifyDisplayChanged();
		}
	}

	public class SpanIndicatorLayerCollection
	{
		private Document m_document;
		private List<SpanIndicatorLayer> m_layers = new List<SpanIndicatorLayer>();

		internal SpanIndicatorLayerCollection(Document document)
		{
			m_document = document;
		}

		public SpanIndicatorLayer this[string key]
		{
			get
			{
				foreach (SpanIndicatorLayer layer in m_layers)
					if (layer.Key == key)
						return layer;
				return null;
			}
		}

		/// <summary>
		/// Adds a layer, keeping the list in display-priority order; returns its index.
		/// </summary>
		public int Add(SpanIndicatorLayer layer)
		{
			int i = 0;
			while (i < m_layers.Count && m_layers[i].DisplayPriority <= layer.DisplayPriority)
				i++;
			m_layers.Insert(i, layer);
			layer.Owner = m_document;
			m_document.NotifyDisplayChanged();
			return i;
		}

		public void Clear()
		{
			foreach (SpanIndicatorLayer layer in m_layers)
				layer.Owner = null;
			m_layers.Clear();
			m_document.NotifyDisplayChanged();
		}

		internal int Count { get { return m_layers.Count; } }
		internal SpanIndicatorLayer LayerAt(int index) { return m_layers[index]; }
	}
}
