/*
 * Scoped temporary storage. TempDirContext hands out random paths in one directory and cleans it
 * on Dispose unless told not to. TempFile picks an unused random name under the shared temp root
 * and deletes that path on Dispose.
 */
using System;
using System.IO;
using NiceIO;

namespace Unity.IL2CPP.Common
{
	public sealed class TempDirContext : IDisposable
	{
		public readonly NPath Directory;

		readonly bool _noClean;
		readonly bool _deleteRootDirectory;

		internal TempDirContext(NPath directory, bool noClean, bool deleteRootDirectory)
		{
			Directory = directory;
			_noClean = noClean;
			_deleteRootDirectory = deleteRootDirectory;
		}

		public void Dispose()
		{
			// Cleanup is skipped when noClean was requested or the directory is already gone;
			// _deleteRootDirectory is passed on to decide the root's fate.
			if (!_noClean && Directory.Exists())
			{
				TempDir.ForgivingCleanDirectory(Directory, _deleteRootDirectory);
			}
		}

		public NPath CreateRandomFile()
		{
			return RandomPath().CreateFile();
		}

		/// <summary>
		/// Only builds a name, with no existence check; CreateRandomFile is the call that actually
		/// creates it.
		/// </summary>
		public NPath RandomPath()
		{
			return Directory.Combine(Path.GetRandomFileName());
		}
	}

	public sealed class TempFile : IDisposable
	{
		public readonly NPath Path;

		TempFile(NPath path)
		{
			Path = path;
		}

		public static TempFile CreateRandom()
		{
			var random = TempDir.Il2CppTemporaryDirectoryRoot.Combine(System.IO.Path.GetRandomFileName());
			// Retries until the name is unused; no file is created here, only the path is
			// reserved.
			while (random.Exists())
			{
				random = TempDir.Il2CppTemporaryDirectoryRoot.Combine(System.IO.Path.GetRandomFileName());
			}

			return new TempFile(random);
		}

		public void Dispose()
		{
			// The existence check lets Dispose run safely when the file was never written or was
			// already removed.
			if (Path.Exists())
			{
				Path.Delete(DeleteMode.Normal);
			}
		}
	}
}
