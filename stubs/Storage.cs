// Stand-in for Microsoft.Xna.Framework.Storage (XNA 3.1), which MonoGame does not have. There is
// no storage device to pick on these machines: the device is a folder, <root>/<title name>, where
// <root> is the SPLODE_STORAGE_ROOT environment variable or else the user's local application data.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        public bool IsConnected { get { return true; } }

        public StorageContainer OpenContainer(string titleName)
        {
            string root = Environment.GetEnvironmentVariable("SPLODE_STORAGE_ROOT");
            if (string.IsNullOrEmpty(root))
                root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            return new StorageContainer(System.IO.Path.Combine(root, titleName));
        }
    }

    public class StorageContainer : IDisposable
    {
        internal StorageContainer(string path)
        {
            Path = path;
            Directory.CreateDirectory(path);
        }

        public string Path { get; private set; }

        /// <summary>The folder the program runs from.</summary>
        public static string TitleLocation { get { return AppContext.BaseDirectory; } }

        public void Dispose() { }
    }
}
