using System;
using System.Text;
using System.Resources;
using System.Reflection;
using System.Drawing;

namespace Quest.DBAdmin.Common.Sys
{
	/// <summary>
	/// Class is used to read different images and string values from embedded resource files. 
	/// </summary>
	public class ResourceHelper
	{
		private ResourceSet m_resSet;

		/// <summary>
		/// Create instance of the ResourceHelper class.
		/// </summary>
		/// <param name="assembly">Assembly containing the resource file.</param>
		/// <param name="resourceName">Name of the resource file.</param>
		public ResourceHelper( Assembly assembly, string resourceName )
		{
			// resourceName must be the full manifest resource name, and the whole set is loaded
			// here.
			m_resSet = new ResourceSet( assembly.GetManifestResourceStream( resourceName ) );
		}


		/// <summary>
		/// Get string value identified by the specified key.
		/// </summary>
		/// <param name="key">String to identify string value.</param>
		/// <returns>String value associated with the string passed in the key parameter.</returns>
		public string GetResString( string key )
		{
			string res = string.Empty;
			try
			{
				// The lookup ignores case.
				res =  m_resSet.GetString(key, true);
			}
			catch
			{
			}
			// A missing key yields visible marker text instead of null, so callers never receive
			// null.
			if( res == null )
			{
				res = "!!! -- Variable '" + key + "' does not exist in the resource file -- !!!";
	}
			return res;
	}
	
		/// <summary>
		/// Check existens of the string declared by key.
		/// </summary>
		/// <param name="key">String to be checked.</param>
		/// <returns>Whether string exists or not.</returns>
		public bool CheckResStringExists(string key)
	{
			string res = string.Empty;
			try
			{
				res = m_resSet.GetString(key, true);
			}
			catch
			{
			}
			// GetString returns null only when the key is absent.
			if (res == null)
			{
				return false;
			}
			else
			{
				return true;
			}
	}

		/// <summary>
		/// Get icon identified by the specified key.
		/// </summary>
		/// <param name="key">String to identify icon to be retrieved.</param>
		/// <returns>Icon contained in the resource file.</returns>
		public Icon GetResIcon( string key )
		{
			Icon icon = null;
			try
			{
				// Yields null both for a missing key and for an object that is not an Icon.
				icon = m_resSet.GetObject(key, true) as Icon;
			}
			catch
			{
				icon = null;
			}
			return icon;
	}

		/// <summary>
		/// Get image idenified by the specified key.
		/// </summary>
		/// <param name="key">String to identify image to be retrieved.</param>
		/// <returns>Image contained in the resource file.</returns>
		public Image GetResImage( string key )
		{
			Image img = null;
			try
			{
				img = m_resSet.GetObject(key, true) as Image;
			}
			catch
			{
				img = null;
			}
			return img;
		}
	}
}
