using Akavache.Sqlite3;

namespace Ralmevik
{
    [Preserve]
    public static class LinkerPreserve
    {
        /// <summary>
        /// Running this constructor always throws; the typeof reference keeps
        /// SQLitePersistentBlobCache from being trimmed, so the type must never be touched at
        /// runtime.
        /// </summary>
        static LinkerPreserve()
        {
            // This statement ensures that Akavache.Sqlite3 won't get trimmed by the linker.
            throw new System.Exception(typeof(SQLitePersistentBlobCache).FullName);
        }
    }
}
