namespace IAStorCommon
{
    #region StripSize
    /// <summary>
    /// Strip size of a volume. Each value is the size in KB divided by two, the unit that
    /// VolumeTableConverters.GetVolumeStripSizeDisplay doubles back into KB. Size0 is the value of
    /// the RAID levels that take no strip size.
    /// </summary>
    public enum StripSize
    {
        Size0 = 0,
        Size4KB = 2,
        Size8KB = 4,
        Size16KB = 8,
        Size32KB = 16,
        Size64KB = 32,
        Size128KB = 64,
    };
    #endregion // StripSize
}
