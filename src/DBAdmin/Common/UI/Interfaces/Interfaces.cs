using System;
using System.Drawing;
using System.Threading;


namespace Quest.DBAdmin.Common.UI.Interfaces
{
	/// <summary>
	/// The executor receives the adapter so it can report steps and poll Canceled.
	/// </summary>
	public delegate void ExecuteWithProgressDelegate(IProgressAdapter adapter, object data);

	/// <summary>
	/// Summary description for IProgressAdapter.
	/// </summary>
	public interface IProgressAdapter
	{
		/// <summary>
		/// To skip operation 
		/// </summary>
		bool Canceled { get; set; }
		/// <summary>
		/// AbortOnCancel controls whether cancelling aborts the operation or only skips it.
		/// </summary>
		bool AbortOnCancel { get; set; }
		bool IsDetermined { get; set; }

		/// <summary>
		/// Initializes the progress indicator
		/// </summary>
		void Initialize(int stepCount, string caption);
		void ExecuteProgress(ExecuteWithProgressDelegate executor, object data);
		void BeginStep(string StepDescription, Image Image);
		void EndStep(bool Status);
	}

	public interface IProgressCallback
	{
		/// <summary>
		/// The call back delegate for asynchronous operation
		/// </summary>
		AsyncCallback CallBack { get; set; }
		/// <summary>
		/// The auto reset event to sunchronize progress and
		/// asynchronous operations
		/// </summary>
		AutoResetEvent FinishEvent { get; set; }

		void Begin(int minimum, int maximum);
		void Begin();
		void SetRange(int minimum, int maximum);
		void SetText(string text);
		void StepTo(int val);
		void Increment(int val);
		void Determine(bool val);

		/// <summary>
		/// Long operations should poll IsAborting and stop when it is set.
		/// </summary>
		bool IsAborting { get; }

		void End();
	}

	public interface IProgressHandler
	{
		IProgressAdapter ProgressAdapter { set; }
		int GetStepCount(string operationName);
	}
}
