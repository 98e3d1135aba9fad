/*
 * Serializable record of one port: its name and whether it has a disk, has a multiplier attached
 * and is internal; PortTableConverters.GetPortLocation reads IsInternal to choose the internal or
 * external location text.
 */
using System;

namespace IAStorUtil
{
    /// <summary>
    /// Port record; every setter calls CheckLock first.
    /// </summary>
    [Serializable]
    public class PortTable : BaseTable
    {
        #region private
        private string mPortName;
        private bool mPopulated;
        private bool mMultiplierAttached;
        private bool mIsInternal;
        #endregion

        #region properties
        public string PortName
        {
            get { return mPortName; }
            // CheckLock runs before the assignment, so if it throws, the field keeps its old
            // value; the other three setters follow the same order.
            set { CheckLock(); mPortName = value; }
        }

        /// <summary>
        /// True when a disk is attached to this port.
        /// </summary>
        public bool Populated
        {
            get { return mPopulated; }
            set { CheckLock(); mPopulated = value; }
        }

        public bool MultiplierAttached
        {
            get { return mMultiplierAttached; }
            set { CheckLock(); mMultiplierAttached = value; }
        }

        public bool IsInternal
        {
            get { return mIsInternal; }
            set { CheckLock(); mIsInternal = value; }
        }
        #endregion
    }
}
