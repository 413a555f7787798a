/*
 * Defines the enumerations used by browsable objects and their collections, most of them bit flags
 * where each named value is a single power of two and values are combined with OR.
 */
using System;


namespace Quest.Compare.Server.MSSQL.PL.Enumerators
{
	public enum BrowsableObjectIcons
	{
		Unknown = 0,
		Properties = 1,
		Property = 2,
		Server = 3,
		LocalPackages = 4,
		MetaPackages = 5,
		Package = 6,
		Step = 7,
		Task = 8,
		Connection = 9,
		User = 10,
		Role = 11,
		Operator = 12,
		Job = 13,
		Schedule = 14,
		Alert = 15,
		Configuration = 16,
		LinkedServer = 17,
		SqlServerAgent = 18,
		Database = 19,
		Message = 20,
		Category = 21,
		Application = 22,
		Credential = 23,
		DatabaseMail = 24,
		Endpoint = 25,
		NotificationService = 26,
		Principal = 27,
		Proxy = 28,
		Subscriber = 29,
		Trigger = 30
	}

	public enum CheckState4
	{
		Uncheckable = 0,
		Checked = 1,
		Unchecked = 2,
		Indeterminate = 3
	}

	[Flags]
	public enum CompareResult
	{
		Unknown = 0,
		NonComparable = 1,
		Error = 2,
		Identical = 4,
		Different = 8,
		Missing = 16,
		Addition = 32,
		/// <summary>
		/// All is the OR of the six bits 1 to 32 (1+2+4+8+16+32 = 63); Unknown is zero and so is
		/// never a settable flag.
		/// </summary>
		All = 63
	}

	[Flags]
	public enum ObjectAction
	{
		None = 0,
		Refresh = 1,
		OpenWithPassword = 2,
		Open = 4,
		Save = 8
	}

	public enum ObjectState
	{
		Success = 0,
		Inform = 1,
		Warning = 2,
		Error = 3
	}

	[Flags]
	public enum PropertyType
	{
		Empty = 0,
		NonProperty = 1,
		Regular = 2,
		Information = 4,
		Identifier = 8,
		CreateModifyDate = 16,
		Creator = 32,
		Activity = 64,
		Version = 128,
		/// <summary>
		/// 255 covers all eight bits from 1 through 128.
		/// </summary>
		All = 255
	}

	[Flags]
	public enum RegistrationType
	{
		Unknown = 0,
		Configuration = 1,
		MetaData = 2,
		LocalPackages = 4,
		Logins = 8,
		ServerRoles = 16,
		LinkedServers = 32,
		RemoteServers = 64,
		SqlServerAgent = 128,
		Operators = 256,
		Jobs = 512,
		Alerts = 1024,
		Databases = 2048,
		Messages = 4096,
		Categories = 8192,
		Credentials = 16384,
		NotificationServices = 32768,
		Triggers = 65536,
		Endpoints = 131072,
		Proxies = 262144,
		DatabaseMail = 524288,
		Schedules = 1048576,
		/// <summary>
		/// 2097151 is 2^21 - 1, the OR of all twenty-one bits from Configuration (1) to Schedules
		/// (1048576).
		/// </summary>
		All = 2097151
	}

	[Flags]
	public enum SyncOptions
	{
		Empty = 0,
		GenerateDescriptiveHeaders = 1,
		GenerateDropHeaders = 2,
		CreateDependenceObjects = 4,
		/// <summary>
		/// All is 7 and covers only the first three options, so CompareDepends (8) and
		/// DropAndCreateObject (16) are left out of any test against All.
		/// </summary>
		All = 7,
		CompareDepends = 8,
		DropAndCreateObject = 16
	}

	[Flags]
	public enum SyncType
	{
		None = 0,
		Create = 1,
		Alter = 2,
		Drop = 4,
		All = 7
	}

	public enum ViewerType
	{
		Default = 0,
		TextViewer = 1,
		SqlViewer = 2,
		VBScriptViewer = 3,
		JScriptViewer = 4,
		CSharpViewer = 5
	}
}
