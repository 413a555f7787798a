/*
 * Declares a callback that converts an object value into a string.
 */
namespace Quest.Compare.Server.MSSQL.PL.Components
{
	public delegate string PropertyFormatDelegate(object value);
}
