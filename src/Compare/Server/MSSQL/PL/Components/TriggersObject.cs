/*
 * Builds the browse tree of server-level triggers for a SQL Server connection and checks whether a
 * trigger can be created or altered on a target server. LoadChilds runs five catalog queries once
 * into DataTables. It then walks the triggers sorted by name and, for each one, filters the other
 * tables by object_id to attach events, definition, assembly details, dates, disabled state and an
 * execute-as principal name as child properties. A trigger with neither a definition nor an
 * assembly name is marked encrypted and cannot be checked. GetProperty derives CREATE and ALTER
 * text and a CLR flag from those stored properties, and TestCreate and TestAlter read the same
 * properties to report errors and warnings into a StateList.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Quest.DBAdmin.Common.Sys;
using ActiproSoftware.SyntaxEditor;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using Quest.Compare.Server.MSSQL.PL.Interfaces;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
    /// <summary>
    /// Folder node whose ChildObjects hold one GroupObject per server trigger, each carrying its
    /// properties as children.
    /// </summary>
    [Serializable]
	public class TriggersObject : MasterObjectBase
	{
		public TriggersObject(GroupObject parent, string name)
			: base(parent, name)
		{
			IconType = BrowsableObjectIcons.Trigger;
			Type = "Triggers";
			RegistrationType = RegistrationType.Triggers;
			ChildObjects.CaseSensitive = Server.CaseSensitive;
			ChildObjects.SortNeed = true;
			// Matches the version check at the top of LoadChilds, which loads nothing below
			// version 9.
			SupportFromVersion = 9;
		}

		protected override void LoadChilds(bool openChilds)
		{
			// Returns with ChildObjects untouched on older servers, because the Clear further down
			// is never reached.
			if (Server.Version < 9)
				return;

			Settings.LoggerWrite("Load Triggers", SeverityLevels.Information);

			// One command and one adapter serve all five queries. The adapter keeps this command
			// as its select command, so changing CommandText before each Fill runs the new query
			// into a new table.
			SqlCommand sqlCmd = Server.Connection.CreateCommand();
            // Only rows with parent_class 100 become triggers. The events, modules, assemblies and
            // principals loaded below are not filtered per trigger here; each is matched to a
            // trigger by object_id inside the loop.
            sqlCmd.CommandText = "SELECT * FROM msdb.sys.server_triggers WHERE parent_class=100";
			sqlCmd.CommandType = CommandType.Text;
			SqlDataAdapter sqlAdapter = new SqlDataAdapter(sqlCmd);
			DataTable triggersTable = new DataTable();
			sqlAdapter.Fill(triggersTable);

            sqlCmd.CommandText = "SELECT * FROM msdb.sys.server_trigger_events";
			sqlCmd.CommandType = CommandType.Text;
			DataTable eventsTable = new DataTable();
			sqlAdapter.Fill(eventsTable);

            sqlCmd.CommandText = "SELECT * FROM msdb.sys.server_sql_modules";
			sqlCmd.CommandType = CommandType.Text;
			DataTable sqlTable = new DataTable();
			sqlAdapter.Fill(sqlTable);

			sqlCmd.CommandText =
"SELECT     am.object_id,            am.assembly_class,            am.assembly_method,            am.execute_as_principal_id,            aa.name AS assembly_name FROM       msdb.sys.server_assembly_modules AS am INNER JOIN            sys.assemblies AS aa ON (aa.assembly_id = am.assembly_id)";
			sqlCmd.CommandType = CommandType.Text;
			DataTable assemblyTable = new DataTable();
			sqlAdapter.Fill(assemblyTable);

            // Loads only the principals that some module uses as execute-as, giving the id-to-name
            // map used when the ExecuteAs property is set.
            sqlCmd.CommandText = "SELECT principal_id, name FROM   msdb.sys.server_principals WHERE  principal_id in (select execute_as_principal_id from sys.server_sql_modules)    OR  principal_id in (select execute_as_principal_id from sys.server_assembly_modules)";
			sqlCmd.CommandType = CommandType.Text;
			DataTable executeAsTable = new DataTable();
			sqlAdapter.Fill(executeAsTable);

			// Clearing before the loop makes a reload replace the previous children instead of
			// appending duplicates.
			ChildObjects.Clear();
			// Sorting the default view makes the children appear in trigger-name order.
			triggersTable.DefaultView.Sort = "name";
			foreach (DataRowView row in triggersTable.DefaultView)
			{
				string name = row["name"].ToString().Trim();
				int triggerId = Convert.ToInt32(row["object_id"]);
				GroupObject triggerObj = new GroupObject(this, name);
				triggerObj.Type = "Trigger";
				triggerObj.Caption = name;
				triggerObj.IconType = BrowsableObjectIcons.Trigger;
				triggerObj.IsServerObject = true;
				triggerObj.CanCheck = true;
				ChildObjects.Add(triggerObj);
				// Zero means no execute-as principal. The module row and the assembly row below
				// may overwrite it, and the assembly row wins when both carry one.
				int executeAs = 0;

				GroupObject eventsObj = new GroupObject(triggerObj, "Events");
				eventsObj.IconType = BrowsableObjectIcons.Properties;
				// A row filter such as object_id=1234 selects this trigger's event rows. The
				// Events folder is added even when no rows match.
				DataView eventsView = new DataView(eventsTable, "object_id=" + triggerId, "", DataViewRowState.CurrentRows);
				foreach (DataRowView eventRow in eventsView)
				{
					string eventName = eventRow["type_desc"].ToString().Trim();
					GroupObject eventObject = new GroupObject(eventsObj, eventName);
					eventObject.IconType = BrowsableObjectIcons.Properties;
					eventObject.ItemData = eventName;
					eventObject.AddChildProperty1("is_first", "IsFirst", eventRow, getBoolString);
					eventObject.AddChildProperty1("is_last", "IsLast", eventRow, getBoolString);
					eventsObj.ChildObjects.Add(eventObject);
				}
				triggerObj.ChildObjects.Add(eventsObj);

                triggerObj.AddChildProperty1("type_desc", "Type", row);

				// Only the first matching module row is used, because the loop breaks after one
				// pass. With no row, Definition is still added as DBNull, so every trigger ends up
				// with the same set of properties.
				DataView propertiesView = new DataView(sqlTable, "object_id=" + triggerId, "", DataViewRowState.CurrentRows);
				if (propertiesView.Count > 0)
				{
					foreach (DataRowView propertyRow in propertiesView)
					{
						GroupItemObject definitionItem = triggerObj.AddChildProperty1("definition", "Definition", propertyRow);
						definitionItem.ViewerType = ViewerType.SqlViewer;
						// A null execute_as_principal_id leaves executeAs at its current value.
						if (!propertyRow.Row.IsNull("execute_as_principal_id"))
							executeAs = Convert.ToInt32(propertyRow["execute_as_principal_id"]);
						break;
					}
				}
				else
				{
					GroupItemObject definitionItem = triggerObj.AddChildProperty("definition", "Definition", DBNull.Value);
					definitionItem.ViewerType = ViewerType.SqlViewer;
				}

				// Follows the same pattern as the definition: the first matching assembly row is
				// used, otherwise the three assembly properties are added as DBNull.
				DataView assemblyView = new DataView(assemblyTable, "object_id=" + triggerId, "", DataViewRowState.CurrentRows);
				if (assemblyView.Count > 0)
				{
					foreach (DataRowView assemblyRow in assemblyView)
					{
						triggerObj.AddChildProperty1("assembly_name", "AssemblyName", assemblyRow);
						triggerObj.AddChildProperty1("assembly_class", "AssemblyClass", assemblyRow);
						triggerObj.AddChildProperty1("assembly_method", "AssemblyMethod", assemblyRow);
						if (!assemblyRow.Row.IsNull("execute_as_principal_id"))
							executeAs = Convert.ToInt32(assemblyRow["execute_as_principal_id"]);
						break;
					}
				}
				else
				{
					triggerObj.AddChildProperty("assembly_name", "AssemblyName", DBNull.Value);
					triggerObj.AddChildProperty("assembly_class", "AssemblyClass", DBNull.Value);
					triggerObj.AddChildProperty("assembly_method", "AssemblyMethod", DBNull.Value);
				}

                // Dates are tagged CreateModifyDate, which is one of the property types in
                // ProjectSettings' default ignore set.
                triggerObj.AddChildProperty1("create_date", "Create Date",row, null, PropertyType.CreateModifyDate);
                triggerObj.AddChildProperty1("modify_date", "Modify Date", row, null, PropertyType.CreateModifyDate);
                triggerObj.AddChildProperty1("is_disabled", "Disabled", row, getBoolString);

				// The principal id is resolved to a name, so ExecuteAs holds a login name. It
				// holds DBNull when the id is 0 or has no row in executeAsTable. TestCreate and
				// TestAlter look that name up among the target's logins.
				if (executeAs > 0)
				{
					DataView principalsView = new DataView(executeAsTable, "principal_id=" + executeAs, "", DataViewRowState.CurrentRows);
					if (principalsView.Count > 0)
						triggerObj.AddChildProperty("execute_as_principal_id", "ExecuteAs", principalsView[0]["name"].ToString(), null, PropertyType.Creator);
					else
						triggerObj.AddChildProperty("execute_as_principal_id", "ExecuteAs", DBNull.Value, null, PropertyType.Creator);
				}
				else
					triggerObj.AddChildProperty("execute_as_principal_id", "ExecuteAs", DBNull.Value, null, PropertyType.Creator);


				// Encryption is inferred: a trigger whose assembly name and definition both read
				// as empty strings is treated as encrypted. It is made uncheckable, given a
				// warning, and has is_encoded set for later lookups.
				if ((GetPropertyValue(triggerObj, "assembly_name") == string.Empty) && (GetPropertyValue(triggerObj, "definition") == string.Empty))
				{
					triggerObj.IsEncrypt = true;
					triggerObj.CanCheck = false;
					triggerObj.HasWarnings = true;
					triggerObj.Warnings.Add("The trigger is encrypted");
					triggerObj.SetProperty("is_encoded", true);
				}
				else
					triggerObj.SetProperty("is_encoded", false);
			}
		}
		/// <summary>
		/// Handles three pseudo-properties, matched case-insensitively, and defers every other name
		/// to the base class. "alter" replaces the first six characters of the definition with
		/// ALTER, so text beginning "CREATE TRIGGER" becomes "ALTER TRIGGER"; the definition must
		/// therefore be at least six characters long. "create" returns the definition as stored,
		/// and "is_clr" is true when an assembly name is present.
		/// </summary>
		public override object GetProperty(GroupObject child, string propertyName)
		{
			if (propertyName.ToLower() == "alter")
			{
				string createText = GetPropertyValue(child, "definition");
				return createText.Remove(0, 6).Insert(0, "ALTER");
			}
			else if (propertyName.ToLower() == "create")
				return GetPropertyValue(child, "definition");
			else if (propertyName.ToLower() == "is_clr")
				return GetPropertyValue(child, "assembly_name") != string.Empty;
			else
				return base.GetProperty(child, propertyName);
		}

		/// <summary>
		/// Runs the base checks, then adds trigger-specific ones. For a CLR trigger, an assembly of
		/// the same name must exist in the target's configuration.assemblies folder, otherwise an
		/// error ends the test; a different clr_name, compared case-insensitively, only adds a
		/// warning. If either server lacks that folder, the assembly check is skipped. A non-CLR
		/// trigger with no definition fails as encrypted. Otherwise the execute-as login, when one
		/// is present, must exist under the target's logins.
		/// </summary>
		public override void TestCreate(
			ConsolidateObject[] syncList,
			ServerObject srcServer,
			ServerObject dstServer,
			IBrowsableObject newObject,
			StateList state)
		{
			base.TestCreate(syncList, srcServer, dstServer, newObject, state);
			if (GetPropertyValue(newObject, "assembly_name") != string.Empty)
			{
				string assemblyName = GetPropertyValue(newObject, "assembly_name");
				IBrowsableObject assembliesOfDstObject = dstServer.FindChild("configuration.assemblies");
				IBrowsableObject assembliesOfSrcObject = srcServer.FindChild("configuration.assemblies");
				if (assembliesOfDstObject != null && assembliesOfSrcObject != null)
				{
					IBrowsableObject dstAssObject = assembliesOfDstObject.ChildObjects[assemblyName];
					IBrowsableObject srcAssObject = assembliesOfSrcObject.ChildObjects[assemblyName];
					if (dstAssObject == null)
					{
						// Returning here skips the execute-as login check, so only the assembly
						// error is reported.
						state.AddStateInfo(ObjectState.Error, "Assembly '" + assemblyName + "' was not found on target server.");
						return;
					}
					else
					{
						if (srcAssObject != null && dstAssObject != null &&
							GetPropertyValue(srcAssObject, "clr_name").ToLower() != GetPropertyValue(dstAssObject, "clr_name").ToLower()
							)
						{
							state.AddStateInfo(ObjectState.Warning, "Assembly '" + assemblyName + "' has different version on target server.");
						}
					}
				}
			}
			else if (GetPropertyValue(newObject, "definition") == string.Empty)
			{
				state.AddStateInfo(ObjectState.Error, "Trigger encoded. Cannot create one on target server.");
				return;
			}
			// Holds the principal name stored by LoadChilds, or an empty string when no name was
			// found.
			string executeAsLoginName = GetPropertyValue(newObject, "execute_as_principal_id");
			if (executeAsLoginName != string.Empty)
			{
				// If the target has no logins folder, the login check is skipped rather than
				// failed.
				IBrowsableObject loginsFolder = dstServer.FindChild("logins");
				if (loginsFolder != null)
				{
					IBrowsableObject loginObject = loginsFolder.ChildObjects[executeAsLoginName];
					if (loginObject == null)
					{
						state.AddStateInfo(ObjectState.Error, "Login '" + executeAsLoginName + "' was not found on target server.");
					}
				}
			}

		}

		/// <summary>
		/// Runs the same checks as TestCreate, except that the assembly lookup happens only when
		/// the new assembly name differs from the old one, so an unchanged assembly is not
		/// rechecked.
		/// </summary>
		public override void TestAlter(
			ConsolidateObject[] syncList, 
			ServerObject srcServer, 
			ServerObject dstServer, 
			IBrowsableObject oldObject, 
			IBrowsableObject newObject, 
			StateList state)
		{
			base.TestAlter(syncList, srcServer, dstServer, oldObject, newObject, state);
			if (GetPropertyValue(newObject, "assembly_name") != string.Empty)
			{
				if (GetPropertyValue(newObject, "assembly_name") != GetPropertyValue(oldObject, "assembly_name"))
				{
					string assemblyName = GetPropertyValue(newObject, "assembly_name");
					IBrowsableObject assembliesOfDstObject = dstServer.FindChild("configuration.assemblies");
					IBrowsableObject assembliesOfSrcObject = srcServer.FindChild("configuration.assemblies");
					if (assembliesOfDstObject != null && assembliesOfSrcObject != null)
					{
						IBrowsableObject dstAssObject = assembliesOfDstObject.ChildObjects[assemblyName];
						IBrowsableObject srcAssObject = assembliesOfSrcObject.ChildObjects[assemblyName];
						if (dstAssObject == null)
						{
							state.AddStateInfo(ObjectState.Error, "Assembly '" + assemblyName + "' was not found on target server.");
							return;
						}
						else
						{
							if (srcAssObject != null && dstAssObject != null &&
								GetPropertyValue(srcAssObject, "clr_name").ToLower() != GetPropertyValue(dstAssObject, "clr_name").ToLower()
								)
							{
								state.AddStateInfo(ObjectState.Warning, "Assembly '" + assemblyName + "' has different version on target server.");
							}
						}
					}
				}
			}
			else if (GetPropertyValue(newObject, "definition") == string.Empty)
			{
				state.AddStateInfo(ObjectState.Error, "Trigger encoded. Cannot alter one on target server.");
				return;
			}
			string executeAsLoginName = GetPropertyValue(newObject, "execute_as_principal_id");
			if (executeAsLoginName != string.Empty)
			{
				IBrowsableObject loginsFolder = dstServer.FindChild("logins");
				if (loginsFolder != null)
				{
					IBrowsableObject loginObject = loginsFolder.ChildObjects[executeAsLoginName];
					if (loginObject == null)
					{
						state.AddStateInfo(ObjectState.Error, "Login '" + executeAsLoginName + "' was not found on target server.");
					}
				}
			}
		}
    }
}
