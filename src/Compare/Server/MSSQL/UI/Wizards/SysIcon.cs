/*
 * Names the Windows stock icon identifiers by their Win32 IDI_ values.
 */
namespace Quest.Compare.Server.MSSQL.UI.Wizards
{
	public enum SysIcon
	{
		IDI_APPLICATION = 32512,
		IDI_ERROR = 32513,
		IDI_QUESTION = 32514,
		IDI_WARNING = 32515,
		IDI_INFORMATION = 32516,
		IDI_WINLOGO = 32517
	}
}
