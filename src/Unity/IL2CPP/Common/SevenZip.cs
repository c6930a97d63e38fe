/*
 * Finds the 7-Zip command-line tool under the dependencies root for the current host OS. The
 * folder layout depends on whether the engine source tree was found, and Available also requires
 * the file to exist.
 */
using NiceIO;

namespace Unity.IL2CPP.Common
{
	public static class SevenZip
	{
		public static bool Available
		{
			get
			{
				return Il2CppDependencies.Available && Path.Exists();
			}
		}

		public static NPath Path
		{
			get
			{
				// With the source tree the tool sits in 7z/<os> folders, otherwise in 7za-<os>-x64
				// folders.
				if (UnitySourceCode.Available)
				{
					if (PlatformUtils.IsOSX())
						return Il2CppDependencies.Root.Combine("7z/osx/7za");
					if (PlatformUtils.IsLinux())
						return Il2CppDependencies.Root.Combine("7z/linux64/7za");

					// Windows is the fallback for any host that is neither OSX nor Linux.
					return Il2CppDependencies.Root.Combine("7z/win64/7za.exe");
				}

				if (PlatformUtils.IsOSX())
					return Il2CppDependencies.Root.Combine("7za-mac-x64/7za");
				if (PlatformUtils.IsLinux())
					return Il2CppDependencies.Root.Combine("7za-linux-x64/7za");

				return Il2CppDependencies.Root.Combine("7za-win-x64/7za.exe");
			}
		}
	}
}
