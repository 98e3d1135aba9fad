/*
 * Serializable BaseAction carrying a VolCacheSize value, NewSize, which only the constructor can
 * set because its setter is private.
 */
using System;
using IAStorCommon;

namespace IAStorUtil.StorageAction {
    [Serializable]
    public sealed class SystemSetVolCacheSize : BaseAction {

        #region Properties

        public VolCacheSize NewSize { get; private set; }

        #endregion

        #region Constructor

        public SystemSetVolCacheSize(VolCacheSize newSize) {
            NewSize = newSize;
        }

        #endregion
    }
}
