using ActiproSoftware.SyntaxEditor;
using Quest.DBAdmin.Common.Repository;

namespace Quest.DBAdmin.Common.UI
{	
	/// <summary>
	/// Compared documents bound to two syntax editor documents.
	/// </summary>
	public class CompareSEDocs : CNSComparedDocs
	{	
		public CompareSEDocs( SEDocumentAdv syneditorFirst, SEDocumentAdv syneditorSecond )
			: base( syneditorFirst, syneditorSecond, 1024 )
		{
			// Both editor documents are pointed back at this instance.
			syneditorFirst.ComparedDocs = this;
			syneditorSecond.ComparedDocs = this;
		}


		/// <summary>
		/// Release the underlying resources.
		/// </summary>
		public override void Dispose()
		{
			Dispose( true );
		}


		/// <summary>
		/// Release the object resources to the underlying source.
		/// </summary>
		/// <param name="disposing">
		/// <value>When True, the underlying functionalities are notified about the destroy.</value>
		/// <value>When False, the object instance is released without a destructing notification.</value>
		/// </param>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

	}
}
