/*
 * Holds per-project comparison options: which property types to ignore, which registration types
 * to include, and which to ignore when they do not exist. The values start from defaults stored in
 * the registry, and the current values can be written back as the new defaults.
 */
using System;
using Quest.DBAdmin.Common.Sys;
using Quest.Compare.Server.MSSQL.PL.Enumerators;

namespace Quest.Compare.Server.MSSQL
{
    [Serializable]
    public class ProjectSettings
    {
        private RegistrationType m_ignoreNotExists;
        /// <summary>
        /// Built-in defaults, used when the registry has no value or holds one that does not parse.
        /// </summary>
        private PropertyType m_ignoreTypes = PropertyType.Information | PropertyType.Identifier |
                                             PropertyType.CreateModifyDate | PropertyType.Creator | PropertyType.Activity | PropertyType.Version;
        private RegistrationType m_registrTypes = RegistrationType.All;

        public ProjectSettings()
        {
            loadDefaults();
        }

        private static string defaultsRootKey
        {
            get { return Settings.RegistryKeyRoot + "Settings"; }
        }

        /// <summary>
        /// Each value is parsed separately, so one missing or invalid registry entry leaves only
        /// that field at its built-in default. Enum.Parse also accepts comma-separated flag names.
        /// </summary>
        private void loadDefaults()
        {
            try
            {
                RegistryHelper.CreateKey(defaultsRootKey);
                try { m_ignoreTypes = (PropertyType)Enum.Parse(typeof(PropertyType), RegistryHelper.GetValue(defaultsRootKey, "IgnorePropertyTypes").ToString()); } catch {}
                try { m_registrTypes = (RegistrationType)Enum.Parse(typeof(RegistrationType), RegistryHelper.GetValue(defaultsRootKey, "RegistrationTypes").ToString()); } catch { }
                try { m_ignoreNotExists = (RegistrationType)Enum.Parse(typeof(RegistrationType), RegistryHelper.GetValue(defaultsRootKey, "IgnoreNotExists").ToString()); } catch { }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Write failures are swallowed for each value separately, so saving never throws.
        /// </summary>
        private void saveDefaults()
        {
            try
            {
                RegistryHelper.CreateKey(defaultsRootKey);
                try { RegistryHelper.SetValue(defaultsRootKey, "IgnorePropertyTypes", IgnorePropertyTypes); } catch { }
                try { RegistryHelper.SetValue(defaultsRootKey, "RegistrationTypes", RegistrationTypes); } catch { }
                try { RegistryHelper.SetValue(defaultsRootKey, "IgnoreNotExists", IgnoreNotExists); } catch { }
            }
            catch
            {
            }
        }

        public PropertyType IgnorePropertyTypes
        {
            get { return m_ignoreTypes; }
            set { m_ignoreTypes = value; }
        }
        public RegistrationType RegistrationTypes
        {
            get { return m_registrTypes; }
            set { m_registrTypes = value; }
        }
        public RegistrationType IgnoreNotExists
        {
            get { return m_ignoreNotExists; }
            set { m_ignoreNotExists = value; }
        }

        /// <summary>
        /// Only this call persists the values; setting the properties alone changes just this
        /// instance.
        /// </summary>
        public void SaveAsDefault()
        {
            saveDefaults();
        }
    }
}
