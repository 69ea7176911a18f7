namespace CPSim
{
    /// <summary>
    /// Texts of the messages shown to the user.
    /// </summary>
    public static class CPSimStrings
    {
        public const string strErrorLoadingFile = "Error loading file";
        public const string strCouldnotLoadCurrentDataSource = "Could not load the current data source";
        public const string strCannotConnect = "Cannot connect to the target";
        public const string strBadFileFormat = "Bad file format";
    }
}
