/*
 * Declares a serializable event handler signature that takes EventArgsAdv.
 */
using System; 


namespace Quest.DBAdmin.Common.Sys
{
	[Serializable]
	public delegate void EventHandlerAdv(object sender,EventArgsAdv e);
}
