using System;
using System.Collections;
using Microsoft.Win32;

namespace Alachisoft.GardaRia.Common
{
    /// <summary>
    /// Reads and writes the manager's settings in the registry. The settings are the user's own
    /// (recent projects, options, credentials), so every key path is taken under
    /// HKEY_CURRENT_USER. A key that does not exist reads as no value; writing creates it.
    /// </summary>
    public static class RegHelper
    {
        /// <summary>The product's key.</summary>
        public const string ROOT_KEY = @"Software\Alachisoft\GardaRia";

        /// <summary>The manager's key, relative to <see cref="ROOT_KEY"/>.</summary>
        public const string APPBASE_KEY = @"\GardaRia Manager";

        /// <summary>The manager's options.</summary>
        public const string MANAGER_OPTIONS = ROOT_KEY + APPBASE_KEY + @"\Options";

        /// <summary>Where the monitor's row count is kept: among the manager's options.</summary>
        public const string MONITOR_ROWS_BASE = MANAGER_OPTIONS;

        /// <summary>
        /// The value <paramref name="name"/> of a key; null when the key or the value is missing.
        /// <paramref name="options"/> is a <see cref="RegistryValueOptions"/>; 0 expands
        /// environment names as usual.
        /// </summary>
        public static object GetRegValue(string keyPath, string name, int options)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath))
            {
                if (key == null) return null;
                return key.GetValue(name, null, (RegistryValueOptions)options);
            }
        }

        /// <summary>
        /// Stores a value, its registry kind chosen from its type.
        /// </summary>
        public static void SetRegValue(string keyPath, string name, object value)
        {
            SetRegValue(keyPath, name, value, 0);
        }

        /// <summary>
        /// Stores a value. <paramref name="type"/> is a <see cref="RegistryValueKind"/>; 0 lets the
        /// kind follow the value's type (an int is a DWORD, a byte array binary, anything else its
        /// text).
        /// </summary>
        public static void SetRegValue(string keyPath, string name, object value, int type)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
            {
                SetValue(key, name, value, type);
            }
        }

        /// <summary>
        /// Puts every value of a key into <paramref name="values"/>, keyed by value name. Entries
        /// with no value in the registry are left as they are.
        /// </summary>
        public static void GetRegValues(string keyPath, Hashtable values)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath))
            {
                if (key == null) return;
                foreach (string name in key.GetValueNames())
                    values[name] = key.GetValue(name);
            }
        }

        /// <summary>
        /// As <see cref="GetRegValues"/>, each value read as a boolean ("True" or "False").
        /// </summary>
        public static void GetBooleanRegValues(string keyPath, Hashtable values)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath))
            {
                if (key == null) return;
                foreach (string name in key.GetValueNames())
                    values[name] = Convert.ToBoolean(key.GetValue(name));
            }
        }

        /// <summary>
        /// Stores every entry of <paramref name="values"/> under its key's text as the value name.
        /// </summary>
        public static void SetRegValues(string keyPath, Hashtable values)
        {
            SetRegValues(keyPath, values, 0);
        }

        /// <summary>
        /// As <see cref="SetRegValues(string, Hashtable)"/>, each value of the given kind (see
        /// <see cref="SetRegValue(string, string, object, int)"/>).
        /// </summary>
        public static void SetRegValues(string keyPath, Hashtable values, int type)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
            {
                foreach (DictionaryEntry entry in values)
                    SetValue(key, entry.Key.ToString(), entry.Value, type);
            }
        }

        private static void SetValue(RegistryKey key, string name, object value, int type)
        {
            if (type == 0)
                key.SetValue(name, value);
            else
                key.SetValue(name, value, (RegistryValueKind)type);
        }
    }
}
