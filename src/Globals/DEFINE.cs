namespace TimeTableLinking.Globals
{
    /// <summary>
    /// Shared constants.
    /// </summary>
    public static class DEFINE
    {
        /// <summary>
        /// A connection string that is not set yet: ConnectDatabase opens nothing while it is null.
        /// </summary>
        public const string NULL = null;
    }
}
