/*
 * Names SQL Server object kinds, mostly as singular and plural pairs. Values are implicit and
 * count up from Unknown = 0 (Database 1, Databases 2), so inserting a member renumbers every later
 * one.
 */
using System;


namespace Quest.DBAdmin.Common.Repository
{
	public enum MSSQLObject
	{
		Unknown = 0,
		Database,
		Databases,
		User,
		Users,
		Role,
		Roles,
		Schema,
		Schemas,
		Table,
		Tables,
		StoredProcedure,
		StoredProcedures,
		UserDefinedFunction,
		UserDefinedFunctions,
		UserDefinedDatatype,
		UserDefinedDatatypes,
		View,
		Views,
		Rule,
		Rules,
		Default,
		Defaults,
		Column,
		Columns,
		Parameter,
		Index,
		Indexes,
		Constraint,
		Constraints,
		DRIDefault,
		DRIDefaults,
		Key,
		Keys,
		Check,
		Checks,
		Trigger,
		Triggers,
		GrantHolder,
		GrantHolders,
		Grant,
		Grants,
		Statistic,
		Statistics,
		ExtendedProperty,
		ExtendedProperties
	}
}
