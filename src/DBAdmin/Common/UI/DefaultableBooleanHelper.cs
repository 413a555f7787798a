using ActiproSoftware.ComponentModel;

namespace Quest.DBAdmin.Common.UI
{
	public static class DefaultableBooleanHelper
	{
		/// <summary>
		/// converts DefaultableBoolean to regular boolean
		/// </summary>
		public static bool ConvertToBoolean ( DefaultableBoolean defaultableBoolean )
		{
			// Both False and Default give false; only True gives true.
			bool bResult = false;
			if ( defaultableBoolean == DefaultableBoolean.True )
			{
				bResult = true;
			}
			return bResult;
		}

		/// <summary>
		/// Converts a boolean into a defaultableboolean
		/// </summary>
		public static DefaultableBoolean ConvertFromBoolean ( bool bValue )
		{
			// Never gives Default: false maps to False and true to True.
			DefaultableBoolean defaultableBooleanResult = DefaultableBoolean.False;

			if ( bValue )
			{
				defaultableBooleanResult = DefaultableBoolean.True;
			}

			return defaultableBooleanResult;
		}
	}
}
