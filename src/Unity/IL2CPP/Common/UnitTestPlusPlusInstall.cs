/*
 * Finds the UnitTest++ install once, when the static Current field is initialized. The
 * dependencies folder is tried first, then the engine source tree, and it throws when neither is
 * available.
 */
using System;
using NiceIO;

namespace Unity.IL2CPP.Common
{
	public class UnitTestPlusPlusInstall
	{
		readonly NPath _installRoot;

		/// <summary>
		/// The private constructor makes Current the only instance.
		/// </summary>
		UnitTestPlusPlusInstall()
		{
			_installRoot = FindInstallRoot();
		}

		public NPath Path
		{
			get
			{
				return _installRoot;
			}
		}

		private static NPath FindInstallRoot()
		{
			if (Il2CppDependencies.Available)
			{
				return CommonPaths.Il2CppDependencies.Combine("UnitTest-cpp").Combine("UnitTest++");
			}

			// Thrown during static field initialization, so callers see it wrapped in a
			// TypeInitializationException on first use of the type.
			if (!UnitySourceCode.Available)
				throw new InvalidOperationException("Unable to find UnitTest++ install.");

			return UnitySourceCode.Paths.UnityRoot.Combine("External/UnitTest++/src");
		}

		public static UnitTestPlusPlusInstall Current = new UnitTestPlusPlusInstall();
	}
}
