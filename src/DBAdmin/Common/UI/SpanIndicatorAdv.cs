/*
 * A SyntaxEditor span indicator whose look comes from a Settings flag mask. Bold, Italic and
 * Underline become a HighlightingStyle handed to the base class at construction. HasNotGlypth and
 * MarksAdornments are kept in a field and read at draw time, to hide the glyph or to draw a
 * rounded brown frame around marked text. The one-argument constructor uses no flags and the
 * static default colours.
 */
using System;
using ActiproSoftware.SyntaxEditor;
using System.Drawing;
using System.Windows.Forms;

namespace Quest.DBAdmin.Common.UI
{
    public class SpanIndicatorAdv: Repository.BaseSpanIndicator
    {
        /// <summary>
        /// Identifier - display priority of indicator.
        /// </summary>
        public const int       c_nDisplayPriority  = 15;
        /// <summary>
        /// Flags to setup render attributes and functionality of indicator.
        /// </summary>
        [Flags]
            public enum Settings : uint
            {
                None = 0,
                HasNotGlypth = 1,
                Bold = 2,
                Italic = 4,
                Underline = 8,
                [Obsolete]
                    MarksStyleAssignmentOff = 16,
                MarksAdornments = 32
            }
        public const Settings c_settingsDefault = Settings.None;

        /// <summary>
        /// These are static and writable, and they are read when the short constructor runs, so
        /// changing them affects only indicators created afterwards.
        /// </summary>
        public static Color m_clrDefaultForeground = Color.Black;
        public static Color m_clrDefaultBackground = Color.LightBlue;

        /// <summary>
        /// Set only in the constructor; the draw methods and HasGlyph read it.
        /// </summary>
        private Settings m_nSettingsMask;

        /// <summary>
        /// Settings.None means no bold, italic or underline, the glyph is shown, and no frame is
        /// drawn.
        /// </summary>
        public SpanIndicatorAdv(string sIndicatorName) :
            this(sIndicatorName, Settings.None, m_clrDefaultForeground, m_clrDefaultBackground) { }

        private Color m_clrForeground = m_clrDefaultForeground;
        private Color m_clrBackground = m_clrDefaultBackground;


        /// <summary>
        /// The flags are tested bit by bit. For example, Bold|Underline (value 10) gives bold true,
        /// italic false and a Normalized underline.
        /// </summary>
        public SpanIndicatorAdv(string sIndicatorName, Settings settings, Color clrForeground, Color clrBackground) 
            : base(sIndicatorName, new HighlightingStyle("SpanIndicatorAdvStyle",
                                                        "SpanIndicatorAdv_DefaultStyle",
                                                        clrForeground, clrBackground,
                                                        DefaultableBooleanHelper.ConvertFromBoolean(
                                                                ((settings & Settings.Bold) != 0) ? true : false
                                                        ),
                                                        DefaultableBooleanHelper.ConvertFromBoolean(
                                                                ((settings & Settings.Italic) != 0) ? true : false
                                                        ),
                                                        ((settings & Settings.Underline) != 0) ?
                                                                HighlightingStyleLineStyle.Normalized :
                                                                HighlightingStyleLineStyle.None
                                                ))
     {
            m_nSettingsMask = settings;
            m_clrForeground = clrForeground;
            m_clrBackground = clrBackground;
        }

        public Settings GetSettings()
        {
            return m_nSettingsMask;
        }

        protected override void  DrawMarks(PaintEventArgs e, EditorView view, Rectangle bounds,int displayLineIndex, TextRange textRange)
        {
            // Without the MarksAdornments flag this override draws nothing over the text.
            if ((m_nSettingsMask & Settings.MarksAdornments) != 0)
            {
                FigureDrawer.DrawRectangleRounded(e.Graphics, bounds, Pens.Brown);
            }
        }
        public override void DrawGlyph(PaintEventArgs e, Rectangle bounds)
        {
            // Moves the frame in by 1 pixel at the top and left and pulls the right and bottom
            // edges in by 2, so a 16x16 box at (0,0) becomes 13x13 at (1,1).
            bounds.X += 1;
            bounds.Y += 1;
            bounds.Width -= 3;
            bounds.Height -= 3;
            FigureDrawer.DrawRectangleRounded(e.Graphics, bounds, Pens.Brown);
        }

        public override bool HasGlyph
        {
            get
            {
                // The glyph is shown unless bit 1 (HasNotGlypth) is set.
                return ((m_nSettingsMask & Settings.HasNotGlypth) == 0);
            }
        }
    }
}
