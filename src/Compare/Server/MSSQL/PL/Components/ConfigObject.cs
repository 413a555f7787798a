/*
 * Builds the Configuration node of a SQL Server browse tree. LoadChilds clears the children and
 * adds, in order, server information, version information, login configuration, language
 * configuration, configured values, run values and master-database assemblies. The property groups
 * are filled from system procedures or catalog queries chosen by Server.Version. Each group
 * catches its own failure, records the message on itself and lets the rest load. Configuration
 * values get display formatters chosen by option name, and the default-language formatter reads
 * the language table that LoadChilds keeps in m_langs while it runs.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using Quest.Compare.Server.MSSQL.PL.Interfaces;
using Quest.Compare.Server.MSSQL.PL.Enumerators;

namespace Quest.Compare.Server.MSSQL.PL.Components
{
    [Serializable]
    public partial class ConfigObject: MasterObjectBase
    {
        #region Data
        /// <summary>
        /// Result of sp_helplanguage, sorted by langid, which getLangAlias searches. It is set to
        /// null when the language query fails and again at the end of LoadChilds, and getLangAlias
        /// then returns the bare value.
        /// </summary>
        DataTable m_langs;
        #endregion
        #region Constructors

        /// <summary>
        /// Children are matched by name without case and are not sorted, so the groups keep the
        /// order in which LoadChilds adds them.
        /// </summary>
        public ConfigObject(GroupObject parent, string name): base(parent, name)
        {
            IconType = BrowsableObjectIcons.Configuration;
            Type = "Configuration";
            RegistrationType = RegistrationType.Configuration;
            ChildObjects.CaseSensitive = false;
            ChildObjects.SortNeed = false;
        }
        #endregion

        #region Public Method

        /// <summary>
        /// Each property group is added to ChildObjects before its query runs, so a group whose
        /// query throws still appears, flagged with HasError and the exception message. Groups with
        /// their own classes are opened with openChilds; the property groups are filled here.
        /// </summary>
        protected override void LoadChilds(bool openChilds)
        {
            ChildObjects.Clear();
            SqlCommand cmd;
            SqlDataAdapter adap;

            //Create child object
            #region Server Information
            GroupObject srvInfoObj = new SrvInfoObject(this, "srvinfo");
            srvInfoObj.Caption = "Server Information";
            ChildObjects.Add(srvInfoObj);
            srvInfoObj.Open(openChilds);
            #endregion

            #region Version Info
            GroupObject versionObj = new VersionObject(this, "version");
            versionObj.Caption = "Version Information";
            ChildObjects.Add(versionObj);
            versionObj.Open(openChilds);
            #endregion

            #region Login Configuration
            GroupObject loginObj = new GroupObject(this, "ConfigLogin");
            loginObj.Type = "ConfigLogin";
            loginObj.Caption = "Login Configuration";
            loginObj.IconType = BrowsableObjectIcons.Properties;
            loginObj.CanCheck = false;
            loginObj.IsServerObject = true;
            loginObj.SyncType = SyncType.None;
            ChildObjects.Add(loginObj);
            try
            {
                cmd = this.Server.Connection.CreateCommand();
                // xp_loginconfig returns one row per login setting; each becomes a property whose
                // name doubles as its caption, with trailing NUL characters cut from config_value.
                cmd.CommandText = "master..xp_loginconfig";

                DataTable loginCfg = new DataTable();
                adap = new SqlDataAdapter(cmd);
                adap.Fill(loginCfg);
                foreach (DataRowView drw in loginCfg.DefaultView)
                {
                    loginObj.AddChildProperty(drw["name"].ToString(), drw["name"].ToString(), drw["config_value"].ToString().TrimEnd(new char[] { '\0' }));
                }
            }
            catch (System.Exception exc)
            {
                loginObj.HasError = true;
                loginObj.ErrorText = exc.Message;
                loginObj.CanCheck = false;
            }
            #endregion

            #region Language Configuration
            GroupObject langObj = new GroupObject(this, "ConfigLanguage");
            langObj.Type = "ConfigLanguage";
            langObj.Caption = "Language Configuration";
            langObj.IconType = BrowsableObjectIcons.Properties;
            langObj.CanCheck = false;
            langObj.IsServerObject = true;
            langObj.SyncType = SyncType.None;
            langObj.ChildObjects.SortNeed = true;
            ChildObjects.Add(langObj);
            try
            {
                cmd = this.Server.Connection.CreateCommand();
                cmd.CommandText = "master..sp_helplanguage";

                adap = new SqlDataAdapter(cmd);
                m_langs = new DataTable();
                adap.Fill(m_langs);
                // FindRows in getLangAlias searches the view's sort column, so this sort makes a
                // 'default language' value match against langid.
                m_langs.DefaultView.Sort = "langid";
                foreach (DataRowView drw in m_langs.DefaultView)
                {
                    // The alias is both name and caption, and the property value is DBNull; the
                    // language name and langid are kept as extra properties.
                    IBrowsableObject obj = langObj.AddChildProperty(drw["alias"].ToString(), drw["alias"].ToString(), DBNull.Value);
                    obj.SetProperty("langname", drw["name"].ToString());
                    obj.SetProperty("langid", drw["langid"]);
                }
            }
            catch (System.Exception exc)
            {
                // Dropped so getLangAlias never reads a half-filled table.
                m_langs = null;
                langObj.HasError = true;
                langObj.ErrorText = exc.Message;
                langObj.CanCheck = false;
            }
            #endregion

            #region Configure Values
            GroupObject cfgObj = new GroupObject(this, "ConfigValues");
            cfgObj.Type = "ConfigValues";
            cfgObj.Caption = "Config Values";
            cfgObj.IconType = BrowsableObjectIcons.Properties;
            // Config Values is checkable and keeps its default sync type; Run Values below is
            // read-only (SyncType.None) and holds the values in use.
            cfgObj.CanCheck = true;
            cfgObj.ChildObjects.CaseSensitive = false;
            cfgObj.ChildObjects.SortNeed = true;
            ChildObjects.Add(cfgObj);
            GroupObject valObj = new GroupObject(this, "RunValues");
            valObj.Type = "RunValues";
            valObj.Caption = "Run Values";
            valObj.IconType = BrowsableObjectIcons.Properties;
            valObj.IsServerObject = true;
            valObj.SyncType = SyncType.None;
            valObj.ChildObjects.CaseSensitive = false;
            valObj.ChildObjects.SortNeed = true;
            ChildObjects.Add(valObj);
            try
            {
                cmd = this.Server.Connection.CreateCommand();
                adap = new SqlDataAdapter(cmd);
                DataTable configs = new DataTable();
                // Query by server major version: below 8 runs sp_configure, which has no
                // description, is_advanced or is_dynamic column; 8 reads the system tables; 9 and
                // above reads sys.configurations. Both queries alias their columns to
                // sp_configure's names (config_value, run_value, minimum, maximum) so one loop
                // reads every version.
                if (this.Server.Version < 8)
                {
                    cmd.CommandText = "master..sp_configure";                    
                }
                else if (this.Server.Version < 9)
                {
                    // On version 8 is_dynamic is fixed at 1 and is_advanced comes from bit 2 of
                    // sysconfigures.status; spt_values rows of type 'C' supply each option's name
                    // and range.
                    cmd.CommandText = @"SELECT
      v.name,
      c.comment as description,
      v.low     as minimum,
      v.high    as maximum,
      c.value   as config_value,
      r.value   as run_value,
      case when (c.status & 2 <> 0) then 1 else 0 end as is_advanced,
      1 as is_dynamic
FROM  master.dbo.spt_values v,
      master.dbo.sysconfigures c,
      master.dbo.syscurconfigs r
WHERE v.type = 'C'
  and v.number = c.config
  and v.number = r.config";
                }
                else
                {
                    cmd.CommandText = @"SELECT
      name,
      description,
      minimum,
      maximum,
      value        as config_value,
      value_in_use as run_value,
      is_advanced,
      is_dynamic
FROM  master.sys.configurations";
                }
                adap.Fill(configs);
                // Both loops walk this name-sorted view, so each option appears in both groups
                // under the same name.
                configs.DefaultView.Sort = "name";
                foreach (DataRowView drw in configs.DefaultView)
                {
                    GroupItemObject obj;
                    if(this.Server.Version < 8)
                    {
                        // With no description column, versions below 8 use the option name as the
                        // caption.
                        obj = AddChildPropertyWithFormat(cfgObj, drw["name"].ToString(), drw["name"].ToString(), drw["config_value"], testIsBool(drw));
                    }
                    else
                    {
                        // From version 8 the caption is the description text, which is also what
                        // the 'enable' test in AddChildPropertyWithFormat searches.
                        obj = AddChildPropertyWithFormat(cfgObj, drw["name"].ToString(), drw["description"].ToString(), drw["config_value"], testIsBool(drw));
                    }
                    // Only configured values become checkable server-level items of type Configure
                    // with SyncType.Alter; run values keep the defaults.
                    obj.Type = "Configure";
                    obj.CanCheck = true;
                    obj.IsServerObject = true;
                    obj.SyncType = SyncType.Alter;
                    if(this.Server.Version >= 8)
                    {
                        obj.SetProperty("is_dynamic", Convert.ToInt32(drw["is_dynamic"]));
                        obj.SetProperty("is_advanced", Convert.ToInt32(drw["is_advanced"]));
                    }
                    else
                    {
                        // sp_configure gives no flags, so below version 8 every option is treated
                        // as dynamic and not advanced.
                        obj.SetProperty("is_dynamic", 1);
                        obj.SetProperty("is_advanced", 0);
                    }
                }
                // Second pass over the same rows fills Run Values with run_value, with the same
                // name and formatter choice as the configured value.
                foreach (DataRowView drw in configs.DefaultView)
                {
                    if(this.Server.Version < 8)
                        AddChildPropertyWithFormat(valObj, drw["name"].ToString(), drw["name"].ToString(), drw["run_value"], testIsBool(drw));
                    else
                        AddChildPropertyWithFormat(valObj, drw["name"].ToString(), drw["description"].ToString(), drw["run_value"], testIsBool(drw));
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a row whose minimum or maximum cannot be converted in
                // testIsBool, marks both value groups as errored; items added before the failure
                // stay in them.
                cfgObj.HasError = true;
                cfgObj.ErrorText = ex.Message;
                cfgObj.CanCheck = false;
                            
                valObj.HasError = true;
                valObj.ErrorText = ex.Message;
                valObj.CanCheck = false;
            }
            #endregion

            #region Assemblies
            GroupObject assObj = new AssembliesObject(this, "assemblies");
            assObj.Caption = "Assemblies (master db)";
            ChildObjects.Add(assObj);
            assObj.Open(openChilds);
            #endregion

            // Releases the language table; from here on getLangAlias returns values without the
            // alias.
            m_langs = null;
        }
        /// <summary>
        /// An option counts as boolean only when its range is exactly 0 to 1; a range of 0 to 32767
        /// does not. A DBNull bound makes Convert.ToInt32 throw.
        /// </summary>
        private bool testIsBool(DataRowView row)
        {
            return System.Convert.ToInt32(row["minimum"]) == 0 && System.Convert.ToInt32(row["maximum"]) == 1;
        }
        /// <summary>
        /// Picks a display formatter by the lower-cased option name, then by the boolean range; a
        /// DBNull value gets no formatter. Every returned item has ErrorIfNotExists set.
        /// </summary>
        private GroupItemObject AddChildPropertyWithFormat(GroupObject parent, string name, string caption, object value, bool isBool)
        {
            GroupItemObject obj;
            if (value == DBNull.Value) obj = parent.AddChildProperty(name, caption, value);
            else
            switch (name.ToLower())
            {
                case "affinity mask":
                    obj = parent.AddChildProperty(name, caption, value, new PropertyFormatDelegate(this.getByteBinString));
                    break;
                case "affinity i/o mask":
                    obj = parent.AddChildProperty(name, caption, value, new PropertyFormatDelegate(this.getByteBinString));
                    break;
                case "default full-text language":
                    obj = parent.AddChildProperty(name, caption, value, new PropertyFormatDelegate(this.getLangString));
                    break;
                case "default language":
                    obj = parent.AddChildProperty(name, caption, value, new PropertyFormatDelegate(this.getLangAlias));
                    break;
                case "user options":
                    obj = parent.AddChildProperty(name, caption, value, new PropertyFormatDelegate(this.getUserOptions));
                    break;
                default:
                    // A 0/1 option whose caption contains 'enable' shows Enable/Disable; any other
                    // 0/1 option uses getBoolString.
                    if (isBool && caption.ToLower().IndexOf("enable") >= 0)
                        obj = parent.AddChildProperty(name, caption, value, new PropertyFormatDelegate(this.getEnabledString));
                    else if (isBool)
                        obj = parent.AddChildProperty(name, caption, value, new PropertyFormatDelegate(this.getBoolString));
                    else
                        obj = parent.AddChildProperty(name, caption, value);
                    break;
            }
            obj.ErrorIfNotExists = true;
            return obj;
        }
        #region Format

        /// <summary>
        /// Shows the number followed by ConvertHelper.ByteToBinString of it in parentheses. Values
        /// outside 0..255 make Convert.ToByte throw and come back as the plain number.
        /// </summary>
        private string getByteBinString(object value)
        {
            try
            {
                return value.ToString() + " (" + Quest.DBAdmin.Common.Sys.ConvertHelper.ByteToBinString(Convert.ToByte(value)) + ")";
            }catch
            {
                return value.ToString();
            }
        }

        /// <summary>
        /// Non-zero reads as Enable, zero as Disable; a value Convert.ToBoolean rejects is returned
        /// as text.
        /// </summary>
        private string getEnabledString(object value)
        {
            try
            {
                if(Convert.ToBoolean(value))
                    return "Enable";
                else
                    return "Disable";
            }catch
            {
                return value.ToString();
            }
        }
        /// <summary>
        /// Appends the language name for the listed locale IDs, e.g. 1033 gives '1033 (English
        /// US)'; unlisted numbers and values that do not convert to int come back unchanged.
        /// </summary>
        private string getLangString(object value)
        {
            try{
                switch(Convert.ToInt32(value))
                {
                    case  0: return value.ToString() + " (Neutral)";
                    case  2052: return value.ToString() + " (Chinese Simplified)";
                    case  1028: return value.ToString() + " (Chinese Traditional)";
                    case  1043: return value.ToString() + " (Dutch)";
                    case  2057: return value.ToString() + " (English UK)";
                    case  1033: return value.ToString() + " (English US)";
                    case  1036: return value.ToString() + " (French)";
                    case  1031: return value.ToString() + " (German)";
                    case  1040: return value.ToString() + " (Italian)";
                    case  1041: return value.ToString() + " (Japanese)";
                    case  1042: return value.ToString() + " (Korean)";
                    case  3082: return value.ToString() + " (Spanish Modern)";
                    case  1053: return value.ToString() + " (Swedish Default)";
                    default : return value.ToString();
                }
            }catch
            {
                return value.ToString();
            }
        }

        /// <summary>
        /// Appends the alias only when exactly one row has this langid, giving 'value (alias)'; no
        /// match, several matches, a null table or a lookup error leave the bare value.
        /// </summary>
        private string getLangAlias(object value)
        {
            try{
                if(m_langs != null)
                {
                    DataRowView[] rows = m_langs.DefaultView.FindRows(value);
                    if(rows.Length == 1) return value.ToString() + " ("  + rows[0]["alias"] + ")";
                    else return value.ToString();
                }
                else
                {
                    return value.ToString();
                }
            }catch
            {
                return value.ToString();
            }
        }

        /// <summary>
        /// Decodes the bit mask into SET option names, lowest bit first, joined by commas: 40 = 8 +
        /// 32 gives '40 (ANSI_WARNINGS,ANSI_NULLS)'. Zero, or a value with only bits above 16384
        /// set, shows just the number.
        /// </summary>
        private string getUserOptions(object value)
        {
            try{
                int iValue = Convert.ToInt32(value);
                string str = string.Empty;
                if((iValue &    1)>0)
                {
                    if(str != String.Empty) str += ",";
                    str += "DISABLE_DEF_CNST_CHK";
                }
                if((iValue &    2)>0)
                {
                    if(str != String.Empty) str += ",";
                    str += "IMPLICIT_TRANSACTIONS";
                }
                if((iValue &    4)>0)
                {
                    if(str != String.Empty) str += ",";
                    str += "CURSOR_CLOSE_ON_COMMIT";
                }
                if((iValue &    8)>0)
                {
                    if(str != String.Empty) str += ",";
                    str += "ANSI_WARNINGS";
                }
                if((iValue & 16)>0)
                {
                    if(str != String.Empty) str += ",";
                    str += "ANSI_PADDING";
                }
                if((iValue & 32)>0)
                {
                    if(str != String.Empty) str += ",";
                    str += "ANSI_NULLS";
                }
                if((iValue & 64)>0)
                {
                    if(str != String.Empty) str += ",";
                    str += "ARITHABORT";
                }
                if((iValue & 128)>0)
                {
                    if(str != String.Empty) str += ",";
                    str += "ARITHIGNORE";
                }
                if((iValue & 256)>0)
                {
                    if(str != String.Empty) str += ",";
                    str += "QUOTED_IDENTIFIER";
                }
                if((iValue & 512)>0)
                {
                    if(str != String.Empty) str += ",";
                    str += "NOCOUNT";
                }
                if((iValue & 1024)>0)
                {
                    if(str != String.Empty) str += ",";
                    str += "ANSI_NULL_DFLT_ON";
                }
                if((iValue & 2048)>0)
                {
                    if(str != String.Empty) str += ",";
                    str += "ANSI_NULL_DFLT_OFF";
                }
                if((iValue & 4096)>0)
                {
                    if(str != String.Empty) str += ",";
                    str += "CONCAT_NULL_YIELDS_NULL";
                }
                if((iValue & 8192)>0)
                {
                    if(str != String.Empty) str += ",";
                    str += "NUMERIC_ROUNDABORT";
                }
                if((iValue & 16384)>0)
                {
                    if(str != String.Empty) str += ",";
                    str += "XACT_ABORT";
                }
                if(str != String.Empty) return value.ToString() + " ("  + str+ ")";
                else return value.ToString();
            }catch
            {
                return value.ToString();
            }
        }
        #endregion
        #endregion
    }
}
