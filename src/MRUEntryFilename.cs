/*
 * Wraps a file name so that equality and hashing depend only on the name string, making two
 * entries built from the same name equal through ==, != and Equals.
 */
using System;
using System.Windows.Forms;
using System.Windows.Controls.Primitives;

namespace CalroVex.Utils
{	
	/// <summary>
	/// The filename referenced by this MRU list entry
	/// </summary>
	public class MRUEntryFilename
	{
        /// <summary>
        /// Built by the protected constructor, so its FileName stays null.
        /// </summary>
        private static readonly MRUEntryFilename empty = new MRUEntryFilename();

        private string _fileName;
        public string FileName
        {
            get { return _fileName; }
            protected set { _fileName = value; }
        }

        internal static MRUEntryFilename Empty
        {
            get { return empty; }
        }

        protected MRUEntryFilename() { }

        public MRUEntryFilename(string fileName) { this.FileName = fileName; }

        public override string ToString() { return this.FileName; }

        public static bool operator ==(MRUEntryFilename left, MRUEntryFilename right)
        {
            // Casting to object avoids calling this operator recursively; a null left side equals
            // only a null right side.
            if (((object)left) == null) return ((object)left) == ((object)right);
            else return left.Equals(right);
        }

        public static bool operator !=(MRUEntryFilename left, MRUEntryFilename right)
        {
            if (((object)left) == null) return !(((object)left) == ((object)right));
            else return !left.Equals(right);
        }

        public override bool Equals(object obj)
        {
            MRUEntryFilename entry = obj as MRUEntryFilename;
            // String == is ordinal and case-sensitive, so "a.txt" and "A.txt" differ.
            if (entry != null) return entry._fileName == this._fileName;
            return false;
        }

        public override int GetHashCode()
        {
            // A null name hashes to 0, matching Equals, which treats two null names as equal.
            return _fileName == null ? 0 : _fileName.GetHashCode();
        }
    }
}
