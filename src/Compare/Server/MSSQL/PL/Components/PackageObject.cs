/*
 * Presents a DTS package as a browsable group whose children mirror the package's properties,
 * global variables, connections, tasks and steps. Refresh hands reloading to the MasterObject, and
 * OpenWithPassword first passes the password to the Server. Open clears the children and rebuilds
 * them through LoadChilds. While HasPackageError is set, each section group is still created but
 * is marked with the error instead of being filled. loadProperties copies DTS or OLE DB properties
 * into items, and setViewerType chooses how script and SQL text are shown.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Specialized;

using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.PL.Interfaces;
using Quest.Compare.Server.MSSQL.PL.Enumerators;

using DTS;


namespace Quest.Compare.Server.MSSQL.PL.Components
{
	[Serializable]
	public class PackageObject : GroupObject
	{
		#region Variables
		/// <summary>
		/// The package and its info are excluded from serialization, so a deserialized instance has
		/// both as null, and LoadChilds adds nothing until they are set again.
		/// </summary>
		[NonSerialized]
		private Package2 m_package;
		[NonSerialized]
		private PackageInfo m_packageInfo;

		/// <summary>
		/// Package-level load error state, separate from the node's own HasError; LoadChilds copies
		/// it onto every section group.
		/// </summary>
		private bool m_packageError = false;
		private string m_packageErrorText = string.Empty;
		#endregion


		public PackageObject(GroupObject parent, string name)
			: base(parent, name)
		{
			IconType = BrowsableObjectIcons.Package;
			CanCheck = true;
			Type = "Package";
			IsServerObject = true;
			Actions = ObjectAction.Refresh | ObjectAction.OpenWithPassword;
		}

		#region Properties
		public Package2 Package
		{
			get { return m_package; }
			set { m_package = value; }
		}

		public PackageInfo PackageInfo
		{
			get { return m_packageInfo; }
			set { m_packageInfo = value; }
		}

		public bool HasPackageError
		{
			get { return m_packageError; }
			// Clearing the flag also clears the text, so a stale message cannot outlive a later
			// successful load.
			set 
			{
				m_packageError = value;
				if (!m_packageError)
				{
					m_packageErrorText = string.Empty;
				}
			}
		}

		public string PackageErrorText
		{
			get { return m_packageErrorText; }
			// The text is stored only while HasPackageError is true, so the flag must be set
			// before the text or the text is dropped.
			set
			{
				if (m_packageError)
				{
					m_packageErrorText = value;
				}
			}
		}

		#endregion

		#region Functions

		public override bool ValidateAction(ObjectAction action)
		{
			if(!base.ValidateAction(action))
			{
				return false;
			}

			// Opening with a password is offered only for encrypted packages; every other action
			// passes once the base allows it.
			if(action == ObjectAction.OpenWithPassword)
			{
				return IsEncrypt;
			}

			return true;
		}

		/// <summary>
		/// The password goes to the server object before Refresh so the reload can use it.
		/// OpenChilds is not used, and without a Server nothing happens.
		/// </summary>
		public override void OpenWithPassword(bool OpenChilds, string password)
		{
			if (Server != null)
			{
				Server.SetPassword(this, password);
				Refresh();
			}
		}
		
		public override void Refresh()
		{
			// Reloading is delegated to the master object, and any exception is kept on HasError
			// and ErrorText rather than thrown. With no master, this does nothing.
			if (MasterObject != null)
			{
				try
				{
					MasterObject.Refresh(this);
				}
				catch (Exception ex)
				{
					HasError = true;
					ErrorText = ex.Message;
				}
			}
		}

		public override void Open(bool OpenChilds)
		{
			try
			{
				base.Open(OpenChilds);

				// Existing children are dropped before reloading so that a repeated Open does not
				// duplicate them.
				if (this.ChildObjects != null)
					this.ChildObjects.Clear();

				LoadChilds(OpenChilds);
				HasError = false;
			}
			catch (Exception ex)
			{
				// On failure the node is closed and carries the message, so the caller sees an
				// error node instead of an exception.
				Settings.LoggerWrite(ex.Message, SeverityLevels.Error);
				this.Close();
				HasError = true;
				ErrorText = ex.Message;
			}
		}

		protected virtual void LoadChilds(bool openChilds)
		{
			if (Package != null)
			{
				#region Properties
				GroupObject pckgProps = new GroupObject(this, "Properties");
				pckgProps.Caption = "Properties";
				pckgProps.IconType = BrowsableObjectIcons.Properties;
				ChildObjects.Add(pckgProps);

				if (HasPackageError)
				{
					pckgProps.HasError = true;
					pckgProps.ErrorText = PackageErrorText;
				}
				else
				{
					loadProperties(pckgProps, Package.Properties);
				}

				// Roles are assigned by lowercase name after loading, so properties the package
				// lacks are simply not matched. During a package error the group is empty and the
				// loop does nothing.
				foreach (BrowsableObjectBase obj in pckgProps.ChildObjects)
				{
					switch (obj.Name.ToLower())
					{
						case ("packageid"):
							{
								obj.PropertyType = PropertyType.Identifier;
								break;
							}

						case ("versionid"):
							{
								obj.PropertyType = PropertyType.Version;
								break;
							}

						case ("creatorname"):
						case ("creatorcomputername"):
							{
								obj.PropertyType = PropertyType.Creator;
								break;
							}

						case ("creationdate"):
							{
								obj.PropertyType = PropertyType.CreateModifyDate;
								break;
							}
					}
				}
				#endregion

				#region GlobalVariables
				GroupObject globalvarsObjects = new GroupObject(this, "GlobalVariables");
				globalvarsObjects.Caption = "Global Variables";
				globalvarsObjects.IconType = BrowsableObjectIcons.Properties;
				ChildObjects.Add(globalvarsObjects);

				if (HasPackageError)
				{
					globalvarsObjects.HasError = true;
					globalvarsObjects.ErrorText = PackageErrorText;
				}
				else
				{
					int cnt = Package.GlobalVariables.Count;
					// The DTS collections here are read with indexes from 1 to Count inclusive.
					for (int i = 1; i <= cnt; i++)
					{
						GlobalVariable globalVar = Package.GlobalVariables.Item((i));
						GroupObject globalVarObject = new GroupObject(globalvarsObjects, globalVar.Name);
						globalVarObject.Caption = globalVar.Name;
						globalVarObject.IconType = BrowsableObjectIcons.Property;
						globalvarsObjects.ChildObjects.Add(globalVarObject);

						loadProperties(globalVarObject, globalVar.Properties);
					}
				}
				#endregion

				#region Connections
				//for update property values
				ListDictionary connIDNames = new ListDictionary();
				// connIDNames maps each connection ID to its name while connections load.
				// connUpdateProps collects the task items that briefly hold a raw connection ID,
				// and these are rewritten to names after the steps load.
				ArrayList connUpdateProps = new ArrayList();


				GroupObject pckgConns = new GroupObject(this, "Connections");
				pckgConns.Caption = "Connections";
				pckgConns.IconType = BrowsableObjectIcons.Connection;
				ChildObjects.Add(pckgConns);

				if (HasPackageError)
				{
					pckgConns.HasError = true;
					pckgConns.ErrorText = PackageErrorText;
				}
				else
				{
					int cnt = Package.Connections.Count;
					for (int i = 1; i <= cnt; i++)
					{
						Connection conn = Package.Connections.Item((i));
						GroupObject connObject = new GroupObject(pckgConns, conn.Name);
						connObject.Caption = conn.Name;
						connObject.IconType = BrowsableObjectIcons.Connection;
						pckgConns.ChildObjects.Add(connObject);
						// Recorded for the later ID-to-name rewrite; a second connection with the
						// same ID overwrites the name.
						connIDNames[conn.ID] = conn.Name;

						GroupObject connPropsObject = new GroupObject(connObject, "ConnectionProperties");
						connPropsObject.Caption = "Connection Properties";
						connPropsObject.IconType = BrowsableObjectIcons.Properties;
						connObject.ChildObjects.Add(connPropsObject);
						loadProperties(connPropsObject, conn.ConnectionProperties);

						// Connection-level properties go directly under the connection node,
						// beside the Connection Properties group, which the loop below leaves
						// unmatched.
						loadProperties(connObject, conn.Properties);

						foreach (BrowsableObjectBase obj in connObject.ChildObjects)
						{
							switch (obj.Name.ToLower())
							{
								case ("id"):
									{
										obj.PropertyType = PropertyType.Identifier;
										break;
									}

								case ("connected"):
								case ("inuse"):
								case ("intransaction"):
								case ("lastownertaskname"):
									{
										obj.PropertyType = PropertyType.Activity;
										break;
									}
							}
						}
					}
				}
				#endregion

				#region Tasks

				GroupObject pckgTasks = new GroupObject(this, "Tasks");
				pckgTasks.Caption = "Tasks";
				pckgTasks.IconType = BrowsableObjectIcons.Task;
				ChildObjects.Add(pckgTasks);

				if (HasPackageError)
				{
					pckgTasks.HasError = true;
					pckgTasks.ErrorText = PackageErrorText;
				}
				else
				{
					int cnt = Package.Tasks.Count;
					for (int i = 1; i <= cnt; i++)
					{
						Task task = Package.Tasks.Item((i));
						GroupObject taskObject = new GroupObject(pckgTasks, task.Name);
						taskObject.Caption = task.Name;
						taskObject.IconType = BrowsableObjectIcons.Task;
						pckgTasks.ChildObjects.Add(taskObject);

						GroupObject taskPropsObject = new GroupObject(taskObject, "CustomTask");
						taskPropsObject.Caption = "CustomTask";
						taskPropsObject.IconType = BrowsableObjectIcons.Task;
						taskObject.ChildObjects.Add(taskPropsObject);

						// If reading the custom task's properties throws, the subgroup is closed
						// and the rest of the task still loads.
						try
						{
							loadProperties(taskPropsObject, task.CustomTask.Properties);
						}
						catch
						{
							taskPropsObject.Close();
						}
						taskObject.AddChildProperty("CustomTaskID", "CustomTaskID", task.CustomTaskID);

						loadProperties(taskObject, task.Properties);
						
						// An index loop is used because items are inserted during the scan. Each
						// connection ID item gets a name item right after it, and c++ skips that
						// new item. For example, ConnectionID at index 3 gets ConnectionName at
						// index 4, and the scan resumes at index 5.
						for (int c = 0; c < taskObject.ChildObjects.Count; c++)
						{
							BrowsableObjectBase obj = taskObject.ChildObjects[c] as BrowsableObjectBase;
							switch (obj.Name.ToLower())
							{
								case ("connectionid"):
									{
										obj.PropertyType = PropertyType.Identifier;
										GroupItemObject tmpObj = new GroupItemObject(taskObject, "ConnectionName");
										// For now the new item holds the raw ID value rather than
										// a PropertyValue; the loop after the steps swaps it for
										// the connection name.
										tmpObj.ItemData = (obj.ItemData as PropertyValue).Value;
										taskObject.ChildObjects.Insert(c + 1, tmpObj);
										c++;
										connUpdateProps.Add(tmpObj);
										break;
									}

								case ("sourceconnectionid"):
									{
										obj.PropertyType = PropertyType.Identifier;
										GroupItemObject tmpObj = new GroupItemObject(taskObject, "SourceConnectionName");
										tmpObj.ItemData = (obj.ItemData as PropertyValue).Value;
										taskObject.ChildObjects.Insert(c + 1, tmpObj);
										c++;
										connUpdateProps.Add(tmpObj);
										break;

									}

								case ("destinationconnectionid"):
									{
										obj.PropertyType = PropertyType.Identifier;
										GroupItemObject tmpObj = new GroupItemObject(taskObject, "DestinationConnectionName");
										tmpObj.ItemData = (obj.ItemData as PropertyValue).Value;
										taskObject.ChildObjects.Insert(c + 1, tmpObj);
										c++;
										connUpdateProps.Add(tmpObj);
										break;
									}
							}
						}
					}
				}
				#endregion

				#region Steps
				GroupObject pckgSteps = new GroupObject(this, "Steps");
				pckgSteps.Caption = "Steps";
				pckgSteps.IconType = BrowsableObjectIcons.Step;
				ChildObjects.Add(pckgSteps);

				if (HasPackageError)
				{
					pckgSteps.HasError = true;
					pckgSteps.ErrorText = PackageErrorText;
				}
				else
				{
					int cnt = Package.Steps.Count;
					for (int i = 1; i <= cnt; i++)
					{
						Step step = Package.Steps.Item((i));
						GroupObject stepObject = new GroupObject(pckgSteps, step.Name);
						stepObject.Caption = step.Name;
						stepObject.IconType = BrowsableObjectIcons.Step;
						pckgSteps.ChildObjects.Add(stepObject);

						GroupObject stepPCObject = new GroupObject(stepObject, "PrecedenceConstraints");
						stepPCObject.Caption = "PrecedenceConstraints";
						stepPCObject.IconType = BrowsableObjectIcons.Properties;
						stepObject.ChildObjects.Add(stepPCObject);

						int cntpc = step.PrecedenceConstraints.Count;
						for (int pc = 1; pc <= cntpc; pc++)
						{
							PrecedenceConstraint prcc = step.PrecedenceConstraints.Item(pc);
							// Each constraint node is named after the step the constraint refers
							// to.
							GroupObject prccObj = new GroupObject(stepPCObject, prcc.StepName);
							prccObj.Caption = prcc.StepName;
							prccObj.IconType = BrowsableObjectIcons.Properties;
							loadProperties(prccObj, prcc.Properties);
							stepPCObject.ChildObjects.Add(prccObj);
						}

						loadProperties(stepObject, step.Properties);

						foreach (BrowsableObjectBase obj in stepObject.ChildObjects)
						{
							switch (obj.Name.ToLower())
							{
								case ("executionstatus"):
								case ("executionresult"):
								case ("executiontime"):
								case ("starttime"):
								case ("finishtime"):
								case ("ispackagedsorowset"):
									{
										obj.PropertyType = PropertyType.Activity;
										break;
									}
							}
						}
					}

					// This runs only after the connections have filled connIDNames. An ID with no
					// matching connection looks up to null in the ListDictionary and becomes a
					// PropertyValue wrapping null.
					foreach (GroupItemObject obj in connUpdateProps)
					{
						obj.ItemData = new PropertyValue(connIDNames[obj.ItemData]);
					}
				}
				#endregion
			}

			// PackageInfo items are added at the top level even when Package is null, so a node
			// can show summary data without the full package.
			if (PackageInfo != null)
			{
				AddChildProperty("Name", "Name", PackageInfo.Name);
				AddChildProperty("Description", "Description", PackageInfo.Description);
				AddChildProperty("CreationDate", "CreationDate", PackageInfo.CreationDate, null, PropertyType.CreateModifyDate);
				AddChildProperty("Owner", "Owner", PackageInfo.Owner, null, PropertyType.Creator);
				AddChildProperty("PackageDataSize", "PackageDataSize", PackageInfo.PackageDataSize);
				AddChildProperty("PackageID", "PackageID", PackageInfo.PackageID, null, PropertyType.Identifier);
				AddChildProperty("PackageType", "PackageType", PackageInfo.PackageType);
				AddChildProperty("VersionID", "VersionID", PackageInfo.VersionID, null, PropertyType.Version);
			}
		}

		/// <summary>
		/// Copies each property into a child item and silently skips any whose access throws. A
		/// value that cannot be read is stored as null. A Name property with an empty or null value
		/// takes the parent node's name instead.
		/// </summary>
		private void loadProperties(GroupObject parent, Properties props)
		{
			if (props == null)
			{
				return;
			}
			int cnt = props.Count;
			for (int i = 1; i <= cnt; i++)
			{
				try
				{
					Property prop = props.Item((i));
					string propName = prop.Name;
					object propValue;
					try
					{
						propValue = prop.Value;
					}
					catch
					{
						propValue = null;
					}
					if ((propName.ToLower() == "name") && (propValue == null || propValue.ToString() == string.Empty))
					{
						parent.AddChildProperty(propName, propName, parent.Name);
					}
					else
					{
						parent.AddChildProperty(propName, propName, propValue);
					}
				}
				catch { }
			}

			setViewerType(parent.ChildObjects);
		}

		/// <summary>
		/// Applies the same copy rules as the Properties overload to a connection's OLE DB
		/// properties.
		/// </summary>
		private void loadProperties(GroupObject parent, OleDBProperties props)
		{
			int cnt = props.Count;
			for (int i = 1; i <= cnt; i++)
			{
				try
				{
					OleDBProperty prop = props.Item((i));
					string propName = prop.Name;
					object propValue;
					try
					{
						propValue = prop.Value;
					}
					catch
					{
						propValue = null;
					}
					if ((propName.ToLower() == "name") && (propValue == null || propValue.ToString() == string.Empty))
					{
						parent.AddChildProperty(propName, propName, parent.Name);
					}
					else
					{
						parent.AddChildProperty(propName, propName, propValue);
					}
				}
				catch { }
			}

			setViewerType(parent.ChildObjects);
		}

		/// <summary>
		/// Lookups go by exact child name. The ScriptLanguage value is lowercased, trimmed and
		/// stripped of one pair of surrounding quotes, so "\"VBScript\"" selects the VBScript
		/// viewer. An unknown or missing language falls back to the text viewer.
		/// </summary>
		private void setViewerType(IBrowsableObjectCollection props)
		{
			GroupItemObject item;

			item = (GroupItemObject)props["ActiveXScript"];
			GroupItemObject lang = (GroupItemObject)props["ScriptLanguage"];
			if (item != null)
			{
				string langValue = string.Empty;
				if (lang != null)
				{
					langValue = lang.ItemData.ToString().ToLower().Trim();
				}

				// The length check leaves a lone quote character unchanged, since it both starts
				// and ends with a quote.
				if (langValue.StartsWith("\"") && langValue.EndsWith("\"") && langValue.Length >= 2)
				{
					langValue = langValue.Substring(1, langValue.Length - 2);
				}

				switch (langValue)
				{
					case ("vbscript"):
					case ("signedvbscript"):
						{
							item.ViewerType = ViewerType.VBScriptViewer;
							break;
						}
					case ("jscript"):
					case ("signedjavascript"):
						{
							item.ViewerType = ViewerType.JScriptViewer;
							break;
						}
					default:
						{
							item.ViewerType = ViewerType.TextViewer;
							break;
						}
				}
			}

			// SQLCommand and SQLStatement items get the SQL viewer whatever their value.
			item = (GroupItemObject)props["SQLCommand"];
			if (item != null)
			{
				item.ViewerType = ViewerType.SqlViewer;
			}

			item = (GroupItemObject)props["SQLStatement"];
			if (item != null)
			{
				item.ViewerType = ViewerType.SqlViewer;
			}
		}
		#endregion
	}
}
