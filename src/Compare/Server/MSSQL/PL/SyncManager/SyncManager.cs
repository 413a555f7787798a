using System;
using System.Collections;
using System.Collections.Specialized;
using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.PL.Interfaces;
using Quest.Compare.Server.MSSQL.PL.Enumerators;

namespace Quest.Compare.Server.MSSQL.PL.SyncManager
{
	/// <summary>
	/// Generate sql scripts from database root.
	/// </summary>
	public class SyncManager
	{
        private static bool	s_previewMode		= false;
		public const	string PasswordHideString	= "<Input password here>";

		/// <summary>
		/// Create new instance of SyncManager.
		/// </summary>
		public SyncManager()
		{
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// Set preview mode for generate scripts.
		/// </summary>
		public static bool PreviewMode
		{
			get	{ return s_previewMode;	} 
			set	{ s_previewMode = value; }
		}

		//---------------------------------------------------------------------
		private static ListDictionary m_passwords = new ListDictionary();

		public static void PasswordsClear()
		{
			m_passwords.Clear();
		}

		public static string PasswordsShow(string value)
		{
			// Each registered GUID key is swapped back for its real password. The inner loop
			// repeats until no occurrence is left, so a key that appears several times is fully
			// restored.
			foreach(string key in m_passwords.Keys)
				while(value.IndexOf(key) >= 0)
					value = value.Replace(key, m_passwords[key].ToString());
			return value;
		}

		public static string PasswordsHide(string value)
		{
			// Every registered GUID key is replaced with PasswordHideString. Text that holds a
			// real password rather than its key is left as it is.
			foreach(string key in m_passwords.Keys)
				while(value.IndexOf(key) >= 0)
					value = value.Replace(key, PasswordHideString);
			return value;
		}

		/// <summary>
		/// The caller puts the returned GUID into script text in place of the password.
		/// PasswordsShow or PasswordsHide later resolves it. Each call adds a new entry, even for
		/// the same password, and the entries stay until PasswordsClear is called.
		/// </summary>
		public static string PasswordRegister(string password)
		{
			string id = System.Guid.NewGuid().ToString();
			m_passwords[id] = password;
			return id;
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// Test script can be create for object.
		/// </summary>
		/// <param name="obj">Object for operation.</param>
		public static bool CanCreate(IBrowsableObject obj)
		{
			// An object with no Type yields an empty name. In that case there is no template to
			// look for.
			string fileName = getCreateFileName(obj);
			if(fileName == string.Empty)
				return false;
			return FileCache.FileExists(fileName);
		}

		/// <summary>
		/// Test script can be alter for object.
		/// </summary>
		/// <param name="obj">Object for operation.</param>
		public static bool CanAlter(IBrowsableObject obj)
		{
			string fileName = getAlterFileName(obj);
			if(fileName == string.Empty)
				return false;
			return FileCache.FileExists(fileName);
		}

		/// <summary>
		/// Test script can be drop for object.
		/// </summary>
		/// <param name="obj">Object for operation.</param>
		public static bool CanDrop(IBrowsableObject obj)
		{
			string fileName = getDropFileName(obj);
			if(fileName == string.Empty)
				return false;
			return FileCache.FileExists(fileName);
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// Get syncronize type with compare result ConsolidateObject, validated with file system.
		/// </summary>
		/// <param name="obj">The objects for compare.</param>
		/// <param name="direction">The synchronize direction.</param>
		public static SyncType GetSyncronizeType(ConsolidateObject obj, SyncDirection direction)
		{
			return GetSyncronizeType(obj, direction, true);
		}

		/// <summary>
		/// Get syncronize type with compare result ConsolidateObject.
		/// </summary>
		/// <param name="obj">The objects for compare.</param>
		/// <param name="direction">The synchronize direction.</param>
		/// <param name="validate">Validate synchronize type with file system.</param>
		public static SyncType GetSyncronizeType(ConsolidateObject obj, SyncDirection direction, bool validate)
		{
			// result
			if(obj == null)
				return SyncType.None;
			var first = obj.FirstObject;
			var second = obj.SecondObject;
			if(first == null && second == null)
				return SyncType.None;
			if(validate && first != null && first.HasError)
				return SyncType.None;
			if(validate && second != null && second.HasError)
				return SyncType.None;

			// scripts
			if(direction == SyncDirection.Plan)
			{
				// Alter is checked first, so an object present on both sides never becomes a
				// Create or a Drop.
				if(first != null && second != null && (!validate || CanAlter(obj)))
					return SyncType.Alter;

				if(first != null && second == null && (!validate || CanCreate(obj)))
					return  SyncType.Create;

				if(first == null && second != null && (!validate || CanDrop(obj)))
					return SyncType.Drop;

				return SyncType.None;
			}
			else
			{
				if(first != null && second != null && (!validate || CanAlter(obj)))
					return SyncType.Alter;
				
				if(first == null && second != null && (!validate || CanCreate(obj)))
					return  SyncType.Create;

				if(first != null && second == null && (!validate || CanDrop(obj)))
					return SyncType.Drop;

				return SyncType.None;
			}
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// Get synchronize rollback type with compare result ConsolidateObject, validated with file system.
		/// </summary>
		/// <param name="obj">The objects for compare.</param>
		/// <param name="direction">The synchronize direction.</param>
		public static SyncType GetRollbackType(ConsolidateObject obj, SyncDirection direction)
		{
			return GetRollbackType(obj, direction, true);
		}

		/// <summary>
		/// Get synchronize rollback type with compare result ConsolidateObject.
		/// </summary>
		/// <param name="obj">The objects for compare.</param>
		/// <param name="direction">The synchronize direction.</param>
		/// <param name="validate">Validate synchronize type with file system.</param>
		public static SyncType GetRollbackType(ConsolidateObject obj, SyncDirection direction, bool validate)
		{
			// A rollback is the synchronize type computed for the opposite direction. For example,
			// a Create under Plan becomes a Drop under UAT.
			return GetSyncronizeType(obj, direction == SyncDirection.Plan ? SyncDirection.UAT : SyncDirection.Plan, validate);
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// Get synchronize script for example object.
		/// </summary>
		/// <param name="options">The synchronize options.</param>
		public static string GetExampleScript(SyncOptions options)
		{
			// Any failure while building the example, such as a missing Example.ts template, turns
			// into a SQL comment instead of an exception.
			try
			{
				var syncObject	 = new ConsolidateObject(null, "Example");
				syncObject.Caption	 = "ObjectName";
				syncObject.Type		 = "ObjectType";

				var builder = new ScriptBuilder();
				builder.IncludeComments = ((options & SyncOptions.GenerateDescriptiveHeaders) != 0);
				builder.AddTemplate(syncObject, getOptions(options), "Example.ts");
				return builder.Script;
			}
			catch
			{ return "-- Example is not available"; }
		}

		/// <summary>
		/// Get synchronize script for object.
		/// </summary>
		/// <param name="syncObject">The synchronize object.</param>
		/// <param name="options">The synchronize options.</param>
		public static string GetSyncronizeScript(SyncDirection direction, ConsolidateObject syncObject, SyncOptions options)
		{
			string fileName = string.Empty;
			// GetSyncronizeType is called with validation here. An object with errors, or with no
			// matching template, gives an empty script.
			switch(GetSyncronizeType(syncObject, direction))
			{
				case SyncType.Alter:	fileName = getAlterFileName(syncObject);  break;
				case SyncType.Create:	fileName = getCreateFileName(syncObject); break;
				case SyncType.Drop:		fileName = getDropFileName(syncObject);   break;
			}
			if(fileName == string.Empty || !FileCache.FileExists(fileName))
				return string.Empty;

			var builder = new ScriptBuilder();
			builder.Direction		= direction;
			builder.IncludeComments = ((options & SyncOptions.GenerateDescriptiveHeaders) != 0);
			builder.AddTemplate(syncObject, getOptions(options), fileName);
			return builder.Script;
		}
      
		/// <summary>
		/// Get synchronize script for rollback object.
		/// </summary>
		/// <param name="syncObject">The synchronize object.</param>
		/// <param name="options">The synchronize options.</param>
		public static string GetRollbackScript(SyncDirection direction, ConsolidateObject syncObject, SyncOptions options)
		{
			// Objects under a PackagesRepository master get an explanatory SQL comment instead of
			// a reverse script.
			if(syncObject.MasterObject != null && syncObject.MasterObject.Type == "PackagesRepository")
				return "-- Rollback script is not available for " + syncObject.MasterObject.Caption + ".";
			
			return GetSyncronizeScript(direction == SyncDirection.Plan ? SyncDirection.UAT : SyncDirection.Plan, syncObject, options);
		}

		/// <summary>
		/// Get synchronize start script.
		/// </summary>
		/// <param name="options">The synchronize options.</param>
		public static string GetStartScript(SyncOptions options)
		{
			try
			{
				var syncObject	 = new ConsolidateObject(null, "Start");
				syncObject.Caption	 = "Start";
				syncObject.Type		 = "Start";

				var builder = new ScriptBuilder();
				builder.IncludeComments = ((options & SyncOptions.GenerateDescriptiveHeaders) != 0);
				builder.AddTemplate(syncObject, getOptions(options), "Script.Start.ts");
				return builder.Script;
			}
			catch
			{ return string.Empty; }
		}

		/// <summary>
		/// Get synchronize stop script.
		/// </summary>
		/// <param name="options">The synchronize options.</param>
		public static string GetStopScript(SyncOptions options)
		{
			try
			{
				var syncObject	 = new ConsolidateObject(null, "Stop");
				syncObject.Caption	 = "Stop";
				syncObject.Type		 = "Stop";

				var builder = new ScriptBuilder();
				builder.IncludeComments = ((options & SyncOptions.GenerateDescriptiveHeaders) != 0);
				builder.AddTemplate(syncObject, getOptions(options), "Script.Stop.ts");
				return builder.Script;
			}
			catch
			{ return string.Empty; }
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// Get the objects to synchronize.
		/// </summary>
		/// <param name="direction">The synchronize direction.</param>
		/// <param name="root">Synchronize method root.</param>
		/// <param name="options">Synchronize objects option.</param>
		public static ConsolidateObject[] GetSynchronizeObjects(ConsolidateObject root, SyncDirection direction, SyncOptions options)
		{
			var objectList = new ArrayList();
			addSynchronizeObjects(objectList, root, direction, options);
			return (ConsolidateObject[])objectList.ToArray(typeof(ConsolidateObject));
		}

		/// <summary>
		/// Nodes without a ServerObject are only grouping nodes and are walked through. A real
		/// object is added only if it is checked, and in that case its own children are not
		/// visited.
		/// </summary>
		private static void addSynchronizeObjects(ArrayList objectList, ConsolidateObject root, SyncDirection direction, SyncOptions options)
		{
			if(root.ServerObject == null)
			{
				foreach(ConsolidateObject obj in root.ChildObjects)
					addSynchronizeObjects(objectList, obj, direction, options);
				return;
			}

			if(!root.Checked)
				return;

			addSynchronizeObject(objectList, root, direction, options);
		}

		private static void addSynchronizeObject(ArrayList objectList, ConsolidateObject root, SyncDirection direction, SyncOptions options)
		{
			// This guard stops repeat entries and ends recursion when dependences form a cycle.
			if(objectList.Contains(root))
				return;
			objectList.Add(root);

			// Validation is skipped here, so objects with errors are still collected.
			// ValidateToSynchronize reports them later.
			SyncType actionType = GetSyncronizeType(root, direction, false);

			// if create or alter then add dependence objects of script item
			if((options & SyncOptions.CompareDepends) > 0 && 
				(actionType == SyncType.Create || actionType == SyncType.Alter))
			{
				ConsolidateObject dependObject;
				DependenceInfo[] depends;
				if(direction == SyncDirection.Plan)
					depends = root.FirstObject.GetDependences();
				else
					depends = root.SecondObject.GetDependences();

				// Dependences that are still to be created are added before the object that needs
				// them, so their scripts run first. Only dependences that would be created and
				// that can be checked are pulled in.
				foreach(DependenceInfo depend in depends)
				{
					dependObject = (root.Root as ConsolidateObject).FindMember(depend.DependenceObject);
					if(dependObject != null && 
						GetSyncronizeType(dependObject, direction) == SyncType.Create && dependObject.CanCheck)
						addSynchronizeObject(objectList, dependObject, direction, options);
				}
			}

			// Add root element
			objectList.Remove(root);
			objectList.Add(root);
		}

		//---------------------------------------------------------------------
		/// <summary>
		/// Test syncronize object with other objects.
		/// </summary>
		/// <param name="syncList">Syncronize objects.</param>
		/// <param name="syncObject">Object for test.</param>
		/// <param name="options">Synchronize option.</param>
		/// <param name="state">Store test result information.</param>
		public static void ValidateToSynchronize(ConsolidateObject[] syncList, ConsolidateObject syncObject, SyncDirection direction, SyncOptions options, StateList state)
		{
			// The state is reset for each object. All the checks below only add messages to it.
			state.Reset();
		
			SyncType actionType = GetSyncronizeType(syncObject, direction);

			// source and target objects
			ServerObject srcServer, dstServer;
			IBrowsableObject element, script;
			// In Plan direction the first side supplies the script and the second side is the
			// existing element. UAT swaps both these sides and the server roles.
			if(direction == SyncDirection.Plan)
			{
				dstServer = (syncObject.Root as ConsolidateObject).SecondObject as ServerObject;
				srcServer		 = (syncObject.Root as ConsolidateObject).FirstObject as ServerObject;
				script		 = syncObject.FirstObject;
				element		 = syncObject.SecondObject;
			}
			else
			{
				dstServer = (syncObject.Root as ConsolidateObject).FirstObject as ServerObject;
				srcServer		 = (syncObject.Root as ConsolidateObject).SecondObject as ServerObject;
				script		 = syncObject.SecondObject;
				element		 = syncObject.FirstObject;
			}

			// test object actions
			if(actionType == SyncType.None)
				state.AddStateInfo(ObjectState.Error, Settings.GetResString("SynchronizeObjects_ObjectNotSupport"));

			// Case checks run only when the two servers differ in case sensitivity. On matching
			// collations, names that differ only by case cannot clash.
			if(dstServer.CaseSensitive != srcServer.CaseSensitive)
			{
				// test case sensitive objects
				if(actionType != SyncType.Drop && testCaseSensitiveExists(syncObject))
					state.AddStateInfo(ObjectState.Error, Settings.GetResString("SynchronizeObjects_ObjectCaseSensitive"));

				// This applies only when the target server ignores case. Two objects of the same
				// type whose names are equal ignoring case would then collide. The loop reports
				// such a clash once and stops.
				if(syncList != null && dstServer.CaseSensitive == false)
				{
					// test case sensitive object names
					foreach(ConsolidateObject obj in syncList)
						if(obj != syncObject && obj.Type == syncObject.Type && obj.Name.ToLower() == syncObject.Name.ToLower())
						{
							state.AddStateInfo(ObjectState.Error, Settings.GetResString("SynchronizeObjects_ObjectCaseSensitive"));
							break;
						}
				}
			}
			
			// test dependence
			if(syncList != null)
			{
				// An unchecked object in the list can only have got there as a dependence of
				// another object.
				if(!syncObject.Checked)
					state.AddStateInfo(ObjectState.Inform, Settings.GetResString("SynchronizeObjects_AddAsDependence"));

                if (actionType == SyncType.Create || actionType == SyncType.Alter)
                {
                    ConsolidateObject dependObject;
                    DependenceInfo[] depends;
                    if (direction == SyncDirection.Plan)
                        depends = syncObject.FirstObject.GetDependences();
                    else
                        depends = syncObject.SecondObject.GetDependences();

                    foreach (DependenceInfo depend in depends)
                    {
                        dependObject = (syncObject.Root as ConsolidateObject).FindMember(depend.DependenceObject);
                        // A missing dependence is reported only if it would be created, is absent
                        // from syncList, and its master type is supported by the target server
                        // version. It is an error unless it can be ignored, in which case it is a
                        // warning.
                        if (dependObject != null &&
                            GetSyncronizeType(dependObject, direction, false) == SyncType.Create &&
                            Array.IndexOf(syncList, dependObject) < 0 &&
                            dstServer.Version >= depend.DependenceObject.MasterObject.SupportFromVersion &&
                            dstServer.Version <= depend.DependenceObject.MasterObject.SupportToVersion)
                        {
                            if (!depend.CanIgnore)
                                state.AddStateInfo(ObjectState.Error, depend.Description);
                            else
                                state.AddStateInfo(ObjectState.Warning, depend.Description);
                        }
                    }
                }
			}

			// test action
			switch(actionType)
			{
				case SyncType.Alter:
					// When drop-and-create is allowed and the script object can do both, the alter
					// is checked as a drop of the old element followed by a create of the new one.
					if((options & SyncOptions.DropAndCreateObject) > 0 && 
						(script.SyncType & SyncType.Create) > 0 && (script.SyncType & SyncType.Drop) > 0)
					{
						// Call object methods for test and drop create elements
						if(script.MasterObject is IMasterObject)
						{
							(element.MasterObject as IMasterObject).TestDrop  (syncList, srcServer, dstServer, element, state);
							(script.MasterObject  as IMasterObject).TestCreate(syncList, srcServer, dstServer, script,  state);
						}
					}
					else
					{
						// Call object methods for test and alter
						if(script.MasterObject is IMasterObject)
							(script.MasterObject as IMasterObject).TestAlter(syncList, srcServer, dstServer, element, script, state);
					}
					break;
				case SyncType.Create:
					// Call object methods for test and create
					if(script.MasterObject is IMasterObject)
						(script.MasterObject as IMasterObject).TestCreate(syncList, srcServer, dstServer, script, state);
					break;
				case SyncType.Drop:
					// Call object methods for test and drop
					if(element.MasterObject is IMasterObject)
						(element.MasterObject as IMasterObject).TestDrop(syncList, srcServer, dstServer, element, state);
					break;
			}

			// test for identical
			if(state.ResultState != ObjectState.Error && syncObject.CompareResult == CompareResult.Identical)
				state.AddStateInfo(ObjectState.Warning, Settings.GetResString("SynchronizeObjects_ObjectIdentical"));
		}

		//---------------------------------------------------------------------
		private static bool testCaseSensitiveExists(ConsolidateObject obj)
		{
			// This returns true if any two children at the same level have names that are equal
			// ignoring case, searching the whole subtree. Children are compared pairwise, so n
			// children take about n*n/2 comparisons.
			if(obj.HasChildObjects)
			{
				for(int index=0; index<obj.ChildObjects.Count; index++)
				{
					string name = obj.ChildObjects[index].Name.ToLower();
					for(int other=index+1; other<obj.ChildObjects.Count; other++)
						if(obj.ChildObjects[other].Name.ToLower() == name) 
							return true;
					if(testCaseSensitiveExists(obj.ChildObjects[index] as ConsolidateObject)) 
						return true;
				}
			}
			return false;
		}

		//---------------------------------------------------------------------
		private static string getCreateFileName(IBrowsableObject obj)
		{
			if(obj == null || obj.Type == string.Empty)
				return string.Empty;
			return obj.Type + ".Create.ts";
		}

		private static string getAlterFileName(IBrowsableObject obj)
		{
			if(obj == null || obj.Type == string.Empty)
				return string.Empty;
			return obj.Type + ".Alter.ts";
		}

		private static string getDropFileName(IBrowsableObject obj)
		{
			if(obj == null || obj.Type == string.Empty)
				return string.Empty;
			return obj.Type + ".Drop.ts";
		}

		//---------------------------------------------------------------------
		private static Hashtable getOptions(SyncOptions options)
		{
			var optionTable = new Hashtable();
			if((options & SyncOptions.GenerateDescriptiveHeaders) > 0)
                optionTable.Add("GenerateHeaders".ToLower(), null);
            if((options & SyncOptions.GenerateDropHeaders) > 0)
                optionTable.Add("GenerateDeleteHeaders".ToLower(), null);
            if((options & SyncOptions.CreateDependenceObjects) > 0)
                optionTable.Add("CreateDepends".ToLower(), null);
			return optionTable;
		}
	}
}
