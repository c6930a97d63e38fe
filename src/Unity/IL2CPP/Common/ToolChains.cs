/*
 * Holds one shared instance for each of four toolchains found in the dependencies folder. The base
 * class gives default paths: TopLevelRoot is the dependencies folder, Root is TopLevelRoot/builds
 * and BuildsZip is TopLevelRoot/builds.zip. Subclasses build SDK and tool paths from
 * DirectoryName. Equality compares runtime types only, so any two instances of the same class are
 * equal.
 */
using System;
using NiceIO;

namespace Unity.IL2CPP.Common
{
	public static class ToolChains
	{
		public static readonly OSXDependenciesToolChain OSX = new OSXDependenciesToolChain();
		public static readonly WindowsDependenciesToolChain Windows = new WindowsDependenciesToolChain();
		public static readonly iOSDependenciesToolChain iOS = new iOSDependenciesToolChain();
		public static readonly AndroidDependenciesToolChain Android = new AndroidDependenciesToolChain();

		public abstract class BaseDependenciesToolChain
		{
			public abstract string DirectoryName { get; }

			protected BaseDependenciesToolChain()
			{
			}

			/// <summary>
			/// Defaults to whether the dependencies folder is available; AssertReadyToUse throws
			/// InvalidOperationException when this is false.
			/// </summary>
			public virtual bool Available
			{
				get => Il2CppDependencies.Available;
			}

			public virtual NPath Root
			{
				get => TopLevelRoot.Combine("builds");
			}

			public virtual NPath BuildsZip
			{
				get => TopLevelRoot.Combine("builds.zip");
			}

			public virtual NPath TopLevelRoot
			{
				get => CommonPaths.Il2CppDependencies;
			}

			public virtual void AssertReadyToUse()
			{
				if (!Available)
					throw new InvalidOperationException("The toolchain is not available");
			}

			/// <summary>
			/// Removes only the extracted Root folder, leaving BuildsZip in place.
			/// </summary>
			public void DeleteExtractedIfExists()
			{
				if (Root.Exists())
					Root.Delete();
			}

			public override string ToString()
			{
				return DirectoryName;
			}

			/// <summary>
			/// Hash and equality use the runtime type, so ToolChains.OSX equals a new
			/// OSXDependenciesToolChain().
			/// </summary>
			public override int GetHashCode()
			{
				return GetType().GetHashCode();
			}

			public override bool Equals(object obj)
			{
				if (obj == null)
					return false;

				return GetType() == obj.GetType();
			}

			public static bool operator ==(BaseDependenciesToolChain left, BaseDependenciesToolChain right)
			{
				// Two nulls compare equal, and a null against a non-null compares unequal;
				// otherwise the runtime types decide.
				if (object.ReferenceEquals(left, null) || object.ReferenceEquals(right, null))
					return object.ReferenceEquals(left, right);

				return left.GetType() == right.GetType();
			}

			public static bool operator !=(BaseDependenciesToolChain left, BaseDependenciesToolChain right)
			{
				return !(left == right);
			}
		}

		public class OSXDependenciesToolChain : BaseDependenciesToolChain
		{
			public OSXDependenciesToolChain()
			{
			}

			public override string DirectoryName
			{
				get => "mac-toolchain-10_12";
			}

			public NPath MacSDKDirectory
			{
				// Example: <deps>/mac-toolchain-10_12/MacOSX10.12.sdk.
				get => TopLevelRoot.Combine(string.Format("{0}/MacOSX10.12.sdk", DirectoryName));
			}

			/// <summary>
			/// Example: ToolPath("usr/bin") gives &lt;deps&gt;/mac-toolchain-10_12/usr/bin.
			/// </summary>
			public NPath ToolPath(string path)
			{
				return TopLevelRoot.Combine(DirectoryName, path);
			}
		}

		public class WindowsDependenciesToolChain : BaseDependenciesToolChain
		{
			public WindowsDependenciesToolChain()
			{
			}

			public override string DirectoryName
			{
				get => "vs2015-toolchain";
			}

			public NPath SDKDirectory
			{
				// Starts from the dependencies folder, not TopLevelRoot, giving
				// <deps>/vs2015-toolchain/vs2015/builds/SDK_v10, which lies inside this class's
				// Root.
				get => CommonPaths.Il2CppDependencies.Combine(string.Format("{0}/vs2015/builds/SDK_v10", DirectoryName));
			}

			public string SDKVersion
			{
				get => "10.0.17134.0";
			}

			/// <summary>
			/// Overriding this moves the inherited Root and BuildsZip to
			/// &lt;deps&gt;/vs2015-toolchain/vs2015/builds and builds.zip.
			/// </summary>
			public override NPath TopLevelRoot
			{
				get => CommonPaths.Il2CppDependencies.Combine(string.Format("{0}/vs2015", DirectoryName));
			}
		}

		public class iOSDependenciesToolChain : BaseDependenciesToolChain
		{
			public iOSDependenciesToolChain()
			{
			}

			public override string DirectoryName
			{
				get => "ios-tvos-toolchain";
			}

			public NPath iOSSDKDirectory
			{
				get => TopLevelRoot.Combine(string.Format("{0}/Xcode.app/Contents/Developer/Platforms/iPhoneOS.platform/Developer/SDKs/iPhoneOS10.1.sdk", DirectoryName));
			}

			public NPath ToolPath(string path)
			{
				// Tool paths resolve inside the XcodeDefault.xctoolchain folder of the bundled
				// Xcode.app.
				return TopLevelRoot.Combine(string.Format("{0}/Xcode.app/Contents/Developer/Toolchains/XcodeDefault.xctoolchain", DirectoryName), path);
			}
		}

		public class AndroidDependenciesToolChain : BaseDependenciesToolChain
		{
			public AndroidDependenciesToolChain()
			{
			}

			public override string DirectoryName
			{
				get => "android";
			}

			public NPath AndroidSDKDirectory
			{
				// Gives <deps>/android/builds/sdk, which is outside the inherited Root
				// (<deps>/builds).
				get => TopLevelRoot.Combine(string.Format("{0}/builds/sdk", DirectoryName));
			}

			public NPath AndroidNDKDirectory
			{
				get => TopLevelRoot.Combine(string.Format("{0}/builds/ndk", DirectoryName));
			}
		}
	}
}
