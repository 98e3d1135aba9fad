/*
 * Serializable BaseAction that carries one uint handle, set only by its constructor.
 */
using System;

namespace IAStorUtil.StorageAction {
    [Serializable]
    public sealed class DiskReset : BaseAction {

        #region Properties

        public uint Handle { get; private set; }

        #endregion

        #region Constructor

        public DiskReset(uint handle) {
            Handle = handle;
        }

        #endregion
    }
}
