// Replacement for PCLStorage: LocalStorage is a real folder under the user's local data folder
// ($XDG_DATA_HOME or ~/.local/share), and folders and files do the real file work with
// PCLStorage's behaviour where the game relies on it (GetFileAsync of a missing file throws).
using System;
using System.IO;
using System.Threading.Tasks;

namespace PCLStorage
{
    public enum CreationCollisionOption
    {
        ReplaceExisting = 1
    }

    public enum NameCollisionOption
    {
        ReplaceExisting = 1
    }

    public enum FileAccess
    {
        Read,
        ReadAndWrite
    }

    public interface IFile
    {
        string Name { get; }
        string Path { get; }
        Task<Stream> OpenAsync(FileAccess fileAccess);
        Task RenameAsync(string newName, NameCollisionOption collisionOption);
        Task DeleteAsync();
    }

    public interface IFolder
    {
        string Name { get; }
        string Path { get; }
        Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option);
        Task<IFile> GetFileAsync(string name);
    }

    public interface IFileSystem
    {
        IFolder LocalStorage { get; }
    }

    public static class FileSystem
    {
        public static IFileSystem Current { get; } = new DesktopFileSystem();
    }

    class DesktopFileSystem : IFileSystem
    {
        public IFolder LocalStorage
        {
            get
            {
                string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Crocs_World_Construction_Kit");
                Directory.CreateDirectory(path);
                return new FileSystemFolder(path);
            }
        }
    }

    class FileSystemFolder : IFolder
    {
        public FileSystemFolder(string path)
        {
            Path = path;
        }

        public string Name
        {
            get { return System.IO.Path.GetFileName(Path); }
        }

        public string Path { get; private set; }

        public Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option)
        {
            string path = System.IO.Path.Combine(Path, desiredName);
            // As PCLStorage does, ReplaceExisting deletes the old file and creates a new one rather
            // than truncating it in place. On Linux, File.Create takes an exclusive advisory lock on
            // the file, so truncating in place fails with "being used by another process" while any
            // reader still has the old file open, for example in another process.
            File.Delete(path);
            File.Create(path).Dispose();
            return Task.FromResult<IFile>(new FileSystemFile(path));
        }

        public Task<IFile> GetFileAsync(string name)
        {
            string path = System.IO.Path.Combine(Path, name);
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("File does not exist: " + path);
            }
            return Task.FromResult<IFile>(new FileSystemFile(path));
        }
    }

    class FileSystemFile : IFile
    {
        public FileSystemFile(string path)
        {
            Path = path;
        }

        public string Name
        {
            get { return System.IO.Path.GetFileName(Path); }
        }

        public string Path { get; private set; }

        public Task<Stream> OpenAsync(FileAccess fileAccess)
        {
            if (fileAccess == FileAccess.Read)
            {
                return Task.FromResult<Stream>(File.OpenRead(Path));
            }
            return Task.FromResult<Stream>(File.Open(Path, FileMode.Open, System.IO.FileAccess.ReadWrite));
        }

        public Task RenameAsync(string newName, NameCollisionOption collisionOption)
        {
            string newPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Path), newName);
            File.Move(Path, newPath, true);
            Path = newPath;
            return Task.CompletedTask;
        }

        public Task DeleteAsync()
        {
            if (!File.Exists(Path))
            {
                throw new FileNotFoundException("File does not exist: " + Path);
            }
            File.Delete(Path);
            return Task.CompletedTask;
        }
    }

    public class Resource
    {
        public class String
        {
            public static int ApplicationName;
            public static int Hello;
        }
    }
}
