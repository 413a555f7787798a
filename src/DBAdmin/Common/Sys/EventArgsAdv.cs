namespace Quest.DBAdmin.Common.Sys
{
	/// <summary>
	/// Summary description for EventArgsAdv.
	/// </summary>
	public class EventArgsAdv : System.EventArgs, System.ICloneable
	{
		public bool Handled;
		public object Tag;

		public EventArgsAdv(object oTag): this()
		{
			Tag = oTag;
		}

		public EventArgsAdv()
		{
		}

		/// <summary>
		/// Shallow copy of the object.
		/// </summary>
		public virtual EventArgsAdv GetMemberwiseClone()
		{
			return (EventArgsAdv)this.MemberwiseClone();
		}

		/// <summary>
		/// Shallow copy, except that a MarshalByRefObject Tag is cloned and must implement
		/// ICloneable or InvalidOperationException is thrown. Any other Tag is shared with the
		/// copy.
		/// </summary>
		public virtual object Clone()
		{
			EventArgsAdv item = (EventArgsAdv)this.MemberwiseClone();
			if (Tag != null)
			{
				// Clone only items with type MarshalByRefObject and CloneAble
				if (Tag.GetType() == typeof(System.MarshalByRefObject) || 
					Tag.GetType().IsSubclassOf(typeof(System.MarshalByRefObject)))
				{
					System.ICloneable cl = Tag as System.ICloneable;
					if (cl != null)
					{
						item.Tag = cl.Clone();
					}
					else
					{
						throw new System.InvalidOperationException("Can not clone object.");
					}
				}
			}
			return item;
		}
	}
}
