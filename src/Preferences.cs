using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.Win32;

using CalroVex.PublicInterfaces;

namespace CalroVex.Utils {

    /// <summary>
    /// Contains core functionality to retrieve and set user, 
    /// application and document paths, as well as read/write 
    /// custom user settings the the registry.
    /// </summary>
    public class Preferences : IPreferences
    {
        #region Private Members/Fields
        /// <summary>
        /// Handle to UserKey
        /// </summary>
        private readonly RegistryKey _userRegKey;
        /// <summary>
        /// Path to user documents
        /// </summary>
        private readonly string _userPath;
        /// <summary>
        /// Path to data files
        /// </summary>
        private readonly string _dataPath;
        #endregion

        #region Constructor
        /// <summary>
        /// A Default Constructor is not accessible since this class has no default implementation.
        /// </summary>
        private Preferences(){}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="regKeyName">Registry key name to set as the default user key</param>
        /// <param name="userPathIn"></param>
        /// <param name="dataPathIn"></param>
        public Preferences(string regKeyName, string userPathIn, string dataPathIn)
        {
            // CreateSubKey opens the key under HKEY_CURRENT_USER, creating it if absent, and
            // returns it writable, so every later read, write and delete goes through this one
            // handle.
            _userRegKey = Registry.CurrentUser.CreateSubKey(regKeyName);
            _userPath = userPathIn;
            _dataPath = dataPathIn;
        }
        #endregion

        #region Path Methods
        /// <summary>
        /// Returns the path to user application data. Creates the path if it does not exist.
        /// </summary>
        /// <param name="scope">Defines either the current users (CurrentUser) or all users (AllUsers)</param>
        /// <param name="additional">Any further sub paths to append</param>
        /// <returns>Path to ApplicationData</returns>
        public string GetApplicationDataPath(ApplicationDataScope scope, params string[] additional)
        {
            // "C:\Users\[UserName]\AppData\Roaming" -OR- "C:\ProgramData"
            var spec = scope == ApplicationDataScope.CurrentUser
                    ? Environment.SpecialFolder.ApplicationData  
                    : Environment.SpecialFolder.CommonApplicationData;
            
            // Any extra parts are joined with '\' after the fixed subfolder, e.g. additional
            // {"Logs", "Run1"} gives "<AppData>\...\Logs\Run1". With no extra parts the fixed
            // subfolder itself is returned.
            var str = new StringBuilder(Environment.GetFolderPath(spec));
            str.Append(@"\CalroVex\TRIOS");
            for (int i = 0; i < additional.Length; ++i)
            {
                str.Append('\\');
                str.Append(additional[i]);
            }
            var ret = str.ToString();

            if (!Directory.Exists(ret))
            {
                // A failed create is swallowed and the path is still returned, so callers cannot
                // assume the folder exists.
                try
                {
                    Directory.CreateDirectory(ret);
                }
                catch
                {
                    // Directory doesn't exist but we don't have permission
                }
            }

            return ret;
        }

        /// <summary>
        /// Get document path with additional subdirectories
        /// </summary>
        /// <param name="additional">List of additional path directories</param>
        /// <returns></returns>
        public string GetDocumentsPath(params string[] additional)
        {
            // Built like GetApplicationDataPath but never created here; the caller must create the
            // folder before writing into it.
            StringBuilder str = new StringBuilder(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            str.Append(@"\CalroVex\TRIOS");
            for (int i = 0; i < additional.Length; ++i)
            {
                str.Append('\\');
                str.Append(additional[i]);
            }
            return str.ToString();
        }
        #endregion

        #region Regsitry Value Methods
        /// <summary>
        /// Forces a flush of the registry
        /// </summary>
        public void RegFlush()
        {
            _userRegKey.Flush();
        }

        /// <summary>
        /// Write a font to the registry
        /// </summary>
        /// <param name="key">Registry key where write will occur</param>
        /// <param name="f">Font to store</param>
        private void writeRegFont(RegistryKey key, Font f)
        {
           // SetValue stores only an int as a DWORD; the float size and the uint style are written
           // as strings, which is why readRegFont parses strings back.
           key.SetValue("faceName", f.Name);
           key.SetValue("ptSize", f.SizeInPoints);
           key.SetValue("style", (uint)f.Style);
        }

        /// <summary>
        /// Read a font from the registry
        /// </summary>
        /// <param name="key">Registry key to read font from</param>
        /// <returns>A font created from the data written with the writeRegFont function</returns>
        private Font readRegFont(RegistryKey key)
        {
            // Expects the three values written by writeRegFont. A missing value or a non-string
            // kind makes this throw, and GetUserFont passes that on.
            string name = (string)key.GetValue("faceName");
            float size = float.Parse((string)key.GetValue("ptSize"));
            FontStyle style = (FontStyle)int.Parse((string)key.GetValue("style"));
            return new Font(name, size, style);
        }

        /// <summary>
        /// Generic get user setting with default
        /// </summary>
        /// <param name="key">Key where value should be</param>
        /// <param name="defValue">Default value if read fails or key does not exist</param>
        /// <returns>Requested data if no errors, defValue otherwise</returns>
        public object GetUserSetting(string key, object defValue)
        {
            object o = GetUserSetting(key);
            if (o == null)
                return defValue;
            try
            {
                // The stored value is converted to the type of defValue. Any failure, including a
                // null defValue, falls back to defValue, so a null default yields null.
                return castToType(o, Type.GetTypeCode(defValue.GetType()));
            }
            catch (Exception)
            {
                return defValue;
            }
        }

        /// <summary>
        /// Generic get user setting with default
        /// </summary>
        /// <param name="key">Key where value should be</param>
        /// <param name="subkey">SubKey where value should be</param>
        /// <param name="defValue">Default value if read fails or key does not exist</param>
        /// <returns>Requested data if no errors, defValue otherwise</returns>
        public object GetUserSetting(string key, string subkey, object defValue)
        {
            object o = GetUserSetting(key, subkey);
            if (o == null)
                return defValue;
            try
            {
                // Same conversion and fallback rule as the single-key overload.
                return castToType(o, Type.GetTypeCode(defValue.GetType()));
            }
            catch (Exception)
            {
                return defValue;
            }
        }

        /// <summary>
        /// Utility function to cast an object to a type
        /// </summary>
        /// <param name="o">Object o</param>
        /// <param name="tc">Type code of o</param>
        /// <returns></returns>
        private object castToType(object o, TypeCode tc)
        {
            switch(tc)
            {
                // SetValue stores only an int as a DWORD; a bool, short, double, float, ushort or
                // uint is stored as its string, so it is parsed rather than unboxed.
                case TypeCode.Boolean:
                    return bool.Parse((string)o);
                case TypeCode.Int16:
                    return short.Parse((string)o);
                // The int and string cases unbox, so they succeed only when the registry returns
                // exactly that type, e.g. an int read back from a DWORD; anything else throws and
                // the caller returns its default.
                case TypeCode.Int32:
                    return (int)o;
                case TypeCode.Double:
                    return double.Parse((string)o);
                case TypeCode.Single:
                    return float.Parse((string)o);
                case TypeCode.UInt16:
                    return ushort.Parse((string)o);
                case TypeCode.UInt32:
                    return uint.Parse((string)o);
                case TypeCode.String:
                    return (string)o;
                default:
                    return o;
            }
        }

        /// <summary>
        /// Get the default user key
        /// </summary>
        /// <param name="key">Registry key</param>
        /// <returns>Registry key</returns>
        public RegistryKey GetUserKey(string key)
        {
            // Creates the subkey if it does not exist, so merely asking for a key leaves it behind
            // in the registry.
            return _userRegKey.CreateSubKey(key);
        }

        /// <summary>
        /// Get a subkey from the default user key
        /// </summary>
        /// <param name="key">Registry key</param>
        /// <param name="subkey">Registry subkey</param>
        /// <returns>Registry Subkey</returns>
        public RegistryKey GetUserKey(string key, string subkey)
        {
            using (RegistryKey k = _userRegKey.CreateSubKey(key))
            {
                return k.CreateSubKey(subkey);
            }
        }

        /// <summary>
        /// Get user setting
        /// </summary>
        /// <param name="key">Key to get</param>
        /// <returns>Object</returns>
        public object GetUserSetting(string key)
        {
            // Returns null when the value is absent.
            return _userRegKey.GetValue(key);
        }

        /// <summary>
        /// Get user setting
        /// </summary>
        /// <param name="key">Key where setting should be</param>
        /// <param name="subKey">subKey where setting should be</param>
        /// <returns>Object if key found, null otherwise</returns>
        public object GetUserSetting(string key, string subKey)
        {
            // Opened read-only and never created, so a missing key yields null without touching
            // the registry.
            using (RegistryKey k = _userRegKey.OpenSubKey(key))
            {
                if (k != null)
                    return k.GetValue(subKey);
            }
            return null;

        }

        /// <summary>
        /// Set user setting
        /// </summary>
        /// <param name="key">Key to get</param>
        /// <param name="o">Value to set</param>
        /// <returns>True if successful</returns>
        public bool SetUserSetting(string key, object o)
        {
            // The registry value kind is inferred from the runtime type of o; see writeRegFont.
            _userRegKey.SetValue(key, o);
            return true;
        }

        /// <summary>
        /// Delete a user setting from the registry
        /// </summary>
        /// <param name="key">The key to get</param>
        public void DeleteUserSetting(string key)
        {
            try
            {
                // Any failure, including a value that does not exist, is ignored.
                _userRegKey.DeleteValue(key);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Delete a user value from the registry
        /// </summary>
        /// <param name="key">The key to get</param>
        /// <param name="value">The value to delete</param>
        public void DeleteUserValue(string key, string value)
        {
            // Opened writable because a value is deleted through it. The existence check avoids
            // the exception DeleteValue throws for a missing name.
            using (var k = _userRegKey.OpenSubKey(key, true))
            {
                if (k != null)
                {
                    var exists = k.GetValueNames().Any(x => x == value);
                    if (exists)
                        k.DeleteValue(value);
                }
            }
        }

        /// <summary>
        /// Set user setting
        /// </summary>
        /// <param name="key">Key where setting should be stored</param>
        /// <param name="subKey">subKey where setting should be stored</param>
        /// <param name="o">Value to set</param>
        /// <returns>True if successful</returns>
        public bool SetUserSetting(string key, string subKey, object o)
        {
            using (RegistryKey k = _userRegKey.CreateSubKey(key))
            {
                if (k != null)
                {
                    k.SetValue(subKey, o);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Get a font from the registry given the key and subkey
        /// </summary>
        /// <param name="key">Key where setting should be</param>
        /// <param name="subkey">subkey where setting should be</param>
        /// <returns>Font if key found, null otherwise</returns>
        public Font GetUserFont(string key, string subkey)
        {
            Font f = null;
            // Opened read-only so that a missing key or subkey returns null instead of being
            // created.
            using (RegistryKey k = _userRegKey.OpenSubKey(key))
            {
                if (k != null)
                {
                    using (RegistryKey k1 = k.OpenSubKey(subkey))
                    {
                        if (k1 != null)
                            f = readRegFont(k1);
                    }
                }
            }
            return f;
        }

        /// <summary>
        /// Write out a font to the registry
        /// </summary>
        /// <param name="key">Key where to write</param>
        /// <param name="subKey">Sub Key where to write</param>
        /// <param name="f">f Font to write out</param>
        /// <returns>True if writing successful, false otherwise</returns>
        public bool SetUserFont(string key, string subKey, Font f)
        {
            // Both levels are created if missing; an existing font under the same names is
            // overwritten.
            using (RegistryKey k = _userRegKey.CreateSubKey(key))
            {
                if (k != null)
                {
                    using (RegistryKey k2 = k.CreateSubKey(subKey))
                    {
                        if (k2 != null)
                        {
                            writeRegFont(k2, f);
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the path where the exe resides
        /// </summary>
        public string ExePath
        {
            get
            {
                return GetExePath();
            }
        }

        /// <summary>
        /// User Path
        /// </summary>
        public string UserPath
        {
            get
            {
                // Created on each get if missing. Unlike GetApplicationDataPath, a failed create
                // throws to the caller.
                if (!Directory.Exists(_userPath))
                    Directory.CreateDirectory(_userPath);
                return _userPath;
            }
        }

        /// <summary>
        /// Returns the path where data files, that are not user specific, exist
        /// </summary>
        public string DataPath
        {
            get
            {
                if (!Directory.Exists(_dataPath))
                    Directory.CreateDirectory(_dataPath);
                return _dataPath;
            }
        }

        /// <summary>
        /// Returns cold and open atmosphere firmware directory path
        /// </summary>
        public string FirmwarePath
        {
            get
            {
                // Appended to the executable folder and never created here.
                var ret = GetExePath();
                ret += @"\Firmware";
                return ret;
            }
        }
        #endregion

        /// <summary>
        /// Gets the current running exe path
        /// </summary>
        /// <returns></returns>
        public static string GetExePath()
        {
            // The strategy for resolving the executable path is to get the path of the entry assembly.
            // If it's not available, get the path of the calling assembly.
            // If that's not available, get the path of the executing assembly.
            Assembly a = Assembly.GetEntryAssembly();
            // The entry assembly can be null, e.g. when managed code is hosted from unmanaged
            // code. The calling assembly here is the one that called GetExePath.
            if (a == null)
                a = Assembly.GetCallingAssembly();
            if (a == null)
                a = Assembly.GetExecutingAssembly();

            if (a != null)
            {
                Uri u = new Uri(a.CodeBase);
                string pth = u.LocalPath;
                return Path.GetDirectoryName(pth);
            }
            throw new ApplicationException(utilResources.Preferences_GetExePath_Cannot_resolve_EXE_path);
        }
    }
}
