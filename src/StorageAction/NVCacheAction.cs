/*
 * Serializable BaseAction holding parameters for a cache volume: disk, size and strip size, plus a
 * RAID level and name that only the constructor sets.
 */
using System;
using IAStorCommon;

namespace IAStorUtil.StorageAction {
    [Serializable]
    public sealed class NVCacheAction : BaseAction {
        public const string MinimumCacheSize = "18.6 GB";
        /// <summary>
        /// 19046 MB divided by 1024 is about 18.6, matching the display string above.
        /// </summary>
        public const uint MinimumCacheSizeMB = 19046; 
        public int CacheDisk { get; set; }
        public RaidType CacheVolumeRaidLevel { get; private set; }
        public uint CacheSize { get; set; }
        public string CacheVolumeName { get; private set; }
        public StripSize CacheStripSize { get; set; }

        public NVCacheAction() {
            CacheVolumeRaidLevel = RaidType.RaidSdr0;
            CacheSize            = 0;
            CacheVolumeName      = "Cache Volume";
            CacheDisk            = -1;
        }
    }
}
