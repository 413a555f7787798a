/*
 * Enumerates network servers through the Netapi32 calls NetServerEnum and NetServerGetInfo at info
 * level 101. Each unmanaged SERVER_INFO_101 record is copied into a read-only ServerInfo, and the
 * API buffer is released with NetApiBufferFree. FindServers and GetServerInfo both build objects
 * through the private constructor, and FindServers sorts its results by name without regard to
 * case through CompareTo. API failures come back as null rather than exceptions. The registry
 * helpers read registered server groups and server names for the current user and return empty
 * arrays on any error.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace Quest.DBAdmin.Common.Sys.NetworkUtils
{
  /// <summary>
  /// Provides information about a serv, as returned by the NetServerEnum
  /// Win32 API
  /// </summary>
  public class ServerInfo : IComparable
  {
    #region Private properties and fields

    /// <summary>
    /// The sequential Unicode layout lets PtrToStructure read one level-101 record from the API
    /// buffer, with both string fields marshalled from pointers to Unicode text. Marshal.SizeOf of
    /// this struct is the stride used to step through the record array.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct SERVER_INFO_101
    {
      public int sv101_platform_id;			// #define	PLATFORM_ID_DOS 0
      public string sv101_name;				// #define PLATFORM_ID_OS2 1
      public int sv101_version_major;			// #define PLATFORM_ID_NT	2
      public int sv101_version_minor;			// #define PLATFORM_ID_OSF 3
      public int sv101_type;					// #define PLATFORM_ID_VMS 4
      public string sv101_comment;
    }
			
    /// <summary>
    /// Passed as prefmaxlen so the API allocates a buffer large enough for all entries instead of
    /// limiting its size.
    /// </summary>
    const int MAX_PREFERRED_LENGTH	= -1;
    /// <summary>
    /// Returned when not all entries fit; FindServers treats it as success and uses the entriesread
    /// entries that did come back.
    /// </summary>
    const int ERROR_MORE_DATA = 234;
    int platform_id;
    string name;
    int version_major;
    int version_minor;
    ServerType type;
    string comment;
    #endregion

    #region API Declaration

    [DllImport ("Netapi32.dll", EntryPoint = "NetServerEnum" )]
    static extern int NetServerEnum( 
      IntPtr servername,
      int level,
      out IntPtr bufptr,
      int prefmaxlen,
      out int entriesread,
      out int totalentries,
      int servertype,
      IntPtr domain,
      int resume_handle);

    [DllImport ("Netapi32.dll", EntryPoint = "NetServerGetInfo" )]
    static extern int NetServerGetInfo( 
      IntPtr servername,
      int level,//101
      out IntPtr bufptr);

    [DllImport ("Netapi32.dll", EntryPoint = "NetApiBufferFree" )]
    static extern int NetApiBufferFree(IntPtr bufptr);

    #endregion

    #region Public enum

    /// <summary>
    /// Values are single bits that can be combined with |, and a server's Type is tested against
    /// them as a mask.
    /// </summary>
    [FlagsAttribute]
    public enum ServerType : int
    {
      WORKSTATION					= 0x00000001,
      SERVER						= 0x00000002,
      SQLSERVER					= 0x00000004,
      DOMAIN_CTRL					= 0x00000008,
      DOMAIN_BAKCTRL				= 0x00000010,
      TIME_SOURCE					= 0x00000020,
      AFP							= 0x00000040,
      NOVELL						= 0x00000080,
      DOMAIN_MEMBER				= 0x00000100,
      PRINTQ_SERVER				= 0x00000200,
      DIALIN_SERVER				= 0x00000400,
      XENIX_SERVER				= 0x00000800,
      NT							= 0x00001000,
      WFW							= 0x00002000,
      SERVER_MFPN					= 0x00004000,
      SERVER_NT					= 0x00008000,
      POTENTIAL_BROWSER			= 0x00010000,
      BACKUP_BROWSER				= 0x00020000,
      MASTER_BROWSER				= 0x00040000,
      DOMAIN_MASTER				= 0x00080000,
      SERVER_OSF					= 0x00100000,
      SERVER_VMS					= 0x00200000,
      WINDOWS						= 0x00400000,
      DFS							= 0x00800000,
      CLUSTER_NT					= 0x01000000,
      TERMINALSERVER				= 0x02000000,
      CLUSTER_VS_NT				= 0x04000000,
      DCE							= 0x10000000,
      ALTERNATE_XPORT				= 0x20000000,
      LOCAL_LIST_ONLY				= 0x40000000,
      /// <summary>
      /// 0x80000000 and 0xFFFFFFFF exceed int.MaxValue as literals, so they need an unchecked cast
      /// to int. ALL becomes -1 with every bit set, selecting every type.
      /// </summary>
      DOMAIN_ENUM					= unchecked((int)0x80000000),
      ALL							= unchecked((int)0xFFFFFFFF)
    }

    #endregion

    #region Construct..

    /// <summary>
    /// Returns instances that represent all servs.
    /// </summary>
    /// <returns>An array of ServerInfo</returns>
    public static ServerInfo[] FindServers()
    {
      return FindServers(ServerType.ALL, string.Empty);
    }

    /// <summary>
    /// Returns instances that represent the servs on a particular
    /// operating system subset.
    /// </summary>
    /// <param name="type">A combination of ServerTypes</param>
    /// <returns>An array of ServerInfo</returns>
    public static ServerInfo[] FindServers(ServerType type)
    {
      return FindServers(type, string.Empty);
    }

    /// <summary>
    /// Returns instances that represent the servs on a particular
    /// operating system subset.
    /// </summary>
    /// <param name="type">A combination of ServerTypes</param>
    /// <param name="domain">DNS of the domain to query</param>
    /// <returns>An array of ServerInfo</returns>
    public static ServerInfo[] FindServers(ServerType type, string domain)
    {
      // Ends as null when the API call fails or anything throws, as an empty array when no entries
      // were read, and otherwise as the sorted entries.
      ServerInfo[] result;

      try
      {
        IntPtr buffer = IntPtr.Zero;
        int entriesread = 0;
        int totalentries = 0;

        // An empty domain is passed as a null pointer, while any other domain is converted to a
        // BSTR. The resume handle is 0, so a single call is made.
        int napiret = NetServerEnum(
                        IntPtr.Zero,    // LocalPtr
                        101,            // Level
                        out buffer,   // BufPtr 
                        MAX_PREFERRED_LENGTH, //PrefMaxLen
                        out entriesread,
                        out totalentries,
                        (int)type,
                        domain == string.Empty? IntPtr.Zero: Marshal.StringToBSTR(domain),
                        0);

        if(napiret == 0 || napiret == ERROR_MORE_DATA)
        {
          if(buffer != IntPtr.Zero && entriesread > 0)
          {
            result = new ServerInfo[entriesread];

            int		offset	 = 0;

            // Records sit back to back in the buffer, so record i starts at buffer plus i times
            // the struct size; with 3 entries of size s the offsets are 0, s and 2s. The address
            // is handled as Int64 so the addition works for 64-bit pointers.
            for(int i=0; i < entriesread; i++)
            {
              SERVER_INFO_101 sv101 = (SERVER_INFO_101)Marshal.PtrToStructure(
                new IntPtr(buffer.ToInt64() + offset), typeof(SERVER_INFO_101));
              result[i] = new ServerInfo(sv101);
              offset += Marshal.SizeOf(typeof(SERVER_INFO_101));
            }
          }
          else
          {
            result = new ServerInfo[0];
          }
        }
        else
        {
          result = null;
        }

        // The buffer is freed whenever the API set it, even when zero entries were read. This
        // happens only after every record has been copied into managed ServerInfo objects.
        if(buffer != IntPtr.Zero)
        {
          NetApiBufferFree(buffer);
        }

        // Array.Sort calls CompareTo, so servers come back ordered by name ignoring case.
        if( result != null )
          Array.Sort(result);

        return result;
      }
      catch
      {
        return null;
      }
    }

    #endregion

    #region Public properties
    /// <summary>The operating system</summary>
    public int PlatformId{get{return platform_id;}}
    /// <summary>The name of serv</summary>
    public string Name{get{return name;}}
    /// <summary>Major version of serv</summary>
    public int VersionMajor{get{return version_major;}}
    /// <summary>Minor version of serv</summary>
    public int VersionMinor{get{return version_minor;}}
    /// <summary>Query flags (mask) with this property to
    /// determine serv capabilities</summary>
    public ServerType Type{get{return type;}}
    /// <summary>Description of serv</summary>
    public string Comment{get{return comment;}}
    #endregion

    #region Public methods

    /// <summary>
    /// Both overloads return FindServers limited to the SQLSERVER type bit.
    /// </summary>
    public static ServerInfo[] FindSqlServers()
    {
      return FindSqlServers(true);
    }
    public static ServerInfo[] FindSqlServers(bool findDescription)
    {
      try
      {
        return FindServers(ServerType.SQLSERVER);
      }
      catch
      {
        return FindServers(ServerType.SQLSERVER);
      }
    }

    /// <summary>
    /// Returns one server's level-101 record, or null if the call returns nonzero, gives no buffer,
    /// or throws. An empty name is passed as a null pointer, and any returned buffer is freed
    /// whatever the result code.
    /// </summary>
    public static ServerInfo GetServerInfo(string server)
    {
      ServerInfo si = null;

      try
      {
        IntPtr buffer;
        int napiret = NetServerGetInfo(server==string.Empty?IntPtr.Zero:Marshal.StringToBSTR(server), 101, out buffer);
        if( napiret == 0 && buffer != IntPtr.Zero)
        {
          SERVER_INFO_101 sv101 = (SERVER_INFO_101)Marshal.PtrToStructure(buffer, typeof(SERVER_INFO_101));
          si = new ServerInfo(sv101);
        }
        if(buffer != IntPtr.Zero)
        {
          NetApiBufferFree(buffer);
        }
      }
      catch
      {
        si = null;
      }

      return si;
    }

    /// <summary>
    /// Each subkey name under the registered-servers key of the current user is one group; any
    /// exception gives an empty array.
    /// </summary>
    public static string[] GetRegisteredGroups()
    {
      try
      {
        return RegistryHelper.GetSubKeyNames(@"HKEY_CURRENT_USER\Software\Microsoft\Microsoft SQL Server\80\Tools\SQLEW\Registered Servers X" );
      }
      catch
      {
        return new string[]{};
      }
    }

	/// <summary>
	/// Merges the servers of every group into one sorted list without duplicates. The duplicate
	/// check lowercases both names and keeps the first spelling seen, so groups holding "Srv1" and
	/// then "SRV1" yield only "Srv1". Each check scans the names collected so far. Any exception
	/// returns an empty array instead of a partial list.
	/// </summary>
	public static string[] GetRegisteredServers()
	{
		try{
			ArrayList alServers = new ArrayList();
			string[] asGroups = ServerInfo.GetRegisteredGroups();
			foreach (string sGroup in asGroups){
				string[] asGroupServers = ServerInfo.GetRegisteredServers(sGroup);
				foreach (string sGroupServer in asGroupServers){
					bool bFound = false;
					foreach (string sServer in alServers)
						if (sServer.ToLower() == sGroupServer.ToLower()){
							bFound = true;
							break;
						}
					if (!bFound)
						alServers.Add(sGroupServer);
				}
			}
			alServers.Sort();
			return (string[])alServers.ToArray(typeof(string));
		}catch{
			return new string[]{};
		}
	}

    public static string[] GetRegisteredServers(string groupName)
    {
      try
      {
        // Servers are the value names, not subkeys, under the group's subkey; groupName is
        // appended to the key path as given.
        return RegistryHelper.GetValueNames(@"HKEY_CURRENT_USER\Software\Microsoft\Microsoft SQL Server\80\Tools\SQLEW\Registered Servers X\" + groupName);
      }
      catch
      {
        return new string[]{};
      }
    }
    #endregion

    #region Private methods

    /// <summary>
    /// Copies every field of the record; sv101_type is cast to ServerType so callers can test it
    /// with flag masks.
    /// </summary>
    private ServerInfo(SERVER_INFO_101 info)
    {
      platform_id = info.sv101_platform_id;
      name = info.sv101_name;
      version_major = info.sv101_version_major;
      version_minor = info.sv101_version_minor;
      type = (ServerType) info.sv101_type;
      comment = info.sv101_comment;
    }

    #endregion

    /// <summary>
    /// Compares names only, ignoring case. It relies on obj being a ServerInfo, which holds when
    /// Array.Sort compares elements of the ServerInfo array in FindServers.
    /// </summary>
    public int CompareTo(object obj)
    {
      return string.Compare(Name, (obj as ServerInfo).Name, true);
    } 
  }
}
