using System;

namespace IAStorUtil.StorageAction
{
    /// <summary>
    /// Base Class for Actions.
    /// </summary>
    [Serializable]
    public abstract class BaseAction
    {
        /// <summary>
        /// Base Ctor for derived classes
        /// </summary>
        protected BaseAction()
        {
            // Every action starts as NotExecuted, so an action that never reaches the service is
            // distinguishable from one that ran and reported a result.
            Error = SdiError.NotExecuted;
        }

        /// <summary>
        /// Result of execution.
        /// </summary>
        public SdiError Error { get; set; }
    }

    /// <summary>
    /// Action for setting the coalescer policy for the file system for a volume
    /// </summary>
    [Serializable]
    public sealed class VolumeSetCoalescerPolicy : BaseAction
    {
        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="handle">Handle for volumw</param>
        /// <param name="readPolicyEnable">This parameter indicates whether the minifilter driver should enable read coalescing for the target volume.</param>
        /// <param name="writePolicyEnable">This parameter indicates whether the minifilter driver should enable write coalescing for the target volume.</param>
        public VolumeSetCoalescerPolicy(uint handle, bool readPolicyEnable, bool writePolicyEnable)
        {
            // Handle and both policy flags are fixed at construction; the private setters leave
            // them read-only to other code once the action is built.
            Handle = handle;
            ReadPolicyEnable = readPolicyEnable;
            WritePolicyEnable = writePolicyEnable;
        }

        /// <summary>
        /// Handle for Specified Volume.
        /// </summary>
        public uint Handle { get; private set; }

        /// <summary>
        /// This parameter indicates whether the minifilter driver should enable read coalescing for the target volume.
        /// </summary>
        public bool ReadPolicyEnable { get; private set; }

        /// <summary>
        /// This parameter indicates whether the minifilter driver should enable write coalescing for the target volume.
        /// </summary>
        public bool WritePolicyEnable { get; private set; }
    }

    /// <summary>
    /// Action for recovering a volume.
    /// </summary>
    [Serializable]
    public sealed class VolumeRecover : BaseAction
    {
        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="handle">Handle for volume</param>
        public VolumeRecover(uint handle)
        {
            // The volume handle is the only input; it cannot be changed after construction.
            Handle = handle;
        }

        /// <summary>
        /// Handle for Specified Volume.
        /// </summary>
        public uint Handle { get; private set; }
    }

    /// <summary>
    /// Action for a IRRT sync operation.
    /// </summary>
    [Serializable]
    public sealed class VolumeIrrtSync : BaseAction
    {
        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="handle">Handle for volume</param>
        public VolumeIrrtSync(uint handle)
        {
            // Same single-handle shape as the other volume actions; only the action type tells the
            // service which operation to run.
            Handle = handle;
        }

        /// <summary>
        /// Handle for Specified Volume.
        /// </summary>
        public uint Handle { get; private set; }
    }

    /// <summary>
    /// Action for a IRRT SWAP operation.
    /// </summary>
    [Serializable]
    public sealed class VolumeIrrtSwapDisks : BaseAction
    {
        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="handle">Handle for volume</param>
        public VolumeIrrtSwapDisks(uint handle)
        {
            // Only the volume handle is passed; the action type alone selects the swap operation.
            Handle = handle;
        }

        /// <summary>
        /// Handle for Specified Volume.
        /// </summary>
        public uint Handle { get; private set; }
    }

    /// <summary>
    /// Action for forcing an update DPP.
    /// </summary>
    [Serializable]
    public sealed class SystemRefreshPartitionInfo : BaseAction
    {
        /// <summary>
        /// Ctor
        /// </summary>
        public SystemRefreshPartitionInfo()
        {
        }
    }

}
