/*
 * Defines license check return codes and structures whose string fields are marshaled for
 * unmanaged code. LICENSE_OK is zero, and the failure codes are consecutive unsigned values
 * starting at LICENSE_FAIL. Each string field is marshaled as an inline character array of
 * SizeConst characters, which gives the structure a fixed size, and a longer string is cut short
 * so that the terminating null still fits.
 */
using System.Runtime.InteropServices;


namespace Quest.Compare.Server.MSSQL.UI.LicenseCheck
{
	public enum LicenceReturnCode: uint
	{
		LICENSE_FAIL = 4293917185u,
		LICENSE_BAD_ENV = 4293917186u,
		LICENSE_NO_SUCH_OPTION = 4293917187u,
		LICENSE_INCOMPATIBLE_KEY = 4293917188u,
		LICENSE_BAD_KEY = 4293917189u,
		LICENSE_BAD_NUM_CPUS = 4293917190u,
		LICENSE_BAD_MACHINE = 4293917191u,
		LICENSE_BAD_CRITICAL_MACHINE = 4293917192u,
		LICENSE_BAD_HOSTNAME = 4293917193u,
		LICENSE_BAD_PRODUCT_NUMBER = 4293917194u,
		LICENSE_BAD_DATE = 4293917195u,
		LICENSE_OK = 0u
	}

	public enum LicenseTranslateResult
	{
		Success = 0,
		Failure = -1
	}

	public struct license_code_info_t
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
		private string product_name;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
		private string module_name;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
		private string enum_name;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
		private string element_name;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
		private string related_functions;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
		private string description;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
		private string error_cause;
	}

	public struct license_machine_info_element_t
	{
		/// <summary>
		/// Because the null takes one slot, m_Name holds at most 34 characters, m_Value 256 and
		/// m_Checksum 2.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 35)]
		public string m_Name;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
		public string m_Value;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
		public string m_Checksum;
	}
}
