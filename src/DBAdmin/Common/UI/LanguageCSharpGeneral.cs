/*
 * Defines a C# language type that adds no behavior of its own to DynamicLanguageCSharp beyond two
 * constructors.
 */
using System;
using System.Windows.Forms;
using Quest.DBAdmin.CnS.Common;

namespace Quest.DBAdmin.Common.UI
{
	/// <summary>
	/// General C# language definition.
	/// </summary>
	public class LanguageCSharpGeneral: DynamicLanguageCSharp
	{
		/// <summary>
		/// Runs only the base parameterless constructor, so any setup comes from
		/// DynamicLanguageCSharp.
		/// </summary>
		public LanguageCSharpGeneral ()
		{
		}

        public LanguageCSharpGeneral( String key, bool secure )
            : base( key, secure )
        {
        }
	}
}
