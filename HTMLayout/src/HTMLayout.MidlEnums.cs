namespace HTMLayout
{
    /// <summary>
    /// Box areas step by 16 from ContentBox at zero, so every value keeps the low four bits clear.
    /// </summary>
    public enum __MIDL___MIDL_itf_AxHTMLayout_0000_0000_0001: int
    {
        ContentBox = 0,
        PaddingBox = 16,
        BorderBox = 32,
        MarginBox = 48,
        BackImageArea = 64,
        ForeImageArea = 80,
        ScrollableArea = 96,
    }

    public enum __MIDL___MIDL_itf_AxHTMLayout_0000_0000_0002: int
    {
        /// <summary>
        /// Numbering starts at 1, so zero matches none of these.
        /// </summary>
        RootRelative = 1,
        SelfRelative = 2,
        ContainerRelative = 3,
        ViewRelative = 4,
    }
}
