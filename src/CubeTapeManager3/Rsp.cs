namespace CubeTapeManager3
{
    /// <summary>
    /// Status bytes the device puts in place of a record's id or type when a read fails.
    /// </summary>
    public enum Rsp : byte
    {
        ERROR_READING_BATCH_REC = 0xE1,
        ERROR_READING_ALIBI_REC = 0xE2,
    }
}
