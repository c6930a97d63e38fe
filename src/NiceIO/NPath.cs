/*
 * An absolute file system path; a relative string is taken from the current folder. It combines
 * parts, walks up to parents, checks, lists, creates and deletes files and folders, and renders
 * itself with native, forward or backward slashes. ToNPath turns a string into one.
 */
using System;
using System.IO;
using System.Linq;

namespace NiceIO
{
    public class NPath
    {
        private readonly string _path;

        public NPath(string path)
        {
            _path = Path.GetFullPath(path);
        }

        /// <summary>
        /// A part may hold '/' separators of its own, such as "External/Mono/builds".
        /// </summary>
        public NPath Combine(params string[] append)
        {
            return new NPath(Path.Combine(new[] { _path }.Concat(append).ToArray()));
        }

        /// <summary>
        /// Null for the file system's root.
        /// </summary>
        public NPath Parent
        {
            get
            {
                var parent = Path.GetDirectoryName(_path);
                return parent == null ? null : new NPath(parent);
            }
        }

        /// <summary>
        /// This folder or the nearest one above it that holds an entry of that name, else null.
        /// </summary>
        public NPath ParentContaining(string name)
        {
            for (var directory = this; directory != null; directory = directory.Parent)
            {
                if (directory.Combine(name).Exists())
                    return directory;
            }
            return null;
        }

        public bool Exists()
        {
            return File.Exists(_path) || Directory.Exists(_path);
        }

        public bool DirectoryExists()
        {
            return Directory.Exists(_path);
        }

        public NPath[] Files(string pattern)
        {
            return Directory.GetFiles(_path, pattern, SearchOption.TopDirectoryOnly).Select(f => new NPath(f)).ToArray();
        }

        public string FileNameWithoutExtension
        {
            get { return Path.GetFileNameWithoutExtension(_path); }
        }

        public NPath CreateFile()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllBytes(_path, Array.Empty<byte>());
            return this;
        }

        /// <summary>
        /// Removes a file, or a folder with all it holds. Normal lets a failure, a missing path
        /// among them, throw; Soft ignores it.
        /// </summary>
        public void Delete(DeleteMode mode = DeleteMode.Normal)
        {
            try
            {
                if (Directory.Exists(_path))
                    Directory.Delete(_path, true);
                else if (File.Exists(_path))
                    File.Delete(_path);
                else
                    throw new FileNotFoundException("Nothing to delete at " + _path, _path);
            }
            catch (IOException) when (mode == DeleteMode.Soft)
            {
            }
            catch (UnauthorizedAccessException) when (mode == DeleteMode.Soft)
            {
            }
        }

        public override string ToString()
        {
            return _path;
        }

        public string ToString(SlashMode slashMode)
        {
            if (slashMode == SlashMode.Forward)
                return _path.Replace('\\', '/');
            if (slashMode == SlashMode.Backward)
                return _path.Replace('/', '\\');
            return _path;
        }
    }

    public static class Extensions
    {
        public static NPath ToNPath(this string path)
        {
            return new NPath(path);
        }
    }
}
