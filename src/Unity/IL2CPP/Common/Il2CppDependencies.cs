/*
 * The dependencies folder beside the il2cpp root: whether it is there, and where a Mono install
 * sits in it, in the builds layout.
 */
using NiceIO;

namespace Unity.IL2CPP.Common
{
	public static class Il2CppDependencies
	{
		public static NPath Root
		{
			get { return CommonPaths.Il2CppDependencies; }
		}

		public static bool Available
		{
			get { return Root != null && Root.DirectoryExists(); }
		}

		public static NPath MonoInstall(string installName)
		{
			return Root.Combine(installName, "builds");
		}
	}
}
