namespace SQLite
{
    /// <summary>
    /// These are bit flags. AllImplicit is ImplicitPK | ImplicitIndex (1 | 2 = 3). The full-text
    /// values start at 0x100, clear of the low bits.
    /// </summary>
    [System.Flags]
    public enum CreateFlags
    {
        /// <summary>
        /// Don't automatically create the primary key.
        /// </summary>
        None = 0,
        /// <summary>
        /// Create a primary key for properties called 'Id' or '{type name}Id' (case insensitive).
        /// This avoids the need for the [PrimaryKey] attribute.
        /// </summary>
        ImplicitPK = 1,
        /// <summary>
        /// Create indices for properties ending in 'Id' (case insensitive).
        /// </summary>
        ImplicitIndex = 2,
        /// <summary>
        /// Create a primary key for properties called 'Id' or '{type name}Id' (case insensitive),
        /// and create an indices for properties ending in 'Id' (case insensitive).
        /// </summary>
        AllImplicit = 3,
        /// <summary>
        /// Force the primary key property to be auto incrementing.
        /// This avoids the need for the [AutoIncrement] attribute.
        /// </summary>
        AutoIncPK = 4,
        /// <summary>
        /// Create virtual table using FTS3
        /// </summary>
        FullTextSearch3 = 0x100,
        /// <summary>
        /// Create virtual table using FTS4
        /// </summary>
        FullTextSearch4 = 0x200
    }

    [System.Flags]
    public enum SQLiteOpenFlags
    {
        ReadOnly = 1, ReadWrite = 2, Create = 4,
        NoMutex = 0x8000, FullMutex = 0x10000,
        SharedCache = 0x20000, PrivateCache = 0x40000,
        /// <summary>
        /// The protection values share bits. For example 0x00300000 = 0x00100000 | 0x00200000.
        /// Compare them as a group, not with HasFlag.
        /// </summary>
        ProtectionComplete = 0x00100000,
        ProtectionCompleteUnlessOpen = 0x00200000,
        ProtectionCompleteUntilFirstUserAuthentication = 0x00300000,
        ProtectionNone = 0x00400000
    }

    /// <summary>
    /// The values are implicit (0, 1, 2), so reordering them changes the stored numbers.
    /// </summary>
    public enum NotifyTableChangedAction
    {
        Insert,
        Update,
        Delete,
    }
}
