/*
 * Application-wide contracts: a user-level enum; the main application object, which exposes the
 * main form, preferences, guardian, idle scheduler, shutdown and batch flags and UI-thread
 * marshalling; and a preferences store over registry settings, fonts and standard paths. Settings
 * are addressed by a key and an optional subkey, and some overloads also take a defValue.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

using CalroVex.PublicInterfaces.Guardian;

#endregion

namespace CalroVex.Utils
{
    #region Enumerations

    /// <summary>
    /// SuperUser is 0 and Limited is 5. Numeric comparisons between levels follow declaration order
    /// only.
    /// </summary>
    public enum UserLevels
    {
        SuperUser,
        Engineering,
        Service,
        Administrator,
        Normal,
        Limited
    }

    #endregion

    public interface IMainApp
    {
        Form MainForm
        {
            get;
        }

        IPreferences Prefs
        {
            get;
        }

        UserLevels UserLevel
        {
            get;
        }

        IGuardian Guardian
        {
            get;
            set;
        }

        bool GuardianCanCalibrate
        {
            get;
        }

        IClientScheduler IdleScheduler
        {
            get;
        }

        bool IsShuttingDown
        {
            get;
            set;
        }

        bool InBatchAnalysis
        {
            get;
            set;
        }

        bool InvokeRequiredForUI
        {
            get;
        }

        /// <summary>
        /// Both invoke methods take a Delegate plus params object[], so the compiler cannot check
        /// the arguments against the delegate's parameters. A mismatch shows up only when the call
        /// is made.
        /// </summary>
        void BeginInvokeForUI(Delegate method, params object[] args);

        void InvokeForUI(Delegate method, params object[] args);

        string GetCurrentUserName();

        AppType AppType
        {
            get;
        }
    }

    public interface IPreferences
    {
        /// <summary>
        /// The params array lets callers pass zero or more extra path parts after the scope.
        /// </summary>
        string GetApplicationDataPath(ApplicationDataScope scope, params string[] additional);

        string GetDocumentsPath(params string[] additional);

        object GetUserSetting(string key, object defValue);

        /// <summary>
        /// [Localizable(false)] tells localization tooling that key and subkey are identifiers, not
        /// UI text.
        /// </summary>
        object GetUserSetting([Localizable(false)] string key, [Localizable(false)] string subkey, object defValue);

        RegistryKey GetUserKey(string key);

        RegistryKey GetUserKey(string key, string subkey);

        object GetUserSetting([Localizable(false)] string key);

        object GetUserSetting(string key, string subKey);

        bool SetUserSetting(string key, object o);

        bool SetUserSetting([Localizable(false)] string key, [Localizable(false)] string subKey, object o);

        void DeleteUserSetting(string key);

        void DeleteUserValue(string key, string value);

        Font GetUserFont(string key, string subkey);

        bool SetUserFont(string key, string subKey, Font f);

        void RegFlush();

        string ExePath
        {
            get;
        }

        string UserPath
        {
            get;
        }

        string DataPath
        {
            get;
        }

        string FirmwarePath
        {
            get;
        }
    }
}
