/*
 * The folders everything else is found from: the il2cpp root named by IL2CPP_ROOT (null when it
 * is unset or empty), its build folder, and the il2cpp-deps folder beside it. The variable is read
 * on every call.
 */
using System;
using NiceIO;

namespace Unity.IL2CPP.Common
{
	public static class CommonPaths
	{
		public static NPath Il2CppRoot
		{
			get
			{
				var root = Environment.GetEnvironmentVariable("IL2CPP_ROOT");
				return string.IsNullOrEmpty(root) ? null : root.ToNPath();
			}
		}

		public static NPath Il2CppBuild
		{
			get { return Il2CppRoot.Combine("build"); }
		}

		public static NPath Il2CppDependencies
		{
			get
			{
				var root = Il2CppRoot;
				return root == null ? null : root.Parent.Combine("il2cpp-deps");
			}
		}
	}
}
