/*
 * Holds the image lists for the compare UI and maps states to image indexes. The Objects list has
 * no stream of its own and is filled at construction. Eight blocks are appended to it in a fixed
 * order: single, error, identical, different, addition, missing, encrypt and warning. Each block
 * is as long as the single list, and any gaps in a variant list are filled from the single list.
 * An object image index is the icon enum value plus a block offset picked by compare result,
 * encryption flag or object state. This only works while every icon value is a position inside the
 * single block. The other lists are indexed directly, through small switches or enum casts.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.PL.Enumerators;

namespace Quest.Compare.Server.MSSQL.UI
{
	public class ImageListContainer : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ImageList m_imagesCompare;
		/// <summary>
		/// Filled only by addObjectImages, never from a resource stream.
		/// </summary>
		private System.Windows.Forms.ImageList m_imagesObject;
		private System.Windows.Forms.ImageList m_imagesObjectSingle;
		private System.Windows.Forms.ImageList m_imagesObjectError;
		private System.Windows.Forms.ImageList m_imagesObjectIdentical;
		private System.Windows.Forms.ImageList m_imagesObjectDifferent;
		private System.Windows.Forms.ImageList m_imagesExpand;
		private System.Windows.Forms.ImageList m_imagesCheck;
		private ImageList m_imagesServers;
		private System.Windows.Forms.ImageList m_imagesStates;
		private System.Windows.Forms.ImageList m_imagesObjectAddition;
		private System.Windows.Forms.ImageList m_imagesObjectMissing;
		private System.Windows.Forms.ImageList m_imagesObjectWarning;
		private System.Windows.Forms.ImageList m_imagesActions;
        private System.Windows.Forms.ImageList m_imagesObjectEncrypt;
        private System.ComponentModel.IContainer components;

		/// <summary>
		/// The values are used as indexes into the servers list through a plain cast, so their
		/// order must match the image order.
		/// </summary>
		public enum ServerImages
		{
			Unknown,
			SuccessFirst,
			SuccessSecond,
			ErrorFirst,
			ErrorSecond
		}
		/// <summary>
		/// Cast straight to an index in the states list, so new members must follow the image
		/// order.
		/// </summary>
		public enum StateImages
		{
			Unknown,
			Success,
			Warning,
			Error,
			Execute,
            Encrypt
		}

		// This method will allow devs to programatically load all the
		// object icons.
		public ImageListContainer()
		{
			// InitializeComponent must run first, because loadObjectImages copies from the lists
			// it loads; otherwise those fields would still be null.
			InitializeComponent();
			loadObjectImages();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ImageListContainer));
            this.m_imagesObject = new System.Windows.Forms.ImageList(this.components);
            this.m_imagesObjectSingle = new System.Windows.Forms.ImageList(this.components);
            this.m_imagesObjectError = new System.Windows.Forms.ImageList(this.components);
            this.m_imagesObjectIdentical = new System.Windows.Forms.ImageList(this.components);
            this.m_imagesObjectAddition = new System.Windows.Forms.ImageList(this.components);
            this.m_imagesObjectMissing = new System.Windows.Forms.ImageList(this.components);
            this.m_imagesObjectDifferent = new System.Windows.Forms.ImageList(this.components);
            this.m_imagesCompare = new System.Windows.Forms.ImageList(this.components);
            this.m_imagesExpand = new System.Windows.Forms.ImageList(this.components);
            this.m_imagesCheck = new System.Windows.Forms.ImageList(this.components);
            this.m_imagesServers = new System.Windows.Forms.ImageList(this.components);
            this.m_imagesStates = new System.Windows.Forms.ImageList(this.components);
            this.m_imagesObjectWarning = new System.Windows.Forms.ImageList(this.components);
            this.m_imagesActions = new System.Windows.Forms.ImageList(this.components);
            this.m_imagesObjectEncrypt = new System.Windows.Forms.ImageList(this.components);

            // m_imagesObject
            // 
            this.m_imagesObject.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.m_imagesObject.ImageSize = new System.Drawing.Size(16, 16);
            this.m_imagesObject.TransparentColor = System.Drawing.Color.Teal;
            // 
            // m_imagesObjectSingle

            this.m_imagesObjectSingle.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.m_imagesObjectSingle.ImageSize = new System.Drawing.Size(16, 16);
            this.m_imagesObjectSingle.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imagesObjectSingle.ImageStream")));
            this.m_imagesObjectSingle.TransparentColor = System.Drawing.Color.Teal;
            // 
            // m_imagesObjectError

            this.m_imagesObjectError.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.m_imagesObjectError.ImageSize = new System.Drawing.Size(16, 16);
            this.m_imagesObjectError.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imagesObjectError.ImageStream")));
            this.m_imagesObjectError.TransparentColor = System.Drawing.Color.Teal;
            // 
            // m_imagesObjectIdentical

            this.m_imagesObjectIdentical.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.m_imagesObjectIdentical.ImageSize = new System.Drawing.Size(16, 16);
            this.m_imagesObjectIdentical.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imagesObjectIdentical.ImageStream")));
            this.m_imagesObjectIdentical.TransparentColor = System.Drawing.Color.Teal;
            // 
            // m_imagesObjectAddition

            this.m_imagesObjectAddition.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.m_imagesObjectAddition.ImageSize = new System.Drawing.Size(16, 16);
            this.m_imagesObjectAddition.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imagesObjectAddition.ImageStream")));
            this.m_imagesObjectAddition.TransparentColor = System.Drawing.Color.Teal;
            // 
            // m_imagesObjectMissing

            this.m_imagesObjectMissing.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.m_imagesObjectMissing.ImageSize = new System.Drawing.Size(16, 16);
            this.m_imagesObjectMissing.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imagesObjectMissing.ImageStream")));
            this.m_imagesObjectMissing.TransparentColor = System.Drawing.Color.Teal;
            // 
            // m_imagesObjectDifferent

            this.m_imagesObjectDifferent.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.m_imagesObjectDifferent.ImageSize = new System.Drawing.Size(16, 16);
            this.m_imagesObjectDifferent.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imagesObjectDifferent.ImageStream")));
            this.m_imagesObjectDifferent.TransparentColor = System.Drawing.Color.Teal;
            // 
            // m_imagesCompare

            this.m_imagesCompare.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.m_imagesCompare.ImageSize = new System.Drawing.Size(16, 16);
            this.m_imagesCompare.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imagesCompare.ImageStream")));
            this.m_imagesCompare.TransparentColor = System.Drawing.Color.Teal;
            // 
            // m_imagesExpand

            this.m_imagesExpand.ImageSize = new System.Drawing.Size(9, 9);
            this.m_imagesExpand.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imagesExpand.ImageStream")));
            this.m_imagesExpand.TransparentColor = System.Drawing.Color.Teal;
            // 
            // m_imagesCheck
            // 
            this.m_imagesCheck.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.m_imagesCheck.ImageSize = new System.Drawing.Size(16, 16);
            this.m_imagesCheck.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imagesCheck.ImageStream")));
            this.m_imagesCheck.TransparentColor = System.Drawing.Color.Teal;
            // 
            // m_imagesServers
            // 
            this.m_imagesServers.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.m_imagesServers.ImageSize = new System.Drawing.Size(16, 16);
            this.m_imagesServers.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imagesServers.ImageStream")));
            this.m_imagesServers.TransparentColor = System.Drawing.Color.Teal;
            // 
            // m_imagesStates

            this.m_imagesStates.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.m_imagesStates.ImageSize = new System.Drawing.Size(16, 16);
            this.m_imagesStates.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imagesStates.ImageStream")));
            this.m_imagesStates.TransparentColor = System.Drawing.Color.Teal;
            // 
            // m_imagesObjectWarning

            this.m_imagesObjectWarning.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.m_imagesObjectWarning.ImageSize = new System.Drawing.Size(16, 16);
            this.m_imagesObjectWarning.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imagesObjectWarning.ImageStream")));
            this.m_imagesObjectWarning.TransparentColor = System.Drawing.Color.Teal;
            // 
            // m_imagesActions
            // 
            this.m_imagesActions.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.m_imagesActions.ImageSize = new System.Drawing.Size(16, 16);
            this.m_imagesActions.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imagesActions.ImageStream")));
            this.m_imagesActions.TransparentColor = System.Drawing.Color.Teal;
            // 
            // m_imagesObjectEncrypt
            // 
            this.m_imagesObjectEncrypt.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.m_imagesObjectEncrypt.ImageSize = new System.Drawing.Size(16, 16);
            this.m_imagesObjectEncrypt.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imagesObjectEncrypt.ImageStream")));
            this.m_imagesObjectEncrypt.TransparentColor = System.Drawing.Color.Teal;
            // 
            // ImageListContainer
            // 
            this.Name = "ImageListContainer";
            this.Size = new System.Drawing.Size(150, 56);
        }

		#region Public Properties
		public ImageList Objects
		{
			get
			{
				return m_imagesObject;
			}
		}
		public ImageList Compare
		{
			get
			{
				return m_imagesCompare;
			}
		}
		public ImageList Expand
		{
			get
			{
				return m_imagesExpand;
			}
		}
		public ImageList Checks
		{
			get
			{
				return m_imagesCheck;
			}
		}
		public ImageList Servers
		{
			get
			{
				return m_imagesServers;
			}
		}
		public ImageList States
		{
			get
			{
				return m_imagesStates;
			}
		}
		public ImageList Actions
		{
			get
			{
				return m_imagesActions;
			}
		}
		#endregion

		/// <summary>returns object image.</summary>
		/// <param name="iconType">icon's type</param>
		public Bitmap GetObjectImage(BrowsableObjectIcons iconType)
		{
			// Unknown gives a shift of 0, which selects the plain single block.
			return GetObjectImage(iconType, CompareResult.Unknown);
		}

		/// <summary>returns object image.</summary>
		/// <param name="iconType">icon's type</param>
		/// <param name="compare">object's compare state</param>
		public Bitmap GetObjectImage(BrowsableObjectIcons iconType, CompareResult compare)
		{
			return (Bitmap)Objects.Images[GetObjectImageIndex(iconType, compare)];
		}
        public Bitmap GetObjectImage(BrowsableObjectIcons iconType, bool isEncrypt)
        {
            return (Bitmap)Objects.Images[GetObjectImageIndex(iconType, isEncrypt)];
        }
        public Bitmap GetObjectImage(BrowsableObjectIcons iconType, ObjectState state)
        {
            return (Bitmap)Objects.Images[GetObjectImageIndex(iconType, state)];
        }
		/// <summary>returns object image.</summary>
		/// <param name="iconType">icon's type</param>
		public int GetObjectImageIndex(BrowsableObjectIcons iconType)
		{
			return GetObjectImageIndex(iconType, CompareResult.Unknown);
		}
		/// <summary>returns object image.</summary>
		/// <param name="iconType">icon's type</param>
		/// <param name="compare">object's compare state</param>
		public int GetObjectImageIndex(BrowsableObjectIcons iconType, CompareResult compare)
		{
			// For example, with 60 images per block, icon value 4 and Different give 4 + 60*3 =
			// 184.
			return (int)iconType + getCompareShift(compare);
		}
        public int GetObjectImageIndex(BrowsableObjectIcons iconType, bool isEncrypt)
        {
            // The encrypt block is the seventh one appended, at offset 6 blocks.
            return (int)iconType + getCompareShift(isEncrypt);
        }
        public int GetObjectImageIndex(BrowsableObjectIcons iconType, ObjectState state)
        {
            // Success and Inform use the plain block, Error reuses the error block, and Warning
            // maps to the eighth block, at offset 7.
            return (int)iconType + getCompareShift(state);
        }
		/// <summary>returns compare images.</summary>
		/// <param name="compare">compare state</param>
		public Bitmap GetCompareImage(CompareResult compare)
		{
			return (Bitmap)Compare.Images[GetCompareImageIndex(compare)];
		}
		/// <summary>returns compare images.</summary>
		/// <param name="compare">compare state</param>
		public int GetCompareImageIndex(CompareResult compare)
		{
			// These indexes are separate from the object block offsets; Unknown and any unlisted
			// value map to 0.
			switch (compare)
			{
				case CompareResult.Error			:
					return 1;
				case CompareResult.Identical		:
					return 2;
				case CompareResult.Different		:
					return 3;
				case CompareResult.Addition			:
					return 4;
				case CompareResult.Missing			:
					return 5;
				default								:
					return 0;
			}
		}
		public Bitmap GetExpandImage(bool expand)
		{
			return (Bitmap)m_imagesExpand.Images[GetExpandImageIndex(expand)];
		}
		public int GetExpandImageIndex(bool expand)
		{
			if (expand) return 1;
			return 0;
		}
		public Bitmap GetCheckImage(bool isChecked)
		{
			return (Bitmap)m_imagesCheck.Images[GetCheckImageIndex(isChecked)];
		}
		public Bitmap GetCheckImage(CheckState4 checkState)
		{
			return (Bitmap)m_imagesCheck.Images[GetCheckImageIndex(checkState)];
		}
		public int GetCheckImageIndex(bool isChecked)
		{
			return GetCheckImageIndex(isChecked ? CheckState4.Checked : CheckState4.Unchecked);
		}
		public int GetCheckImageIndex(CheckState4 checkState)
		{
			switch (checkState)
			{
				case CheckState4.Unchecked : return 0;
				case CheckState4.Checked : return 1;
				case CheckState4.Indeterminate : return 2;
				// Any CheckState4 value other than the three named ones shows image 3.
				default : return 3;
			}
		}
		public Bitmap GetServerImage(ServerImages server)
		{
			return (Bitmap)m_imagesServers.Images[GetServerImageIndex(server)];
		}
		public int GetServerImageIndex(ServerImages server)
		{
			return (int)server;
		}
		public Bitmap GetStateImage(StateImages state)
		{
			return (Bitmap)m_imagesStates.Images[GetStateImageIndex(state)];
		}
		public int GetStateImageIndex(StateImages state)
		{
			return (int)state;
		}
		public Bitmap GetActionImage(ObjectAction action)
		{
			return (Bitmap)m_imagesActions.Images[GetActionImageIndex(action)];
		}
		public int GetActionImageIndex(ObjectAction action)
		{
			int result = 0;
			// Counts how many bits are needed to write the action value: 0 gives 0, 1 gives 1, 2
			// gives 2 and 4 (binary 100) gives 3. Single-bit flags therefore map to consecutive
			// images.
			for (int i = (int)action; i!=0; i >>= 1) result++;
			return result;
		}
		/// <summary>Initialize object icons</summary>
		private void loadObjectImages()
		{
			// The call order sets the block order, and it must match the multipliers in the
			// getCompareShift overloads.
			addObjectImages(m_imagesObjectSingle);
			addObjectImages(m_imagesObjectError);
			addObjectImages(m_imagesObjectIdentical);
			addObjectImages(m_imagesObjectDifferent);
			addObjectImages(m_imagesObjectAddition);
			addObjectImages(m_imagesObjectMissing);
            addObjectImages(m_imagesObjectEncrypt);
            addObjectImages(m_imagesObjectWarning);
		}
		/// <summary>returns a shift in the icon's list for compare state.</summary>
		/// <param name="compare">object's compare state</param>
		private int getCompareShift(CompareResult compare)
		{
			// The block size is the count of the single list, because every appended block is
			// padded to that length.
			int blockSize = m_imagesObjectSingle.Images.Count;
			switch (compare)
			{
				case CompareResult.Error			:
					return blockSize;
				case CompareResult.Identical		:
					return blockSize * 2;
				case CompareResult.Different		:
					return blockSize * 3;
				case CompareResult.Addition			:
					return blockSize * 4;
				case CompareResult.Missing			:
					return blockSize * 5;
				default								:
					return 0;
			}
		}
        private int getCompareShift(bool isEncrypt)
        {
            int blockSize = m_imagesObjectSingle.Images.Count;
            if (isEncrypt)
                return blockSize * 6;
            return 0;
        }
        private int getCompareShift(ObjectState state)
        {
            int blockSize = m_imagesObjectSingle.Images.Count;
            switch (state)
            {
                case ObjectState.Success: { return 0; }
                case ObjectState.Inform: { return 0; }
                case ObjectState.Error: { return blockSize; }
                case ObjectState.Warning: { return blockSize * 7; }
                default: 
                    return 0;
            }
        }
		/// <summary>Create object images and add it to list</summary>
		/// <param name="images">images to be added</param>
		private void addObjectImages(ImageList images)
		{
			int blockSize = m_imagesObjectSingle.Images.Count;
			for (int i = 0; i < blockSize; i++)
			{
				// When a variant list is shorter, the plain image fills the slot, so every block
				// keeps exactly blockSize entries and the offsets stay aligned.
				if (i >= images.Images.Count)
					m_imagesObject.Images.Add(m_imagesObjectSingle.Images[i]);
				else
					m_imagesObject.Images.Add(images.Images[i]);
			}
		}
	}
}
