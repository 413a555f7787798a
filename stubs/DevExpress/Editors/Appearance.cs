// Stand-in for DevExpress Utils appearance objects (AppearanceObject, AppearanceOptions, TextOptions), built on GDI+.
using System;
using System.Drawing;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils
{
	public enum HorzAlignment
	{
		Default,
		Near,
		Center,
		Far
	}

	public enum VertAlignment
	{
		Default,
		Top,
		Center,
		Bottom
	}

	// Which of an appearance's settings are in force; unset ones fall back to the next appearance.
	public class AppearanceOptions
	{
		public bool UseBackColor { get; set; }
		public bool UseForeColor { get; set; }
		public bool UseFont { get; set; }
		public bool UseTextOptions { get; set; }
	}

	public class TextOptions
	{
		public HorzAlignment HAlignment { get; set; }
		public VertAlignment VAlignment { get; set; }

		public StringFormat GetStringFormat()
		{
			StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
			format.Trimming = StringTrimming.EllipsisCharacter;
			format.Alignment = ToAlignment(HAlignment);
			format.LineAlignment = VAlignment == VertAlignment.Top ? StringAlignment.Near
				: VAlignment == VertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Center;
			return format;
		}

		static StringAlignment ToAlignment(HorzAlignment value)
		{
			if (value == HorzAlignment.Center)
				return StringAlignment.Center;
			if (value == HorzAlignment.Far)
				return StringAlignment.Far;
			return StringAlignment.Near;
		}
	}

	// Colours, font and text layout used to paint one element of a control.
	public class AppearanceObject
	{
		readonly AppearanceOptions options = new AppearanceOptions();
		readonly TextOptions textOptions = new TextOptions();
		Color backColor = Color.Empty;
		Color foreColor = Color.Empty;
		Font font;

		public event EventHandler Changed;

		public Color BackColor
		{
			get { return backColor; }
			set { backColor = value; options.UseBackColor = !value.IsEmpty; OnChanged(); }
		}

		public Color ForeColor
		{
			get { return foreColor; }
			set { foreColor = value; options.UseForeColor = !value.IsEmpty; OnChanged(); }
		}

		public Font Font
		{
			get { return font ?? System.Windows.Forms.Control.DefaultFont; }
			set { font = value; options.UseFont = value != null; OnChanged(); }
		}

		public AppearanceOptions Options
		{
			get { return options; }
		}

		public TextOptions TextOptions
		{
			get { return textOptions; }
		}

		public Font GetFont()
		{
			return Font;
		}

		public Brush GetBackBrush(GraphicsCache cache)
		{
			return cache.GetSolidBrush(backColor.IsEmpty ? SystemColors.Window : backColor);
		}

		public Brush GetForeBrush(GraphicsCache cache)
		{
			return cache.GetSolidBrush(foreColor.IsEmpty ? SystemColors.WindowText : foreColor);
		}

		public void Assign(AppearanceObject source)
		{
			backColor = source.backColor;
			foreColor = source.foreColor;
			font = source.font;
			options.UseBackColor = source.options.UseBackColor;
			options.UseForeColor = source.options.UseForeColor;
			options.UseFont = source.options.UseFont;
			options.UseTextOptions = source.options.UseTextOptions;
			textOptions.HAlignment = source.textOptions.HAlignment;
			textOptions.VAlignment = source.textOptions.VAlignment;
			OnChanged();
		}

		// Takes over each setting of source that source marks as in use.
		public void Combine(AppearanceObject source)
		{
			if (source == null)
				return;
			if (source.options.UseBackColor)
				BackColor = source.backColor;
			if (source.options.UseForeColor)
				ForeColor = source.foreColor;
			if (source.options.UseFont && source.font != null)
				Font = source.font;
			if (source.options.UseTextOptions)
			{
				options.UseTextOptions = true;
				textOptions.HAlignment = source.textOptions.HAlignment;
				textOptions.VAlignment = source.textOptions.VAlignment;
			}
		}

		public void Reset()
		{
			backColor = Color.Empty;
			foreColor = Color.Empty;
			font = null;
			options.UseBackColor = options.UseForeColor = options.UseFont = options.UseTextOptions = false;
			textOptions.HAlignment = HorzAlignment.Default;
			textOptions.VAlignment = VertAlignment.Default;
			OnChanged();
		}

		void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}
}
