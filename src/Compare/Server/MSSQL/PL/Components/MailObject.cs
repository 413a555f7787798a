/*
 * Builds the Database Mail node for a server: an Accounts group, a Profiles group, and the mail
 * configuration options as direct properties. LoadChilds fills five tables from the msdb sysmail
 * help procedures through one reused adapter, then clears and rebuilds the children. Each profile
 * gets an Accounts subgroup from the profile-account rows and a Security subgroup from the
 * principal-profile rows, both filtered by profile_id. Nothing is loaded for server versions below
 * 9.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel.Design;
using Quest.Compare.Server.MSSQL.PL.Enumerators;
using System.ComponentModel;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
	/// <summary>
	/// Summary description for MailObject.
	/// </summary>
	[Serializable]
	public class MailObject : MasterObjectBase
	{
		/// <summary>
		/// Top-level children keep insertion order and compare case-insensitively, while the
		/// account and profile groups built in LoadChilds use sorted collections that follow the
		/// server's case sensitivity.
		/// </summary>
		public MailObject(GroupObject parent, string name)
			: base(parent, name)
		{
			IconType = BrowsableObjectIcons.DatabaseMail;

			this.Type = "DatabaseMail";
			this.RegistrationType = RegistrationType.DatabaseMail;

			this.ChildObjects.CaseSensitive = false;
			this.ChildObjects.SortNeed = false;
			this.IsServerObject = true;
			this.CanCheck = true;
			this.SupportFromVersion = 9;
		}

		protected override void LoadChilds(bool openChilds)
		{
			// Returning here skips ChildObjects.Clear, so on an older server the node keeps
			// whatever children it already had.
			if (Server.Version < 9)
			{
				return;
			}

			Settings.LoggerWrite("Load Database Mail", SeverityLevels.Information);

			SqlCommand command = this.Server.Connection.CreateCommand();

			command.CommandText = "msdb.dbo.sysmail_help_configure_sp";
			command.CommandType = CommandType.StoredProcedure;

			// The adapter holds this same command object, so each later CommandText change points
			// the next Fill at another procedure, and each Fill writes into its own new table.
			SqlDataAdapter da = new SqlDataAdapter(command);
			DataTable dtOptions = new DataTable();
			da.Fill(dtOptions);

			command.CommandText = "msdb.dbo.sysmail_help_account_sp";

			DataTable dtAccounts = new DataTable();
			da.Fill(dtAccounts);

			command.CommandText = "msdb.dbo.sysmail_help_profile_sp";

			DataTable dtProfiles = new DataTable();
			da.Fill(dtProfiles);

			command.CommandText = "msdb.dbo.sysmail_help_profileaccount_sp";

			DataTable dtProfileAccounts = new DataTable();
			da.Fill(dtProfileAccounts);

			command.CommandText = "msdb.dbo.sysmail_help_principalprofile_sp";

			DataTable dtPrincipalProfiles = new DataTable();
			da.Fill(dtPrincipalProfiles);

			// Clearing happens only after all five procedures have succeeded, so a failing call
			// leaves the previous children in place.
			ChildObjects.Clear();

			GroupObject groupAccounts = new GroupObject(this, "Accounts");
			groupAccounts.ChildObjects.CaseSensitive = this.Server.CaseSensitive;
			groupAccounts.ChildObjects.SortNeed = true;
			groupAccounts.IconType = BrowsableObjectIcons.Properties;

			foreach (DataRowView dr in dtAccounts.DefaultView)
			{
				string name = dr["name"].ToString();

				GroupObject grp = new GroupObject(groupAccounts, name);
				grp.IconType = BrowsableObjectIcons.Properties;
				grp.AddChildProperty1("description", "Description", dr);
				grp.AddChildProperty1("email_address", "Email Address", dr);
				grp.AddChildProperty1("replyto_address", "Reply To Address", dr);
				grp.AddChildProperty1("display_name", "Display Name", dr);
				grp.AddChildProperty1("servertype", "Server Type", dr);
				grp.AddChildProperty1("servername", "Server Name", dr);
				grp.AddChildProperty1("port", "Port", dr);
				grp.AddChildProperty1("username", "User Name", dr);
				grp.AddChildProperty1("use_default_credentials", "Use Default Credentials", dr, new PropertyFormatDelegate(getBoolString));
				grp.AddChildProperty1("enable_ssl", "Enable SSL", dr, new PropertyFormatDelegate(getBoolString));

				groupAccounts.ChildObjects.Add(grp);
			}

			ChildObjects.Add(groupAccounts);

			GroupObject groupProfiles = new GroupObject(this, "Profiles");
			groupProfiles.ChildObjects.CaseSensitive = this.Server.CaseSensitive;
			groupProfiles.ChildObjects.SortNeed = true;
			groupProfiles.IconType = BrowsableObjectIcons.Properties;

			foreach (DataRowView dr in dtProfiles.DefaultView)
			{
				string name = dr["name"].ToString();
				int profileId = Convert.ToInt32(dr["profile_id"]);

				GroupObject grpProfile = new GroupObject(groupProfiles, name);
				grpProfile.IconType = BrowsableObjectIcons.Properties;

				GroupObject grpAccounts = new GroupObject(grpProfile, "Accounts");
				grpAccounts.ChildObjects.CaseSensitive = this.Server.CaseSensitive;
				grpAccounts.ChildObjects.SortNeed = true;
				grpAccounts.IconType = BrowsableObjectIcons.Properties;
				
				// The filter keeps only this profile's account links, sorted by account name;
				// profileId is an int, so the filter text is a plain numeric comparison.
				DataView dvprofiles = new DataView(dtProfileAccounts, "profile_id=" + profileId, "account_name", DataViewRowState.CurrentRows);
				
				foreach (DataRowView drprofiles in dvprofiles)
				{
					string grpaccname = drprofiles["account_name"].ToString();
					int sequence = Convert.ToInt32(drprofiles["sequence_number"]);

					// Property names must be unique within grpAccounts, so a numeric suffix is
					// raised until a free name is found: sequence 1 gives Account001.0, and a
					// second account with sequence 1 gets Account001.1.
					string pnameTarget = "Account" + sequence.ToString("000");
					int samenamecount = 0;
					string pname = pnameTarget + '.' + samenamecount;
					while (grpAccounts.ChildObjects[pname] != null)
					{
						samenamecount++;
						pname = pnameTarget + '.' + samenamecount;
					}
					// The caption is the sequence number and the value is the account name;
					// sequence_number is also stored as a property on the item.
					GroupItemObject groupAccount = grpAccounts.AddChildProperty(pname, sequence.ToString(), grpaccname);
					groupAccount.IconType = BrowsableObjectIcons.Properties;
					groupAccount.SetProperty("sequence_number", sequence);
				}

				grpProfile.ChildObjects.Add(grpAccounts);

				GroupObject grpSecurities = new GroupObject(grpProfile, "Security");
				grpSecurities.ChildObjects.CaseSensitive = this.Server.CaseSensitive;
				grpSecurities.ChildObjects.SortNeed = true;
				grpSecurities.IconType = BrowsableObjectIcons.Properties;

				// The same profile_id filter is applied to the principal rows, this time with no
				// sort order.
				dvprofiles = new DataView(dtPrincipalProfiles, "profile_id=" + profileId, "", DataViewRowState.CurrentRows);

				foreach (DataRowView drprofiles in dvprofiles)
				{
					string principalname = drprofiles["principal_name"].ToString();
					int isdefault = Convert.ToInt32(drprofiles["is_default"]);
					// The value keeps the raw is_default column and is shown as Default when it
					// equals 1, blank otherwise.
					GroupItemObject groupItem = grpSecurities.AddChildProperty(principalname, principalname, new PropertyValue(drprofiles["is_default"], isdefault == 1 ? "Default" : string.Empty));
					groupItem.IconType = BrowsableObjectIcons.Principal;
				}

				grpProfile.ChildObjects.Add(grpSecurities);

				grpProfile.AddChildProperty1("description", "Description", dr);

				groupProfiles.ChildObjects.Add(grpProfile);
			}

			ChildObjects.Add(groupProfiles);

			// Options are added last, as properties of this node, in description order, with
			// paramname as the property name, description as the caption and paramvalue as the
			// value.
			dtOptions.DefaultView.Sort = "description";

			foreach (DataRowView dr in dtOptions.DefaultView)
			{
				string paramName = dr["paramname"].ToString().Trim();
				string description = dr["description"].ToString().Trim();
				string paramValue = dr["paramvalue"].ToString().Trim();

				AddChildProperty(paramName, description, paramValue);
			}
		}
	}

}
