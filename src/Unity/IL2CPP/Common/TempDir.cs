/*
 * The shared temp root (il2cpp in the system's temp folder) and the one way to get a
 * TempDirContext: an emptied folder under that root. Cleaning is forgiving, so an entry that
 * cannot be removed is left and the rest still goes.
 */
using System.IO;
using NiceIO;

namespace Unity.IL2CPP.Common
{
	public static class TempDir
	{
		public static NPath Il2CppTemporaryDirectoryRoot
		{
			get
			{
				var root = Path.GetTempPath().ToNPath().Combine("il2cpp");
				Directory.CreateDirectory(root.ToString());
				return root;
			}
		}

		public static void ForgivingCleanDirectory(NPath directory, bool deleteRootDirectory)
		{
			foreach (var entry in Directory.GetFileSystemEntries(directory.ToString()))
				entry.ToNPath().Delete(DeleteMode.Soft);

			if (deleteRootDirectory)
				directory.Delete(DeleteMode.Soft);
		}

		public static TempDirContext Empty(string name, bool noClean = false)
		{
			var directory = Il2CppTemporaryDirectoryRoot.Combine(name);
			if (directory.DirectoryExists())
				ForgivingCleanDirectory(directory, false);
			Directory.CreateDirectory(directory.ToString());
			return new TempDirContext(directory, noClean, true);
		}
	}
}
