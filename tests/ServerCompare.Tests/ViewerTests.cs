using System.Linq;
using ActiproSoftware.SyntaxEditor;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.UI;
using Quest.DBAdmin.Common.UI;
using Xunit;

namespace ServerCompare.Tests
{
	public class ViewerTests
	{
		/// <summary>True when the editor marks any character of the first occurrence of part as differing.</summary>
		private static bool Marked(SyntaxEditorAdv editor, string part)
		{
			int start = editor.Text.IndexOf(part);
			Assert.True(start >= 0, part);
			SpanIndicatorLayer layer = editor.Document.SpanIndicatorLayers[SEDocumentAdv.SpanIndicatorDefaultLayerKey];
			return layer != null && layer.OverlapsWith(new TextRange(start, start + part.Length));
		}

		private static bool LineMarked(SyntaxEditorAdv editor, int line)
		{
			return editor.Document.Lines[line].BackColor == editor.HighlightModificationBackColor;
		}

		[Fact]
		public void ViewerMarksChangedTokensAndTheirLinesOnly()
		{
			using (ViewerForm form = new ViewerForm())
			{
				form.ViewerType = ViewerType.SqlViewer;
				form.SetText("SELECT name, state\nFROM sys.databases\nWHERE database_id = 1",
					"SELECT name, recovery_model\nFROM sys.databases\nWHERE database_id = 2");
				CompareSyntaxEditor2 viewer = form.Controls.OfType<CompareSyntaxEditor2>().Single();
				SyntaxEditorAdv first = viewer.SyntaxEditor1;
				SyntaxEditorAdv second = viewer.SyntaxEditor2;

				// A changed token in the middle and a changed last token, on both sides.
				Assert.True(Marked(first, "state"));
				Assert.True(Marked(second, "recovery_model"));
				Assert.True(Marked(first, "1"));
				Assert.True(Marked(second, "2"));
				Assert.True(LineMarked(first, 0) && LineMarked(first, 2) && LineMarked(second, 0) && LineMarked(second, 2));

				// Equal tokens and the equal line stay unmarked.
				foreach (SyntaxEditorAdv editor in new[] { first, second })
				{
					Assert.False(Marked(editor, "SELECT name,"));
					Assert.False(Marked(editor, "FROM sys.databases"));
					Assert.False(Marked(editor, "WHERE database_id ="));
					Assert.False(LineMarked(editor, 1));
				}
			}
		}
	}
}
