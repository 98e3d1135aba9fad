/*
 * Event arguments that bundle lists of disk, volume and NVC event arguments alongside the
 * inherited severity and system data, all assigned once in the constructor.
 */
using System.Collections.ObjectModel;

namespace IAStorUtil.Events {
    public class ComprehensiveEventArgs : BaseEventArgs {

        #region Properties

        public ReadOnlyCollection<DiskEventArgs> DiskEvents {
            get;
            private set;
        }

        public ReadOnlyCollection<VolumeEventArgs> VolumeEvents {
            get;
            private set;
        }

        public ReadOnlyCollection<NvcEventArgs> NvcEvents
        {
            get;
            private set;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Stores the three collections as given, with no null check or copy; a ReadOnlyCollection
        /// still shows later changes made to the list it wraps.
        /// </summary>
        public ComprehensiveEventArgs(EventSeverity severity, SystemData data, ReadOnlyCollection<DiskEventArgs> diskEvents, ReadOnlyCollection<VolumeEventArgs> volumeEvents, ReadOnlyCollection<NvcEventArgs> nvcEvents)
            : base(severity, data) {
            DiskEvents = diskEvents;
            VolumeEvents = volumeEvents;
            NvcEvents = nvcEvents;
        }

        #endregion 
    }
}
