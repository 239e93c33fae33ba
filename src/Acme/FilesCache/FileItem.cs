namespace Acme.FilesCache
{
    /// <summary>
    /// A file to download: a kept copy of the same Url and Version serves for Lifetime seconds.
    /// </summary>
    public class FileItem
    {
        public string Url;
        public int Version;
        public int Lifetime;
    }
}
