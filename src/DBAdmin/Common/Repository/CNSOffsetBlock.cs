/*
 * A named block that belongs to an owner collection and may have a parent block, a label and a set
 * of state flags. Its start and end offsets are not stored; the owner computes them for this
 * block, and a block without an owner reports -1. The three bool properties each test one flag of
 * States.
 */
namespace Quest.DBAdmin.Common.Repository
{
	public class CNSOffsetBlock : CNSNamedObject, ICNSOffsetBlock
	{
		private ICNSOffsetBlocks m_ioffsetblocksOwner = null;

		private ICNSOffsetBlock m_ioffsetblockParent = null;

		private ICNSOffsetBlock_States m_ioffsetblock_States = ICNSOffsetBlock_States.None;
		/// <summary>
		/// The shorter constructors chain to the full one with no states, no parent and an empty
		/// label.
		/// </summary>
		public CNSOffsetBlock(ICNSOffsetBlocks ioffsetblocksOwner, string sName) : this(ioffsetblocksOwner, sName, ICNSOffsetBlock_States.None, null)
		{
		
		}
		public CNSOffsetBlock(ICNSOffsetBlocks ioffsetblocksOwner, string sName, ICNSOffsetBlock_States ioffsetblocks_States, ICNSOffsetBlock ioffsetblockParent) : this(ioffsetblocksOwner, sName, ioffsetblocks_States, ioffsetblockParent , string.Empty)
		{
		}

		private string m_sLabel = string.Empty;
		public CNSOffsetBlock(ICNSOffsetBlocks ioffsetblocksOwner, string sName, ICNSOffsetBlock_States ioffsetblocks_States, ICNSOffsetBlock ioffsetblockParent, string sLabel) : base(sName)
		{
			m_ioffsetblocksOwner = ioffsetblocksOwner;
			// Assigned through the virtual property, so an override in a derived type runs during
			// construction.
			States = ioffsetblocks_States;
			m_ioffsetblockParent = ioffsetblockParent;
			m_sLabel = sLabel;
		}
		public virtual ICNSOffsetBlocks Owner
		{
			get 
			{
				return m_ioffsetblocksOwner;	
			}
		}
		public virtual ICNSOffsetBlock_States States
		{
			get {return m_ioffsetblock_States;}
			set {m_ioffsetblock_States = value;}
		}
		public virtual string Label
		{
			get {return m_sLabel;}
			set {m_sLabel = value;}
		}				
		public virtual int GetStartOffset()
		{
			if (Owner == null)
				return -1;
			// For example, a block built with a null owner returns -1 from both GetStartOffset and
			// GetEndOffset.
			return Owner.GetStartOffsetOfValue(this);
		}
		public virtual int GetEndOffset()
		{
			if (Owner == null)
				return -1;
			return Owner.GetEndOffsetOfValue(this);
		}
		public virtual bool Equeal
		{
			// States is a flag set, so this is true whenever the Equal bit is present, even
			// alongside Modified or Different.
			get { return (States&ICNSOffsetBlock_States.Equal) != 0;}
		}
		public virtual bool Modified
		{
			get { return (States&ICNSOffsetBlock_States.Modified) != 0;}
		}
		public virtual bool Different
		{
			get { return (States&ICNSOffsetBlock_States.Different) != 0;}
		}
		public virtual ICNSOffsetBlock Parent
		{
			get { return m_ioffsetblockParent; }
			set { m_ioffsetblockParent = value; } 
		}
	}
}
