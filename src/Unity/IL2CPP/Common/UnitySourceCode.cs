/*
 * Finds the engine source tree root once, in a static constructor; Available is true exactly when
 * that root is non-null.
 */
using NiceIO;
using System;

namespace Unity.IL2CPP.Common
{
	public static class UnitySourceCode
	{
		public static bool Available
		{
			get
			{
				return Paths.UnityRoot != null;
			}
		}

		public static class Paths
		{
			static readonly NPath _unityRoot;

			static Paths()
			{
				var envUnityRootString = Environment.GetEnvironmentVariable("IL2CPP_UNITY_ROOT");
				// An unset or empty IL2CPP_UNITY_ROOT falls through to searching for a build.pl
				// directory above the parent of Il2CppRoot.
				if (!string.IsNullOrEmpty(envUnityRootString))
				{
					_unityRoot = envUnityRootString.ToNPath();
				}
				else
				{
					// With no Il2CppRoot the root stays null, and Available reports false.
					_unityRoot = CommonPaths.Il2CppRoot == null
						? null
						: CommonPaths.Il2CppRoot.Parent.ParentContaining("build.pl");
				}
			}

			public static NPath UnityRoot
			{
				get
				{
					return _unityRoot;
				}
			}
		}
	}
}
