/*
 * Event data for one cache change. Beside the severity and snapshot kept by BaseEventArgs, it
 * carries the kind of change and the cache table it concerns, and only the constructor sets them.
 */
namespace IAStorUtil.Events {
    public class NvcEventArgs : BaseEventArgs {

        #region Properties

        public NvcEventType EventType {
            get;
            private set;
        }

        public NVCacheTable Nvc {
            get;
            private set;
        }

        #endregion

        #region Constructor

        public NvcEventArgs(EventSeverity severity, SystemData data, NvcEventType eventType, NVCacheTable nvc)
            : base(severity, data) {
            EventType = eventType;
            Nvc = nvc;
        }

        #endregion
    }
}
