using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace ServerCompare.Tests
{
	/// <summary>
	/// Answers the modal dialogs a command opens, as a user would: a timer on the UI thread
	/// hands each newly shown form to the test's handler, which fills it in and closes it.
	/// </summary>
	public sealed class Dialogs : IDisposable
	{
		private readonly Timer m_timer = new Timer();
		private readonly HashSet<Form> m_seen = new HashSet<Form>();
		private readonly Func<Form, bool> m_handler;

		/// <summary>Texts of the message boxes that were shown and closed.</summary>
		public readonly List<string> Messages = new List<string>();

		/// <param name="handler">Gets each new dialog; returns true when it dealt with it. Message
		/// boxes it leaves alone are recorded and closed.</param>
		public Dialogs(Func<Form, bool> handler)
		{
			foreach (Form form in Application.OpenForms)
				m_seen.Add(form);
			m_handler = handler;
			m_timer.Interval = 200;
			m_timer.Tick += tick;
			m_timer.Start();
		}

		private void tick(object sender, EventArgs e)
		{
			foreach (Form form in new List<Form>(Application.OpenForms.Cast()))
			{
				if (m_seen.Contains(form) || !form.Visible)
					continue;
				m_seen.Add(form);
				if (m_handler != null && m_handler(form))
					continue;
				string text = MessageText(form);
				if (text != null)
				{
					Messages.Add(text);
					// Closed from its own message loop: a box seen before its loop runs would
					// otherwise ignore the close and stay open.
					form.BeginInvoke(new MethodInvoker(form.Close));
				}
			}
		}

		/// <summary>The text of a message box, or null for another form.</summary>
		public static string MessageText(Form form)
		{
			FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
			return field == null ? null : (string)field.GetValue(form);
		}

		public void Dispose()
		{
			m_timer.Stop();
			m_timer.Dispose();
		}
	}

	internal static class FormCollectionExtensions
	{
		public static IEnumerable<Form> Cast(this FormCollection forms)
		{
			foreach (Form form in forms)
				yield return form;
		}
	}
}
