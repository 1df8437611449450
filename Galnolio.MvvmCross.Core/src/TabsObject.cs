/*
 * Holds a tab path as integer ids joined by '_', so ids {2, 0} are stored as "2_0". A consumer can
 * then read all ids at once or remove them from the front one at a time.
 */
using System.Collections.Generic;
using System.Linq;

namespace Galnolio.MvvmCross.Core
{
    public class TabsObject
    {
        #region Cosntants

        public const char SEPARATOR = '_';
        #endregion


        #region Properties
        public string TabId
        {
            get;
            private set;
        }

        public List<int> IDs
        {
            get
            {
                // Parses on every read. int.Parse throws FormatException when TabId is empty, for
                // example after PopId has consumed every id.
                return this.TabId.Split(SEPARATOR).Select(x => int.Parse(x)).ToList();
            }
        }

        #endregion

        #region Constructors
        public TabsObject(params int[] ids)
        {
            this.TabId = string.Join(SEPARATOR.ToString(), ids);
        }

        /// <summary>
        /// Stores the string without validation; a malformed part only fails later, inside IDs or
        /// PopId.
        /// </summary>
        public TabsObject(string ids)
        {
            this.TabId = ids;
        }
        #endregion

        #region Public metods
        public bool IsCombinedTabs()
        {
            if (string.IsNullOrEmpty(this.TabId))
            {
                return false;
            }
            return this.TabId.Contains(SEPARATOR.ToString());
        }

        /// <summary>
        /// Removes and returns the first id and shortens TabId. For "2_0" it returns 2 and leaves
        /// "0", then returns 0 and leaves "", and after that it returns null.
        /// </summary>
        public int? PopId()
        {
            if (string.IsNullOrEmpty(this.TabId))
            {
                return null;
            }

            if (this.IsCombinedTabs())
            {
                int intIndex = this.TabId.IndexOf(SEPARATOR);
                int idReturn = int.Parse(this.TabId.Substring(0, intIndex));
                this.TabId = this.TabId.Substring(intIndex + 1);
                return idReturn;
            }
            else
            {
                int idReturn = int.Parse(this.TabId);
                this.TabId = string.Empty;
                return idReturn;
            }
        }
        #endregion
    }
}
