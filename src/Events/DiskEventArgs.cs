/*
 * Event data for one disk change. On top of the severity and snapshot that BaseEventArgs keeps, it
 * carries the kind of change and the disk table it concerns, and only the constructor sets them.
 */
namespace IAStorUtil.Events {
    public class DiskEventArgs : BaseEventArgs {

        #region Properties

        public DiskEventType EventType {
            get;
            private set;
        }

        public DiskTable Disk {
            get;
            private set;
        }

        #endregion

        #region Constructor

        public DiskEventArgs(EventSeverity severity, SystemData data, DiskEventType eventType, DiskTable disk)
            : base(severity, data) {
            EventType = eventType;
            Disk = disk;
        }

        #endregion
    }
}
