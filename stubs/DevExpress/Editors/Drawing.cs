// Stand-in for DevExpress Utils.Drawing (GraphicsCache, GraphicsInfoArgs, ObjectPainter), wrapping a GDI+ Graphics.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Drawing
{
	// A Graphics together with brushes and pens that are reused while one paint lasts.
	public class GraphicsCache : IDisposable
	{
		readonly Graphics graphics;
		readonly Dictionary<Color, SolidBrush> brushes = new Dictionary<Color, SolidBrush>();
		readonly Dictionary<Color, Pen> pens = new Dictionary<Color, Pen>();

		public GraphicsCache(Graphics graphics)
		{
			this.graphics = graphics;
		}

		public GraphicsCache(PaintEventArgs e) : this(e.Graphics)
		{
		}

		public Graphics Graphics
		{
			get { return graphics; }
		}

		public SolidBrush GetSolidBrush(Color color)
		{
			SolidBrush brush;
			if (!brushes.TryGetValue(color, out brush))
				brushes[color] = brush = new SolidBrush(color);
			return brush;
		}

		public Pen GetPen(Color color)
		{
			Pen pen;
			if (!pens.TryGetValue(color, out pen))
				pens[color] = pen = new Pen(color);
			return pen;
		}

		public void Dispose()
		{
			foreach (SolidBrush brush in brushes.Values)
				brush.Dispose();
			foreach (Pen pen in pens.Values)
				pen.Dispose();
			brushes.Clear();
			pens.Clear();
		}
	}

	// Where a painter draws: the cache to draw with and the area to fill.
	public class GraphicsInfoArgs
	{
		public GraphicsInfoArgs(GraphicsCache cache, Rectangle bounds)
		{
			Cache = cache;
			Bounds = bounds;
		}

		public GraphicsCache Cache { get; private set; }
		public Rectangle Bounds { get; set; }

		public Graphics Graphics
		{
			get { return Cache.Graphics; }
		}
	}

	// What a painter draws: the element's bounds and colours.
	public class ObjectInfoArgs
	{
		public Rectangle Bounds { get; set; }
		public Color BackColor { get; set; }
		public Color ForeColor { get; set; }
		public string Text { get; set; }
	}

	// Draws one kind of element from its ObjectInfoArgs.
	public abstract class ObjectPainter
	{
		public abstract void Draw(GraphicsInfoArgs info, ObjectInfoArgs viewInfo);
	}
}
