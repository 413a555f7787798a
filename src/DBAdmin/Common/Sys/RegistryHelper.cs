/*
 * Works with the Windows registry through full path strings such as HKEY_CURRENT_USER\Software\X.
 * Each call splits the path at its first backslash into a root name, mapped to a Registry hive,
 * and a subkey path, then opens that subkey, acts on it and closes it. GetValue throws
 * ApplicationException for a missing key or value, and ClearKey empties a key by combining the
 * other helpers.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Quest.DBAdmin.Common.Sys
{
	public class RegistryHelper
	{
		public RegistryHelper()
		{
		}

		/// <summary>
		/// The value is returned as its string form, so a DWORD 5 comes back as "5". A key holding
		/// no values at all is rejected before the lookup.
		/// </summary>
		public static object GetValue(string Key, string ValueName)
		{
			RegistryKey k = ConvertStringToRegistryKey(baseKey(Key)).OpenSubKey(subKey(Key));
			if (k == null)
				throw new ApplicationException("Wrong registry key '" + Key + "'");
			if (k.ValueCount == 0)
				throw new ApplicationException("Wrong value name '" + ValueName + "'");
			object Value = k.GetValue(ValueName);
			k.Close();
			if (Value == null)
				throw new ApplicationException("Wrong value name '" + ValueName + "'");
			return Value.ToString();
		}

		/// <summary>
		/// Opens the subkey for writing. When the subkey is missing and CreateKey is true, it is
		/// created from the root and reopened before the write.
		/// </summary>
		public static void SetValue(string Key, string ValueName, object Value, bool CreateKey)
		{
			RegistryKey kBase = ConvertStringToRegistryKey(baseKey(Key));
			RegistryKey kSub = ConvertStringToRegistryKey(baseKey(Key)).OpenSubKey(subKey(Key),true);

			if (kSub == null)
				if (CreateKey)
				{
					kBase.CreateSubKey(subKey(Key));
					kBase.Close();
					kSub = ConvertStringToRegistryKey(baseKey(Key)).OpenSubKey(subKey(Key), true);
				}
			kSub.SetValue(ValueName, Value);
			kSub.Close();
		}

		public static void SetValue(string Key, string ValueName, object Value)
		{
			SetValue(Key, ValueName, Value, false);
		}

		public static void CreateKey(string Key)
		{
			RegistryKey k = ConvertStringToRegistryKey(baseKey(Key));
			k.CreateSubKey(subKey(Key));
		}

		/// <summary>
		/// With IsDeleteSubTree false, DeleteSubKey is used, which the registry API rejects for a
		/// key that still has subkeys.
		/// </summary>
		public static void DeleteKey(string Key, bool IsDeleteSubTree)
		{
			RegistryKey k = ConvertStringToRegistryKey(baseKey(Key));
			if (IsDeleteSubTree)
				k.DeleteSubKeyTree(subKey(Key));
			else
				k.DeleteSubKey(subKey(Key));
			k.Close();
		}

		public static bool KeyExists(string Key)
		{
			RegistryKey k = ConvertStringToRegistryKey(baseKey(Key)).OpenSubKey(subKey(Key), false);
			if (k != null)
			{
				k.Close();
				return true;
			}
			else
				return false;	
		}

		public static void DeleteValue(string Key, string ValueName)
		{
			RegistryKey k = ConvertStringToRegistryKey(baseKey(Key)).OpenSubKey(subKey(Key), true);
            k.DeleteValue(ValueName);
			k.Close();
		}

		/// <summary>
		/// Deletes every subkey tree first, then every value, leaving the key itself in place but
		/// empty. Child paths are built as Key plus a backslash plus the child name.
		/// </summary>
		public static void ClearKey(string Key)
		{
			string[] SubKeys = GetSubKeyNames(Key);
			foreach(string SubKey in SubKeys)
				DeleteKey(Key + '\\' + SubKey, true);
			string[] ValueNames = GetValueNames(Key);
			foreach(string ValueName in ValueNames)
				DeleteValue(Key, ValueName );

		}

		public static string[] GetSubKeyNames(string Key)
		{
			RegistryKey k = ConvertStringToRegistryKey(baseKey(Key)).OpenSubKey(subKey(Key), false);
			string[] Names = k.GetSubKeyNames();
			k.Close();
			return Names;
		}

		public static string[] GetValueNames(string Key)
		{
			RegistryKey k = ConvertStringToRegistryKey(baseKey(Key)).OpenSubKey(subKey(Key), false);
			string[] Names = k.GetValueNames();
			k.Close();
			return Names;
		}

		/// <summary>
		/// Returns the text before the first backslash, so "HKEY_USERS\A\B" gives "HKEY_USERS". A
		/// path with no backslash makes Substring throw.
		/// </summary>
		private static string baseKey(string Key)
		{
			return Key.Trim().Substring(0,Key.IndexOf("\\"));
		}

		/// <summary>
		/// Returns everything after the first backslash, so "HKEY_USERS\A\B" gives "A\B".
		/// </summary>
		private static string subKey(string Key)
		{
			string sBaseKey = Key.Trim().Substring(0, Key.IndexOf("\\"));
			return Key.Trim().Substring(sBaseKey.Length+1);
		}

		/// <summary>
		/// Matches the root name case-insensitively through ToUpper; any other name throws
		/// ApplicationException.
		/// </summary>
		private static RegistryKey ConvertStringToRegistryKey(string BaseKey)
		{
			RegistryKey rk;
			switch(BaseKey.ToUpper())
			{
				case "HKEY_CLASSES_ROOT":
					rk = Registry.ClassesRoot;
					break;

				case "HKEY_CURRENT_CONFIG":
					rk = Registry.CurrentConfig;
					break;

				case "HKEY_CURRENT_USER":
					rk = Registry.CurrentUser;
					break;

				case "HKEY_DYN_DATA":
					rk = Registry.DynData;
					break;

				case "HKEY_LOCAL_MACHINE":
					rk = Registry.LocalMachine;
					break;

				case "HKEY_PERFORMANCE_DATA":
					rk = Registry.PerformanceData;
					break;

				case "HKEY_USERS":
					rk = Registry.Users;
					break;

				default:
					throw new ApplicationException("Wrong base registry key.");
			}
			return rk;
		}
		
	}
}
