/*
 * Serializable BaseAction carrying a single uint handle that only its constructor assigns.
 */
using System;

namespace IAStorUtil.StorageAction {
    [Serializable]
    public sealed class PortLocate : BaseAction {

        #region Properties

        public uint Handle { get; private set; }

        #endregion

        #region Constructor

        public PortLocate(uint handle) {
            Handle = handle;
        }

        #endregion
    }
}
