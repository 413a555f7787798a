/*
 * Declares a named text block with start and end offsets, state flags, owning list, parent and
 * label.
 */
namespace Quest.DBAdmin.Common.Repository
{
	public interface ICNSOffsetBlock: ICNSNamedObject
	{
		ICNSOffsetBlocks Owner { get; }
		ICNSOffsetBlock_States States { get; set; }

		int GetStartOffset();
		int GetEndOffset();

		bool Equeal { get; }
		bool Modified { get; }
		bool Different { get; }

		ICNSOffsetBlock Parent { get; set; }
		string Label { get; set; }
	}
}
