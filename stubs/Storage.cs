// Stand-in for XNA Framework 3.1: storage devices and containers, written from what the game
// calls. A container is a folder for its title under the user's local application data.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        /// <summary>
        /// Where containers are made; tests point it at a temporary folder.
        /// </summary>
        internal static string Root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

        internal StorageDevice() { }

        public bool IsConnected { get { return true; } }

        public StorageContainer OpenContainer(string titleName)
        {
            return new StorageContainer(Path.Combine(Root, titleName));
        }
    }

    public class StorageContainer : IDisposable
    {
        internal StorageContainer(string path)
        {
            Directory.CreateDirectory(path);
            Path = path;
        }

        public string Path { get; private set; }

        public void Dispose() { }
    }
}
