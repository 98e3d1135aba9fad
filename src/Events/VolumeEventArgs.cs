/*
 * Event data for one volume change. Beside the severity and snapshot kept by BaseEventArgs, it
 * carries the kind of change and the volume table it concerns, and only the constructor assigns
 * them.
 */
namespace IAStorUtil.Events {
    public class VolumeEventArgs : BaseEventArgs {

        #region Properties

        public VolumeEventType EventType {
            get;
            private set;
        }

        public VolumeTable Volume {
            get;
            private set;
        }

        #endregion

        #region Constructor

        public VolumeEventArgs(EventSeverity severity, SystemData data, VolumeEventType eventType, VolumeTable volume)
            : base(severity, data) {
            EventType = eventType;
            Volume = volume;
        }

        #endregion
    }
}
