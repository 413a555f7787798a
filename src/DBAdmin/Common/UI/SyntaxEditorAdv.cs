/*
 * Extends the syntax editor control with flag-based settings and parameters, text highlighting,
 * caret helpers and a per-assembly switch for syntax colouring. AddSettings, RemoveSettings and
 * SetSettings apply Settings flags through small setters that read each property back, and they
 * keep the requested bits in a mask that GetSettings returns. AddParameter, RemoveParameter and
 * GetParameter do the same for Parameters. A static table keyed by assembly full name records
 * whether colouring is on, and SetEnableSyntaxHighlight raises a static event that every created
 * editor handles, switching its language only when its own assembly name matches. Highlight calls
 * go through the Document property, which always wraps the document in SEDocumentAdv.
 */
namespace Quest.DBAdmin.Common.UI
{
    using ActiproSoftware.SyntaxEditor;
    using Quest.DBAdmin.Common.Repository;
    using Quest.DBAdmin.Common.Sys;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    public class SyntaxEditorAdv : BaseSyntaxEditor, ISupportInitialize
    {
        /// <summary>
        /// The default highlight colours swap the system window and window-text colours, so
        /// highlighted spans show as inverted text until callers set the four Highlight colour
        /// properties.
        /// </summary>
        private Color m_colorHighlightForeground = SystemColors.Window;
        private Color m_colorHighlightBackground = SystemColors.WindowText;
        private Color m_colorHighlightModificationText = SystemColors.Window;
        private Color m_colorHighlightModificationBack = SystemColors.WindowText;
        public const SyntaxEditorAdv.Settings c_settingsDefault = SyntaxEditorAdv.Settings.None;
        /// <summary>
        /// Shared by all editors. It maps an assembly full name to an AssemblyParameter whose
        /// Parameter above zero means colouring is on, and it is created lazily by
        /// GetSyntaxHighlightCollection.
        /// </summary>
        private static Hashtable s_hashtblSyntaxHighlight = null;
        /// <summary>
        /// Fallback entry with Parameter 1, so an assembly never registered in the table is treated
        /// as having colouring enabled.
        /// </summary>
        public static readonly AssemblyParameter UndefinedAssemblyHighlight = new AssemblyParameter(1, null, null);
        public const string UndefinedAsseblyName = "Quest.Compare.General.UI.SyntaxEditorAdv.Undefined_Assembly";
        /// <summary>
        /// Bits requested through AddSettings and not removed since; they are kept even when a
        /// setter reported failure.
        /// </summary>
        private SyntaxEditorAdv.Settings m_nSettingsMask;
        /// <summary>
        /// Parameters recorded after their setter reports success; GetParameter, RemoveParameter
        /// and OnDocumentTextChanged read this value.
        /// </summary>
        private SyntaxEditorAdv.Parameters m_nParameters;
        /// <summary>
        /// True only while OnEnableSyntaxHighlightChanged runs. It makes SetSyntaxLanguage apply
        /// the language regardless of the table and leave m_syntaxLanguage unchanged.
        /// </summary>
        private bool m_syntaxHighlightChanging;
        private AssemblyName m_asmblname;
        /// <summary>
        /// Last language requested outside a change notification; it is applied again when
        /// colouring is switched back on.
        /// </summary>
        private SyntaxLanguages.Language m_syntaxLanguage = SyntaxLanguages.Language.Plain;
        private IContainer components;
        private static SyntaxLanguages s_synlanguages = null;

        public SyntaxEditorAdv()
        {
            this.InitializeComponent();
            this.InitializeComponentOwn();
        }

        public virtual void BeginInit()
        {
        }

        /// <summary>
        /// LineNumberMargin is tested before AssemblyName, so if both flags are passed only the
        /// margin setter runs, yet the whole parameter value is ORed into m_nParameters on success.
        /// oParamSecond is not read.
        /// </summary>
        public bool AddParameter(SyntaxEditorAdv.Parameters parameter, bool bAssign, object oParamFirst, object oParamSecond)
        {
            bool bApplied = false;
            if ((parameter & SyntaxEditorAdv.Parameters.LineNumberMargin) != SyntaxEditorAdv.Parameters.None)
            {
                // A null oParamFirst uses the current width, so the width check in
                // SetLineNumberMargin passes even with bAssign false. Any other value must be a
                // boxed int.
                int width = (oParamFirst == null) ? base.LineNumberMarginWidth : ((int) oParamFirst);
                bApplied = this.SetLineNumberMargin(parameter, bAssign, width);
            }
            else if ((parameter & SyntaxEditorAdv.Parameters.AssemblyName) != SyntaxEditorAdv.Parameters.None)
            {
                AssemblyName asmblname = null;
                if (oParamFirst == null)
                {
                    asmblname = new AssemblyName();
                    asmblname.Name = UndefinedAsseblyName;
                }
                else
                {
                    asmblname = (AssemblyName) oParamFirst;
                }
                bApplied = this.SetAssemblyName(parameter, bAssign, asmblname);
            }
            // With an empty document the margin stays hidden, but SetLineNumberMargin still
            // returns true because visibility matches the computed false. The flag is therefore
            // recorded, and OnDocumentTextChanged shows the margin once text arrives.
            if (bApplied)
            {
                this.m_nParameters |= parameter;
            }
            return bApplied;
        }

        /// <summary>
        /// Each flag present calls its setter and the results are ANDed, so an empty mask returns
        /// true and one failing setter makes the call false while the rest still run. Later checks
        /// override earlier ones: WordWrapCharacter wins over WordWrapToken, and SplitFourWay wins
        /// over both dual splits.
        /// </summary>
        public bool AddSettings(SyntaxEditorAdv.Settings settings)
        {
            bool bApplied = true;
            if ((settings & SyntaxEditorAdv.Settings.ReadOnly) != SyntaxEditorAdv.Settings.None)
            {
                bApplied &= this.SetReadOnly(true);
            }
            if ((settings & SyntaxEditorAdv.Settings.AutoOutlining) != SyntaxEditorAdv.Settings.None)
            {
                bApplied &= this.SetOutlining(OutliningMode.Automatic);
            }
            if ((settings & SyntaxEditorAdv.Settings.WordWrapToken) != SyntaxEditorAdv.Settings.None)
            {
                bApplied &= this.SetWordWrap(WordWrapType.Token);
            }
            if ((settings & SyntaxEditorAdv.Settings.WordWrapCharacter) != SyntaxEditorAdv.Settings.None)
            {
                bApplied &= this.SetWordWrap(WordWrapType.Character);
            }
            if ((settings & SyntaxEditorAdv.Settings.SplitDualHorizontal) != SyntaxEditorAdv.Settings.None)
            {
                bApplied &= this.SetSplitType(SyntaxEditorAdv.Settings.SplitDualHorizontal);
            }
            if ((settings & SyntaxEditorAdv.Settings.SplitDualVertical) != SyntaxEditorAdv.Settings.None)
            {
                bApplied &= this.SetSplitType(SyntaxEditorAdv.Settings.SplitDualVertical);
            }
            if ((settings & SyntaxEditorAdv.Settings.SplitFourWay) != SyntaxEditorAdv.Settings.None)
            {
                bApplied &= this.SetSplitType(SyntaxEditorAdv.Settings.SplitFourWay);
            }
            if ((settings & SyntaxEditorAdv.Settings.IndicatorMarginOff) != SyntaxEditorAdv.Settings.None)
            {
                bApplied &= this.SetIndicatorMargin(false);
            }
            // All requested bits are recorded, even when a setter failed or a later flag overrode
            // an earlier one.
            this.m_nSettingsMask |= settings;
            return bApplied;
        }

        /// <summary>
        /// Returns the flag only when it was recorded, but oParamFirst always receives the live
        /// value (margin width or stored assembly name), and oParamSecond is always null.
        /// LineNumberMargin is checked first; with neither flag set, the method returns None and
        /// both outputs stay null.
        /// </summary>
        public SyntaxEditorAdv.Parameters GetParameter(SyntaxEditorAdv.Parameters parameter, out object oParamFirst, out object oParamSecond)
        {
            oParamFirst = null;
            oParamSecond = null;
            SyntaxEditorAdv.Parameters recorded = SyntaxEditorAdv.Parameters.None;
            if ((parameter & SyntaxEditorAdv.Parameters.LineNumberMargin) != SyntaxEditorAdv.Parameters.None)
            {
                if ((this.m_nParameters & SyntaxEditorAdv.Parameters.LineNumberMargin) != SyntaxEditorAdv.Parameters.None)
                {
                    recorded = SyntaxEditorAdv.Parameters.LineNumberMargin;
                }
                oParamFirst = base.LineNumberMarginWidth;
            }
            else if ((parameter & SyntaxEditorAdv.Parameters.AssemblyName) != SyntaxEditorAdv.Parameters.None)
            {
                if ((this.m_nParameters & SyntaxEditorAdv.Parameters.AssemblyName) != SyntaxEditorAdv.Parameters.None)
                {
                    recorded = SyntaxEditorAdv.Parameters.AssemblyName;
                }
                oParamFirst = this.m_asmblname;
            }
            return recorded;
        }

        public SyntaxEditorAdv.Settings GetSettings()
        {
            return this.m_nSettingsMask;
        }

        /// <summary>
        /// Creates the shared SyntaxLanguages instance on the first call; every editor and both
        /// SetSyntaxLanguage overloads use this one instance.
        /// </summary>
        public static SyntaxLanguages GetSyntaxLanguages()
        {
            if (s_synlanguages == null)
            {
                s_synlanguages = new SyntaxLanguages();
            }
            return s_synlanguages;
        }

        public void HighlightAll()
        {
            // With empty text the stop is -1, which stays below the clamped start of 0, so nothing
            // is highlighted.
            this.HighlightPositions(0, base.Text.Length - 1);
        }

        /// <summary>
        /// The cast holds because the Document getter swaps any plain document for an SEDocumentAdv
        /// before returning it.
        /// </summary>
        public void ClearAllHighlights()
        {
            ((SEDocumentAdv) this.Document).ClearAllSpanIdicators();
        }

        public void HighlightAllLines()
        {
            this.HighlightAllLines(SyntaxEditorAdv.HighlightStyle.Default);
        }

        public void HighlightAllLines(SyntaxEditorAdv.HighlightStyle highlightstyle)
        {
            // Modification uses HighlightModificationBackColor; every other style, including
            // Search and CurrentBlock, uses HighlightBackColor.
            Color backBorderColor = (highlightstyle == SyntaxEditorAdv.HighlightStyle.Modification) ? this.HighlightModificationBackColor : this.HighlightBackColor;
            SEDocumentAdv.HighlightAllLines(this.Document, backBorderColor);
        }

        public void ClearAllHighlightLines()
        {
            SEDocumentAdv.ClearAllHighlightLines(this.Document);
        }

        public void HighlightLines(int nOffsetStart, int nOffsetStop, bool bFullLinesOnly)
        {
            this.HighlightLines(nOffsetStart, nOffsetStop, bFullLinesOnly, SyntaxEditorAdv.HighlightStyle.Default);
        }

        public void HighlightLines(int nOffsetStart, int nOffsetStop, bool bFullLinesOnly, SyntaxEditorAdv.HighlightStyle highlightstyle)
        {
            // Chooses the colour the same way as HighlightAllLines; bFullLinesOnly is passed
            // straight to SEDocumentAdv.HighlightLines.
            Color backBorderColor = (highlightstyle == SyntaxEditorAdv.HighlightStyle.Modification) ? this.HighlightModificationBackColor : this.HighlightBackColor;
            SEDocumentAdv.HighlightLines(this.Document, nOffsetStart, nOffsetStop, backBorderColor, bFullLinesOnly);
        }

        public void HighlightPositions(int nStart, int nStop)
        {
            this.HighlightPositions(nStart, nStop, HighlightStyle.Default);
        }

        /// <summary>
        /// Offsets are clamped to the text. A range whose start is still past its stop is ignored.
        /// The stop is exclusive: with text length 10 and range 5..15, the range becomes 5..10. Difference and
        /// Default share the same colours. Search uses the compiler-error indicator. CurrentBlock
        /// uses fixed colours.
        /// </summary>
        public void HighlightPositions(int nStart, int nStop, HighlightStyle highlightstyle)
        {
            // Example: with text length 10, the range 12..20 clamps its stop to 10 and is skipped
            // because 12 > 10. The range 4..4 passes the check and adds an empty indicator.
            if (nStop > base.Text.Length)
            {
                nStop = base.Text.Length;
            }
            if (nStart < 0)
            {
                nStart = 0;
            }
            if (nStart <= nStop)
            {
                SpanIndicator spanIndicator;
                if (highlightstyle == HighlightStyle.Search)
                {
                    spanIndicator = new CompilerErrorSpanIndicator();
                }
                else
                if (highlightstyle == HighlightStyle.CurrentBlock)
                {
                    spanIndicator = new SpanIndicatorAdv("CurrentBlock", SpanIndicatorAdv.Settings.MarksAdornments, Color.Black, Color.LightSkyBlue);
                }
                else
                if (highlightstyle == HighlightStyle.Modification)
                {
                    // Breakpoint indicators are named after the start offset as text, for example
                    // "5" for a range starting at 5.
                    spanIndicator = new BreakpointSpanIndicator(nStart.ToString(), HighlightModificationForeColor, HighlightModificationBackColor);
                }
                else
                {
                    spanIndicator = new BreakpointSpanIndicator(nStart.ToString(), HighlightForeColor, HighlightBackColor);
                }
                ((SEDocumentAdv) this.Document).AddSpanIndicator(spanIndicator, new TextRange(nStart, nStop));
            }
        }

        public int ShiftOffsetInDisplayLine(int nDisplayLineIndex, int nShift)
        {
            // The display line's EndOffset - 1 is the upper bound, so the shifted offset stays
            // inside this display line.
            DisplayLine line = base.SelectedView.DisplayLines[nDisplayLineIndex];
            return ShiftOffsetInBlock(line.StartOffset, line.EndOffset - 1, nShift);
        }

        public static int ShiftOffsetInCurLine(EditorView edview, int nShift)
        {
            // Same clamp as ShiftOffsetInDisplayLine, but it works on the current document line of
            // the given view, so it needs no editor instance.
            int offset = edview.CurrentDocumentLine.StartOffset;
            return ShiftOffsetInBlock(offset, edview.CurrentDocumentLine.EndOffset - 1, nShift);
        }

        /// <summary>
        /// Clamps nOffsetStart + nShift to nOffsetStart..nOffsetEnd. Example with start 10 and end
        /// 19: shift 4 gives 14, shift 15 gives 19, and shift -3 gives 10. The end bound is checked
        /// first, so when nOffsetEnd is below nOffsetStart the result is nOffsetEnd.
        /// </summary>
        public static int ShiftOffsetInBlock(int nOffsetStart, int nOffsetEnd, int nShift)
        {
            int nOffset = nOffsetStart + nShift;
            if (nOffsetEnd < nOffset)
            {
                return nOffsetEnd;
            }
            if (nOffsetStart > nOffset)
            {
                return nOffsetStart;
            }
            return nOffset;
        }

        private void InitializeComponent()
        {
            this.components = new Container();
        }

        private void InitializeComponentOwn()
        {
        }

        protected override void Dispose(bool disposing)
        {
            base.Visible = false;
            // The static event holds a delegate that references this editor, so removing it here
            // keeps a disposed editor from staying reachable and being notified. Removing a
            // handler that was never added has no effect.
            EnableSyntaxHighlightChanged -= new EventHandler(this.OnEnableSyntaxHighlightChanged);
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        public virtual void EndInit()
        {
        }

        public static bool GetEnableSyntaxHighlight(string sAssemblyFullName)
        {
            Hashtable syntaxHighlightCollection = GetSyntaxHighlightCollection();
            // An assembly not in the table counts as enabled; a registered assembly is enabled
            // only when its Parameter is above zero.
            return (!syntaxHighlightCollection.Contains(sAssemblyFullName) || (((AssemblyParameter) syntaxHighlightCollection[sAssemblyFullName]).Parameter > 0));
        }

        public virtual int GetCaret()
        {
            return base.Caret.Offset;
        }

        public virtual void ResetCaret()
        {
            // Goes through the virtual SetCaret, so overrides of the clamp apply here too.
            this.SetCaret(0);
        }

        private static Hashtable GetSyntaxHighlightCollection()
        {
            if (s_hashtblSyntaxHighlight == null)
            {
                // The initial capacity is 16; the table grows as more assemblies are registered.
                s_hashtblSyntaxHighlight = new Hashtable(0x10);
            }
            return s_hashtblSyntaxHighlight;
        }

        /// <summary>
        /// Raised with a null sender and a tag naming the assembly whose switch changed. A null
        /// assembly on either side compares as UndefinedAsseblyName, so editors without an assembly
        /// name react to changes made for a null assembly.
        /// </summary>
        private void OnEnableSyntaxHighlightChanged(object sender, EventArgs e)
        {
            // Guards against a notification reaching an editor that is already disposed.
            if (!base.IsDisposed)
            {
                AssemblyParameter tag = (AssemblyParameter) ((EventArgsAdv) e).Tag;
                string fullName = ((m_asmblname == null)
                                       ? UndefinedAsseblyName
                                       : m_asmblname.FullName);
                string tagFullName = ((tag.LinkedAssembly == null)
                                   ? UndefinedAsseblyName
                                   : tag.LinkedAssembly.FullName);
                if (fullName == tagFullName)
                {
                    this.m_syntaxHighlightChanging = true;
                    try
                    {
                        Hashtable syntaxHighlightCollection = GetSyntaxHighlightCollection();
                        // Takes the current entry from the table when one exists, rather than
                        // relying only on the object carried by the event.
                        if (syntaxHighlightCollection.Contains(fullName))
                        {
                            tag = (AssemblyParameter) syntaxHighlightCollection[fullName];
                        }
                        // Switching on reapplies the remembered m_syntaxLanguage. Switching off
                        // goes through ResetSyntaxLanguage, which applies Plain, and because the
                        // changing flag is set, the remembered language survives for the next
                        // switch-on.
                        if (tag.Parameter > 0)
                        {
                            this.SetSyntaxLanguage(this.m_syntaxLanguage, true, null);
                        }
                        else
                        {
                            this.ResetSyntaxLanguage();
                        }
                    }
                    finally
                    {
                        // Cleared in finally, so an exception during the switch does not leave
                        // later SetSyntaxLanguage calls forced on and unable to record the
                        // language.
                        this.m_syntaxHighlightChanging = false;
                    }
                }
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Subscribes only once the control is created; Dispose removes the handler again.
            EnableSyntaxHighlightChanged += new EventHandler(this.OnEnableSyntaxHighlightChanged);
        }

        protected override void OnDocumentTextChanged(DocumentModificationEventArgs e)
        {
            // Re-evaluates margin visibility from the recorded flags on each text change, with
            // bAssign false. A recorded margin therefore appears when text is added and hides when
            // the document empties; the width 0 only affects the return value, which is ignored.
            this.SetLineNumberMargin(this.m_nParameters, false, 0);
            base.OnDocumentTextChanged(e);
        }

        /// <summary>
        /// Exceptions during message preprocessing are shown in a message box instead of
        /// propagating, and the method then returns false, reporting the message as not processed.
        /// </summary>
        public override bool PreProcessMessage(ref Message msg)
        {
            try
            {
                return base.PreProcessMessage(ref msg);
            }
            catch (Exception exception)
            {
                MessageBox.Show("An error in Quest.Compare.General.UI.SyntaxEditorAdv.PreProcessMessage:\r\n" + exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return false;
        }

        /// <summary>
        /// For LineNumberMargin, oParamFirst must be a boxed int. Passing None hides the margin.
        /// The recorded flag is cleared only when the setter reports that the change took effect.
        /// </summary>
        public bool RemoveParameter(SyntaxEditorAdv.Parameters parameter, bool bAssign, object oParamFirst, object oParamSecond)
        {
            bool bApplied = false;
            if ((parameter & SyntaxEditorAdv.Parameters.LineNumberMargin) != SyntaxEditorAdv.Parameters.None)
            {
                bApplied = this.SetLineNumberMargin(SyntaxEditorAdv.Parameters.None, bAssign, (int) oParamFirst);
                if (bApplied)
                {
                    this.m_nParameters &= ~SyntaxEditorAdv.Parameters.LineNumberMargin;
                }
            }
            else if ((parameter & SyntaxEditorAdv.Parameters.AssemblyName) != SyntaxEditorAdv.Parameters.None)
            {
                // SetAssemblyName in this class always returns true, so the flag is cleared unless
                // an override returns false. With bAssign true, the stored name is replaced by
                // oParamFirst, which may be null.
                bApplied = this.SetAssemblyName(SyntaxEditorAdv.Parameters.None, bAssign, (AssemblyName) oParamFirst);
                if (bApplied)
                {
                    this.m_nParameters &= ~SyntaxEditorAdv.Parameters.AssemblyName;
                }
            }
            return bApplied;
        }

        /// <summary>
        /// Either word-wrap flag turns wrapping off and any split flag removes the split, whichever
        /// mode is active. IndicatorMarginOff shows the indicator margin again, and the given bits
        /// leave the mask even if a setter failed.
        /// </summary>
        public bool RemoveSettings(SyntaxEditorAdv.Settings settings)
        {
            bool bApplied = true;
            if ((settings & SyntaxEditorAdv.Settings.ReadOnly) != SyntaxEditorAdv.Settings.None)
            {
                bApplied &= this.SetReadOnly(false);
            }
            if ((settings & SyntaxEditorAdv.Settings.AutoOutlining) != SyntaxEditorAdv.Settings.None)
            {
                bApplied &= this.SetOutlining(OutliningMode.None);
            }
            if ((settings & (SyntaxEditorAdv.Settings.WordWrapToken | SyntaxEditorAdv.Settings.WordWrapCharacter)) != SyntaxEditorAdv.Settings.None)
            {
                bApplied &= this.SetWordWrap(WordWrapType.None);
            }
            if ((settings & (SyntaxEditorAdv.Settings.SplitFourWay | SyntaxEditorAdv.Settings.SplitDualVertical | SyntaxEditorAdv.Settings.SplitDualHorizontal)) != SyntaxEditorAdv.Settings.None)
            {
                bApplied &= this.SetSplitType(SyntaxEditorAdv.Settings.None);
            }
            if ((settings & SyntaxEditorAdv.Settings.IndicatorMarginOff) != SyntaxEditorAdv.Settings.None)
            {
                bApplied &= this.SetIndicatorMargin(true);
            }
            this.m_nSettingsMask &= ~settings;
            return bApplied;
        }

        /// <summary>
        /// Collapses the outline nodes before turning outlining off, then applies Plain through the
        /// stream overload with a null stream.
        /// </summary>
        public void ResetSyntaxLanguage()
        {
            this.Document.Outlining.RootNode.CollapseDescendants();
            this.Document.Outlining.Mode = OutliningMode.None;
            this.SetSyntaxLanguage(SyntaxLanguages.Language.Plain, null);
        }

        public int ScrollCaretLine(int nLineShift)
        {
            DisplayLineCollection displayLines = base.SelectedView.DisplayLines;
            int index = displayLines.IndexOf(base.Caret.Offset) + nLineShift;
            if (index < 0)
            {
                index = 0;
            }
            else
            if (index >= displayLines.Count)
            {
                index = displayLines.Count - 1;
            }
            DisplayLine line = displayLines[index];
            return SEDocumentAdv.ShiftOffsetInLine(this.Document, line.StartOffset, base.Caret.DocumentPosition.Character);
        }

        /// <summary>
        /// Updates the shared table for one assembly and notifies editors only on a real change,
        /// meaning a new entry or a different Parameter. Example: calling twice with true for the
        /// same assembly raises the event once. A null assembly is keyed by UndefinedAsseblyName.
        /// </summary>
        public static void SetEnableSyntaxHighlight(Assembly assembly, bool bHighlightFlag)
        {
            Hashtable syntaxHighlightCollection = GetSyntaxHighlightCollection();
            AssemblyName name = null;
            if (assembly == null)
            {
                name = new AssemblyName();
                name.Name = UndefinedAsseblyName;
            }
            else
            {
                name = assembly.GetName();
            }
            bool bChanged = false;
            int nParameter = bHighlightFlag ? 1 : 0;
            AssemblyParameter tag = null;
            if (syntaxHighlightCollection.Contains(name.FullName))
            {
                tag = (AssemblyParameter) syntaxHighlightCollection[name.FullName];
            }
            if (tag == null)
            {
                tag = new AssemblyParameter(nParameter, assembly, null);
                syntaxHighlightCollection.Add(name.FullName, tag);
                bChanged = true;
            }
            else
            if (tag.Parameter != nParameter)
            {
                tag.Parameter = nParameter;
                bChanged = true;
            }
            if (bChanged && (EnableSyntaxHighlightChanged != null))
            {
                // The sender is null; handlers get the entry through EventArgsAdv.Tag and match it
                // against their own assembly name.
                EnableSyntaxHighlightChanged(null, new EventArgsAdv(tag));
            }
        }

        /// <summary>
        /// XOR with 0x7fffffff selects every low bit that was not requested, so RemoveSettings
        /// first undoes those flags and AddSettings then applies the requested ones. Removing first
        /// keeps a shared reset, such as word wrap None for WordWrapCharacter, from undoing a
        /// requested WordWrapToken. Example: ReadOnly alone turns off outlining, wrap, split and
        /// IndicatorMarginOff, leaves read-only untouched, then sets it. The new mask is returned,
        /// and the success results are ignored.
        /// </summary>
        public SyntaxEditorAdv.Settings SetSettings(SyntaxEditorAdv.Settings settings)
        {
            this.RemoveSettings((SyntaxEditorAdv.Settings)0x7fffffff ^ settings);
            this.AddSettings(settings);
            return this.m_nSettingsMask;
        }

        /// <summary>
        /// Stores the name only when bAssign is true and always reports success; parameter is not
        /// read here.
        /// </summary>
        protected virtual bool SetAssemblyName(SyntaxEditorAdv.Parameters parameter, bool bAssign, AssemblyName asmblname)
        {
            if (bAssign)
            {
                this.m_asmblname = asmblname;
            }
            return true;
        }

        /// <summary>
        /// Example: with document length 10, offset 15 becomes 9 and -2 becomes 0, while an empty
        /// document always gives 0. The result is read back through GetCaret.
        /// </summary>
        public virtual int SetCaret(int nCaretOffset)
        {
            if (nCaretOffset < 0)
            {
                nCaretOffset = 0;
            }
            else
            if (nCaretOffset >= this.Document.Length)
            {
                nCaretOffset = this.Document.Length - 1;
                if (nCaretOffset < 0)
                {
                    nCaretOffset = 0;
                }
            }
            base.Caret.Offset = nCaretOffset;
            return this.GetCaret();
        }

        /// <summary>
        /// The margin is visible only when the document has text and parameter has LineNumberMargin. The
        /// width must equal nWidth even when bAssign is false, so callers pass the current width to
        /// toggle.
        /// </summary>
        protected virtual bool SetLineNumberMargin(SyntaxEditorAdv.Parameters parameter, bool bAssign, int nWidth)
        {
            bool showLineNumberMargin = (this.Document != null) && (this.Document.Length > 0) && ((parameter & SyntaxEditorAdv.Parameters.LineNumberMargin) != SyntaxEditorAdv.Parameters.None);
            base.LineNumberMarginVisible = showLineNumberMargin;
            if (bAssign)
            {
                base.LineNumberMarginWidth = nWidth;
            }
            return ((base.LineNumberMarginVisible == showLineNumberMargin) && (base.LineNumberMarginWidth == nWidth));
        }

        /// <summary>
        /// Each private setter assigns the value and reads the property back, returning false if
        /// the control kept a different value.
        /// </summary>
        private bool SetReadOnly(bool bReadOnly)
        {
            this.Document.ReadOnly = bReadOnly;
            return (this.Document.ReadOnly == bReadOnly);
        }

        /// <summary>
        /// Looks up this editor's assembly entry, falling back to the enabled default. The language
        /// and automatic outlining are applied only when colouring is on or a change notification
        /// is running. Outside notifications the request is remembered even when not applied, so
        /// enabling colouring later shows it.
        /// </summary>
        public void SetSyntaxLanguage(SyntaxLanguages.Language language, bool bSemanticParsing)
        {
            Hashtable syntaxHighlightCollection = GetSyntaxHighlightCollection();
            string key = (this.m_asmblname == null) ? UndefinedAsseblyName : this.m_asmblname.FullName;
            AssemblyParameter parameter = UndefinedAssemblyHighlight;
            if (syntaxHighlightCollection.Contains(key))
            {
                parameter = (AssemblyParameter) syntaxHighlightCollection[key];
            }
            if (this.m_syntaxHighlightChanging || (parameter.Parameter > 0))
            {
                SyntaxLanguage language2 = GetSyntaxLanguages().GetLanguage(language, bSemanticParsing);
                this.Document.Outlining.Mode = OutliningMode.Automatic;
                this.Document.Language = language2;
            }
            if (!this.m_syntaxHighlightChanging)
            {
                this.m_syntaxLanguage = language;
            }
        }

        /// <summary>
        /// Uses the same rule as the bool overload. A non-null stream makes GetLanguage build the
        /// language even while colouring is off; with a null stream, GetLanguage is called only
        /// when the language is applied.
        /// </summary>
        public void SetSyntaxLanguage(SyntaxLanguages.Language language, bool bSemanticParsing, Stream ToadLanguageStream)
        {
            Hashtable syntaxHighlightCollection = GetSyntaxHighlightCollection();
            string key = (this.m_asmblname == null) ? UndefinedAsseblyName : this.m_asmblname.FullName;
            AssemblyParameter parameter = UndefinedAssemblyHighlight;
            if (syntaxHighlightCollection.Contains(key))
            {
                parameter = (AssemblyParameter) syntaxHighlightCollection[key];
            }
            SyntaxLanguage language2 = null;
            if (ToadLanguageStream != null)
            {
                language2 = GetSyntaxLanguages().GetLanguage(language, bSemanticParsing, ToadLanguageStream);
            }
            if (this.m_syntaxHighlightChanging || (parameter.Parameter > 0))
            {
                if (language2 == null)
                {
                    language2 = GetSyntaxLanguages().GetLanguage(language, bSemanticParsing, ToadLanguageStream);
                }
                this.Document.Outlining.Mode = OutliningMode.Automatic;
                this.Document.Language = language2;
            }
            if (!this.m_syntaxHighlightChanging)
            {
                this.m_syntaxLanguage = language;
            }
        }

        public void SetSyntaxLanguage(SyntaxLanguages.Language language)
        {
            this.SetSyntaxLanguage(language, false);
        }

        public void SetSyntaxLanguage(SyntaxLanguages.Language language, Stream ToadLanguageStream)
        {
            this.SetSyntaxLanguage(language, false, ToadLanguageStream);
        }

        private bool SetOutlining(OutliningMode outliningmode)
        {
            this.Document.Outlining.Mode = outliningmode;
            return (this.Document.Outlining.Mode == outliningmode);
        }

        /// <summary>
        /// Checks DualHorizontal, DualVertical and FourWay in that order and uses the first one
        /// present. With no split bit, including Settings.None from RemoveSettings, the split is
        /// removed.
        /// </summary>
        private bool SetSplitType(SyntaxEditorAdv.Settings settings)
        {
            SyntaxEditorSplitType splitType = SyntaxEditorSplitType.None;
            if ((settings & SyntaxEditorAdv.Settings.SplitDualHorizontal) != SyntaxEditorAdv.Settings.None)
            {
                splitType = SyntaxEditorSplitType.DualHorizontal;
            }
            else
            if ((settings & SyntaxEditorAdv.Settings.SplitDualVertical) != SyntaxEditorAdv.Settings.None)
            {
                splitType = SyntaxEditorSplitType.DualVertical;
            }
            else
            if ((settings & SyntaxEditorAdv.Settings.SplitFourWay) != SyntaxEditorAdv.Settings.None)
            {
                splitType = SyntaxEditorSplitType.FourWay;
            }
            base.SplitType = splitType;
            return (base.SplitType == splitType);
        }

        private bool SetIndicatorMargin(bool bIndicatorMarginVisible)
        {
            base.IndicatorMarginVisible = bIndicatorMarginVisible;
            return (base.IndicatorMarginVisible == bIndicatorMarginVisible);
        }

        private bool SetWordWrap(WordWrapType wordwraptype)
        {
            base.WordWrap = wordwraptype;
            return (wordwraptype == base.WordWrap);
        }

        /// <summary>
        /// Exceptions while handling a window message are shown in a message box and not rethrown,
        /// so the control keeps running.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            try
            {
                base.WndProc(ref m);
            }
            catch (Exception exception)
            {
                MessageBox.Show("An error in Quest.Compare.General.UI.SyntaxEditorAdv.WndProc:\r\n" + exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        public System.Drawing.Color HighlightBackColor
        {
            get
            {
                return this.m_colorHighlightBackground;
            }
            set
            {
                this.m_colorHighlightBackground = value;
            }
        }

        /// <summary>
        /// The getter replaces a document that is not an SEDocumentAdv with a wrapping
        /// SEDocumentAdv and stores it, so every cast to SEDocumentAdv in this class succeeds. The
        /// setter wraps incoming values the same way.
        /// </summary>
        [Description("The Document being edited by the control."), Category("Data")]
        public new Document Document
        {
            get
            {
                if (!(base.Document is SEDocumentAdv))
                {
                    base.Document = new SEDocumentAdv(base.Document);
                }
                return base.Document;
            }
            set
            {
                if (value is SEDocumentAdv)
                {
                    base.Document = value;
                }
                else
                {
                    base.Document = new SEDocumentAdv(value);
                }
            }
        }

        public System.Drawing.Color HighlightForeColor
        {
            get
            {
                return this.m_colorHighlightForeground;
            }
            set
            {
                this.m_colorHighlightForeground = value;
            }
        }

        public System.Drawing.Color HighlightModificationBackColor
        {
            get
            {
                return this.m_colorHighlightModificationBack;
            }
            set
            {
                this.m_colorHighlightModificationBack = value;
            }
        }

        public System.Drawing.Color HighlightModificationForeColor
        {
            get
            {
                return this.m_colorHighlightModificationText;
            }
            set
            {
                this.m_colorHighlightModificationText = value;
            }
        }

        /// <summary>
        /// Reports the recorded flag, not the control's real margin visibility, which stays hidden
        /// while the document is empty. Setting true records the flag with the current width.
        /// Setting false passes the current width, so RemoveParameter's width check succeeds.
        /// </summary>
        public bool LineNumberMarginVisible
        {
            get
            {
                object oParamFirst;
                object oParamSecond;
                return (SyntaxEditorAdv.Parameters.LineNumberMargin == this.GetParameter(SyntaxEditorAdv.Parameters.LineNumberMargin, out oParamFirst, out oParamSecond));
            }
            set
            {
                if (value)
                {
                    this.AddParameter(SyntaxEditorAdv.Parameters.LineNumberMargin, false, null, null);
                }
                else
                {
                    this.RemoveParameter(SyntaxEditorAdv.Parameters.LineNumberMargin, false, base.LineNumberMarginWidth, null);
                }
            }
        }

        /// <summary>
        /// Static, so one subscription list serves all editors; only SetEnableSyntaxHighlight
        /// raises it.
        /// </summary>
        private static event EventHandler EnableSyntaxHighlightChanged;

        public enum HighlightStyle
        {
            Default,
            Difference,
            Search,
            CurrentBlock,
            Modification
        }

        /// <summary>
        /// The parameter methods test LineNumberMargin before AssemblyName when both bits are set.
        /// </summary>
        [Flags]
        public enum Parameters : uint
        {
            AssemblyName = 2,
            LineNumberMargin = 1,
            None = 0
        }

        /// <summary>
        /// Each flag maps to one setter in AddSettings and RemoveSettings, and all values lie under
        /// the 0x7fffffff mask used by SetSettings.
        /// </summary>
        [Flags]
        public enum Settings : uint
        {
            AutoOutlining = 2,
            IndicatorMarginOff = 0x80,
            None = 0,
            ReadOnly = 1,
            SplitDualHorizontal = 0x10,
            SplitDualVertical = 0x20,
            SplitFourWay = 0x40,
            WordWrapCharacter = 8,
            WordWrapToken = 4
        }
    }
}
