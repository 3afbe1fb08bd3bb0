using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;

using CalroVex.CommonComponents.General;
using CalroVex.PublicInterfaces;

namespace CalroVex.Utils
{
    /// <summary>
    /// Abstract class describing the most recently used list.
    /// </summary>
    public abstract class MRUList
    {
        #region fields
        
        /// <summary>
        /// The list is loaded lazily from preferences on first use of the indexer, Count or Add.
        /// </summary>
        private bool _loaded;
        /// <summary>
        /// This is the upper bound for MaxCount. It is also the initial value used until a
        /// constructor sets MaxCount.
        /// </summary>
        private const int DesignMaxCount = 10;
        private int _maxCount = DesignMaxCount;
        /// <summary>
        /// The entries of the list, most recent first.
        /// </summary>
        private readonly List<MRUEntryFilename> _entries = new List<MRUEntryFilename>();

        #endregion fields

        #region abstract members

        /// <summary>
        /// Gets the name of the category.
        /// </summary>
        /// <value>The name of the category.</value>
        protected abstract string CategoryName { get; }
        /// <summary>
        /// Gets the name of the MRU entry.
        /// </summary>
        /// <value>The name of the MRU entry.</value>
        protected abstract string MRUEntryName { get; }

        /// <summary>
        /// Gets the empty MRU entry.
        /// </summary>
        /// <returns>An entry representing an unused slot.</returns>
        protected abstract MRUEntryFilename GetEmptyMRUEntry();


        /// <summary>
        /// Creates the MRU entry from preference.
        /// </summary>
        /// <param name="text">The text.</param>
        protected abstract MRUEntryFilename CreateMRUEntryFromPreference(string text);

        #endregion abstract members

        #region properties

        /// <summary>
        /// Gets the <see cref="CalroVex.Utils.MRUEntryFilename"/> at the specified index.
        /// </summary>
        /// <value></value>
        public MRUEntryFilename this[int index] { get { if (!_loaded) { Load(); } return _entries[index]; } }

        /// <summary>
        /// Gets or sets the maximum number of items to hold.
        /// </summary>
        /// <value>The max count.</value>
        public int MaxCount
        {
            get { return _maxCount; }
            set
            {
                // MaxCount must lie in the range 1 to 10. Save and Load walk exactly this many
                // preference slots.
                CheckParameter.ForOutOfRange(value, 1, DesignMaxCount);
                _maxCount = value;
            }
        }
        /// <summary>
        ///  Gets the number of <see cref="CalroVex.Utils.MRUEntryFilename"/> instances in the list.
        /// </summary>
        /// <value></value>
        public int Count { get { if (!_loaded) { Load(); } return _entries.Count; } }

        #endregion properties
        #region methods
        /// <summary>
        /// Tweaks the menu item.
        /// </summary>
        /// <param name="mi">The mi.</param>
        /// <param name="menuName">Name of the menu.</param>
        /// <returns>True == this menu item represents an entry within this MRU list.</returns>
        public bool TweakMenuItem(MenuItemWrapper mi, [Localizable(false)] string menuName)
        {
            bool success = false;
            if (!string.IsNullOrEmpty(menuName))
            {
                int index;
                // The menu number is 1-based. It is turned into a list index by subtracting one,
                // except that 0 stays 0. This means both 0 and 1 map to the first entry.
                if (MenuCmdList.CmdStringToNumber(menuName, mi.MenuCmd, out index))
                {
                    if (index > 0)
                        index--;

                    // Slots beyond the current entries are hidden, so a menu with a fixed number
                    // of items shows only the files in use.
                    if (index < Count)
                    {
                        mi.Visible = true;
                        // The caption is the 1-based position and the file name without its folder
                        // or extension. For example, index 2 holding "C:\data\run7.dat" shows "3
                        // run7".
                        System.Text.StringBuilder sb = new System.Text.StringBuilder((index + 1).ToString(CultureInfo.CurrentCulture));
                        sb.Append(" ");
                        sb.Append(Path.GetFileNameWithoutExtension(this[index].FileName));
                        mi.Text = sb.ToString();
                    }
                    else
                    {
                        mi.Visible = false;
                    }
                    // True means the command belonged to this list, even when the item ended up
                    // hidden.
                    success = true;
                }
            }
            return success;
        }

        /// <summary>
        /// Returns an unaltered copy of the MRUEntryFilename associated with the given MenuItemWrapper
        /// </summary>
        /// <param name="mi"></param>
        /// <param name="menuName"></param>
        /// <returns></returns>
        public MRUEntryFilename GetMRUEntryForMenuItem(MenuItemWrapper mi, [Localizable(false)] string menuName)
        {
            // Null is returned when the command does not belong to this list or points past the
            // current entries.
            MRUEntryFilename entryFilename = null;
            int index;
            if (MenuCmdList.CmdStringToNumber(menuName, mi.MenuCmd, out index))
            {
                if (index > 0)
                    index--;

                if (index < Count)
                {
                    entryFilename = this[index];
                }
            }
            return entryFilename;
        }
        /// <summary>
        /// Removes the MRUEntryFilename at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        public void RemoveAt(int index)
        {
            // Out-of-range indexes are ignored. Count loads the list first if needed. The removal
            // is not written to preferences until the next Add saves.
            if (index >= 0 && index < Count)
            {
                _entries.RemoveAt(index);
            }
        }

        /// <summary>
        /// Adds the specified entry.
        /// </summary>
        /// <param name="entry">The entry.</param>
        protected void Add(MRUEntryFilename entry)
        {
            // The list must be loaded before the insert. Otherwise the next lazy Load would clear
            // the new entry.
            if (!_loaded)
            {
                Load();
            }
            // An entry already present is moved to the front instead of being duplicated.
            int index = FindIndex(entry);
            if (index != -1)
            {
                _entries.RemoveAt(index);
            }
            _entries.Insert(0, entry);
            // A single insert can exceed MaxCount by at most one, so dropping the last (oldest)
            // entry restores the limit.
            if (_entries.Count > MaxCount)
            {
                _entries.RemoveAt(_entries.Count - 1);
            }
            Save();
        }
        private int FindIndex(MRUEntryFilename entry)
        {
            int index = -1;
            // The search stops at the first match, so only one existing copy is moved.
            for (int i = 0; i < _entries.Count && index == -1; i++)
            {
                if (_entries[i] == entry)
                {
                    index = i;
                }
            }
            return index;
        }
        private void Save()
        {
            string cat = CategoryName;
            IPreferences prefs = MainApp.App.Prefs;
            string entryName = MRUEntryName;

            // Each entry goes to a slot named MRUEntryName plus its index, for example "File0" and
            // "File1".
            for (int i = 0; i < Count; i++)
            {
                string value = entryName + i.ToString(CultureInfo.InvariantCulture);
                prefs.SetUserSetting(cat, value, _entries[i].ToString());
            }
            // Unused slots up to MaxCount are written with the empty entry. Stale values from a
            // longer list are overwritten, and Load skips these slots.
            for (int i = Count; i < MaxCount; i++)
            {
                string value = entryName + i.ToString(CultureInfo.InvariantCulture);
                prefs.SetUserSetting(cat, value, GetEmptyMRUEntry().ToString());
            }
        }

        /// <summary>
        /// Load from preferences.
        /// </summary>
        private void Load()
        {
            _entries.Clear();
            string cat = CategoryName;
            IPreferences prefs = MainApp.App.Prefs;
            string entryName = MRUEntryName;
            // A slot that is missing from preferences, or holds the empty entry's text, is treated
            // as unused.
            string defaultValue = GetEmptyMRUEntry().ToString();
            for (int i = 0; i < MaxCount; i++)
            {
                string value = entryName + i.ToString(CultureInfo.InvariantCulture);
                string itemValue = (string)prefs.GetUserSetting(cat, value, defaultValue);
                // Unused slots are skipped rather than kept as gaps, so stored slots 0 and 2 load
                // as entries 0 and 1.
                if (itemValue != defaultValue)
                {
                    MRUEntryFilename entry = CreateMRUEntryFromPreference(itemValue);
                    _entries.Add(entry);
                }
            }
            // The flag is set after reading so that Count, used inside Save and RemoveAt, does not
            // trigger another load.
            _loaded = true;
        }
        #endregion
    }

    /// <summary>
    /// A MRUList who's entries only contain a file name.
    /// </summary>
    public class MRUListNameOnly : MRUList
    {
        private readonly string _category;
        private readonly string _preferenceEntryName;
        /// <summary>
        /// Initializes a new instance of the <see cref="CalroVex.Utils.MRUListNameOnly"/> class.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="MRUEntryName">Name of the MRU entry.</param>
        /// <param name="maxCount">The max count.</param>
        public MRUListNameOnly([Localizable(false)] string category, [Localizable(false)] string MRUEntryName, int maxCount)
        {
            _category = category;
            _preferenceEntryName = MRUEntryName;
            // This goes through the range check, so a maxCount outside 1 to 10 fails during
            // construction.
            MaxCount = maxCount;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CalroVex.Utils.MRUListNameOnly"/> class.
        /// </summary>
        protected MRUListNameOnly()
        {
        }

        #region properties

        /// <summary>
        /// Gets the name of the category.
        /// </summary>
        /// <value>The name of the category.</value>
        protected override string CategoryName
        {
            get { return _category; }
        }

        /// <summary>
        /// Gets the name of the MRU entry.
        /// </summary>
        /// <value>The name of the MRU entry.</value>
        protected override string MRUEntryName
        {
            get { return _preferenceEntryName; }
        }

        #endregion properties
        #region methods
        /// <summary>
        /// Adds the specified file.
        /// </summary>
        /// <param name="filename">The file.</param>
        public void Add(string filename)
        {
            // Adding moves the file to the top, trims the list to MaxCount and saves to
            // preferences immediately.
            Add(new MRUEntryFilename(filename));
        }

        /// <summary>
        /// Gets the empty MRU entry.
        /// </summary>
        /// <returns>An entry with an empty file name.</returns>
        protected override MRUEntryFilename GetEmptyMRUEntry()
        {
            // The empty file name marks an unused slot, both when saving and when comparing during
            // Load.
            return new MRUEntryFilename(string.Empty);
        }

        /// <summary>
        /// Creates the MRU entry from preference.
        /// </summary>
        /// <param name="text">The text.</param>
        protected override MRUEntryFilename CreateMRUEntryFromPreference(string text)
        {
            return new MRUEntryFilename(text);
        }

        #endregion methods
    }
}
