/*
 * Event arguments carrying an arbitrary Data object and a ThreadUtil.DelegateWrapper, each behind
 * a property that assigns only when the value differs.
 */
namespace Quest.DBAdmin.Common.Sys.ThreadUtils
{
	using System;

	/// <summary>
	/// Custom EventArgs
	/// </summary>
	public class ThreadEventArgs : EventArgs
	{
		private object m_Data;
		public object Data 
		{
			get { return m_Data; }
			set
			{
				if(m_Data != value)
					m_Data = value;
			}
		}

		// DelegateWrapper
		private ThreadUtil.DelegateWrapper m_WrapperDelegate;
		public ThreadUtil.DelegateWrapper WrapperDelegate
		{
			get{return m_WrapperDelegate;}
			set
			{
				if(m_WrapperDelegate != value)
					m_WrapperDelegate = value;
			}
		}
	}
}
