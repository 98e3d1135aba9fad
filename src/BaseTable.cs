using System;
using System.ComponentModel;
using System.Globalization;
using L10N = IAStorUtil.L10N;

namespace IAStorUtil
{
    /// <summary>
    /// Do not use this without marking it serializable, closed to user control
    /// </summary>
    [Serializable]
    public abstract class BaseTable : INotifyPropertyChanged
    {
        /// <summary>
        /// Zero is reserved as the invalid Id, so assigned Ids start from 1.
        /// </summary>
        private uint mId; // 0 is the reserved (invalid) value
        private bool mLocked = false;

        /// <summary>
        /// Unique Id for this type within the list.
        /// 
        /// This value is only valid for  the instance of the SystemData where it was created.
        /// </summary>
        public uint Id
        {
            get { return mId; }
            // Throws InvalidOperationException once LockTable has been called.
            set
            {
                CheckLock();
                mId = value;
            }
        }

        /// <summary>
        /// Lock this table and all sub tables.
        /// 
        /// Once locked a programming exception will be thrown upon any attempt to modify
        /// anything in the table.
        /// </summary>
        public void LockTable()
        {
            // Locking is one-way; nothing in this class unlocks a table.
            mLocked = true;
        }

        /// <summary>
        /// Internal Method per class to lock the entire table
        /// </summary>
        protected void CheckLock()
        {
            // Derived setters must call this before writing, or the lock is not enforced for their
            // fields.
            if (mLocked)
                throw new InvalidOperationException("cannot set values after class is locked");
        }

        #region Events
        /// <summary>
        /// EventHandler to post about a change in parameters.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        /// <summary>
        /// Internal Method used to alert a property has been update, must be called from a base
        /// class so that will be available.
        /// </summary>
        /// <param name="value">String representing the proprety name</param>
        protected void OnPropertyChanged(String value)
        {
            // Copy-free null check then invoke; a subscriber removed on another thread between the
            // two can still race.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(value));
            }
        }

        /// <summary>
        /// ID Based equals for IStor Types.  Automatically checks if the objects are of the same derived type.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // skip name check, no hurt to equal if cast is legit.
            if (this.GetType() != obj.GetType())
            {
                return false;
            }


            // Equality and hashing depend only on Id, so changing Id while the table sits in a
            // hash set or dictionary loses it there.
            return (this.Id == (obj as BaseTable).Id);

        }

        /// <summary>
        /// ID Based Hashing.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        /// <summary>
        /// Returns the calculated ID for this.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Invariant culture keeps the text identical across UI cultures.
            return (Id.ToString(CultureInfo.InvariantCulture));
        }
    }
}
