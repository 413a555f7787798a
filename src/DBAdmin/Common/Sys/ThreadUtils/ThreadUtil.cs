namespace Quest.DBAdmin.Common.Sys.ThreadUtils
{
	/// <summary>
	/// Helpers for handing work between threads.
	/// </summary>
	public static class ThreadUtil
	{
		/// <summary>
		/// A parameterless piece of work carried by ThreadEventArgs to the thread that runs it.
		/// </summary>
		public delegate void DelegateWrapper();
	}
}
