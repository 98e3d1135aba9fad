/*
 * Abstract event arguments base that carries a severity and a SystemData value, both set only by
 * its constructor.
 */
using System;
using IAStorUtil;

namespace IAStorUtil {
    public abstract class BaseEventArgs : EventArgs {
        public EventSeverity Severity { get; private set; }
        public SystemData Data { get; private set; }

        protected BaseEventArgs(EventSeverity severity, SystemData data) {
            Severity = severity;
            Data     = data;
        }
    }
}
