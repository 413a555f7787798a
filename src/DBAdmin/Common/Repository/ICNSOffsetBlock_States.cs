/*
 * Bit flags for a block, combined with OR; the low four bits hold the compare status and the
 * higher bits hold further markers.
 */
using System;


namespace Quest.DBAdmin.Common.Repository
{
	[FlagsAttribute]
	public enum ICNSOffsetBlock_States: uint
	{
		None = (uint)0x00000000,
		Equal = (uint)0x00000001,
		Modified = (uint)0x00000002,
		Different = (uint)0x00000004,
		Ignored = (uint)0x00000008,
		OffsetBlock = (uint)0x00000020,
		Region = (uint)0x00000040,
		StartOffset = (uint)0x00000080,
		StopOffset = (uint)0x00000100,
		Shrink = (uint)0x00000200,
		Observe = (uint)0x00000400,
		ObserveEnd = (uint)0x00000800,
	}
}
