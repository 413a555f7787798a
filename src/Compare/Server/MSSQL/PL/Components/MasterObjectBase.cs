/*
 * Base for tree nodes whose children are read from the server when the node is opened. Open resets
 * the node, clears its children and checks the server version. A server older than
 * SupportFromVersion gets an error flag and text and no children. Otherwise the subclass's
 * LoadChilds fills the list, and any exception is logged and turned into the node's error state
 * instead of propagating. The dependency and conflict hooks default to reporting nothing and doing
 * nothing.
 */
using System;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
	[Serializable()]
	public abstract class MasterObjectBase : GroupObject, Quest.Compare.Server.MSSQL.PL.Interfaces.IMasterObject
	{
		/// <summary>
		/// Subclasses fill ChildObjects here; Open calls it only after the child list has been
		/// cleared and the version check has passed.
		/// </summary>
		protected abstract void LoadChilds(bool openChilds);

		public MasterObjectBase(GroupObject parent, string name) : base(parent, name)
		{
			IsMasterObject = true;
			CanCheck = true;
			Actions = Enumerators.ObjectAction.Refresh;
			// Child lookups follow the server's case sensitivity, and children are kept sorted.
			ChildObjects.CaseSensitive = this.Server.CaseSensitive;
			ChildObjects.SortNeed = true;
		}
		public override void Open(bool OpenChilds)
		{
			try
			{
				base.Open(OpenChilds);
				if (ChildObjects!=null) ChildObjects.Clear();
				if (this.Server.Version < SupportFromVersion)
				{
					HasError = true;
					ErrorText = string.Format("Does not support in version {0}", this.Server.Version);
					return;
				}
				LoadChilds(OpenChilds);
				// Cleared only after a successful load, so an error from an earlier Open does not
				// linger.
				HasError = false;
			}
			catch(Exception E)
			{
				Settings.LoggerWrite(E.Message, SeverityLevels.Error);
				// The node is closed and marked with the exception message rather than rethrowing,
				// so callers see failures through HasError and ErrorText.
				Close();
				HasError = true;
				ErrorText = E.Message;
			}
		}

		#region Конфликты, зависимости

		//Зависимости модифицированного объекта в структуре
		public virtual DependenceInfo[] GetDependences(Quest.Compare.Server.MSSQL.PL.Interfaces.IBrowsableObject child)
		{
			// Returns an empty array, never null, so callers can iterate without a check.
			return new DependenceInfo[0];
		}

		//В случае создания и модификации объекта - проверка обработки зависимостей перед созданием.
		public virtual void TestAlter(ConsolidateObject[] syncList, ServerObject srcServer, ServerObject dstServer, Quest.Compare.Server.MSSQL.PL.Interfaces.IBrowsableObject oldObject, Quest.Compare.Server.MSSQL.PL.Interfaces.IBrowsableObject newObject, StateList state)
		{
		}

		//В случае создания объекта проверка обработки конфликтов перед созданием.
		public virtual void TestCreate(ConsolidateObject[] syncList, ServerObject srcServer, ServerObject dstServer, Quest.Compare.Server.MSSQL.PL.Interfaces.IBrowsableObject newObject, StateList state)
		{
		}

		//В случае удаления объекта проверка обработки конфликтов перед удалением.
		public virtual void TestDrop(ConsolidateObject[] syncList, ServerObject srcServer, ServerObject dstServer, Quest.Compare.Server.MSSQL.PL.Interfaces.IBrowsableObject oldObject, StateList state)
		{
		}
		#endregion

	}
}
