using System.Collections;

namespace Quest.DBAdmin.Common.Sys
{
	/// <summary>
	/// Summary description for QueueAdv.
	/// </summary>
	public class QueueAdv : Queue, IQueueAdv
	{
		/// <summary>
		/// A plain Queue that also exposes IQueueAdv, adding no behaviour of its own.
		/// </summary>
		public QueueAdv() : base()
		{
		}
	}
}
