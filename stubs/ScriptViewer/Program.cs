// Stand-in for the platform's text viewers that the program starts, notepad.exe and the SQL editor
// (SqlWb.exe): shows, read-only, the text of the file named by the last argument, with the file's name
// in the title and, for the SQL editor, the server given after -S.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ScriptViewer
{
	internal static class Program
	{
		[STAThread]
		private static int Main(string[] args)
		{
			if (args.Length == 0 || !File.Exists(args[args.Length - 1]))
			{
				Console.Error.WriteLine("usage: ScriptViewer [-S server] [-U login] [-P password] file (an existing file)");
				return 2;
			}
			string file = args[args.Length - 1];
			string title = Path.GetFileName(file);
			for (int i = 0; i < args.Length - 2; i++)
				if (args[i] == "-S")
					title += " - " + args[i + 1];

			TextBox text = new TextBox();
			text.Multiline = true;
			text.ReadOnly = true;
			text.WordWrap = false;
			text.ScrollBars = ScrollBars.Both;
			text.Dock = DockStyle.Fill;
			text.Font = new Font(FontFamily.GenericMonospace, 10);
			text.Text = File.ReadAllText(file);

			Form form = new Form();
			form.Text = title;
			form.ClientSize = new Size(800, 600);
			form.Controls.Add(text);
			form.Shown += delegate { text.Select(0, 0); };
			Application.Run(form);
			return 0;
		}
	}
}
