/*
 * The lookups over a folder layout: Mono installs, profiles, 7-Zip, toolchains, UnitTest++, the
 * source tree and the Xbox One plugin. Lookups that depend on the source tree run on a fresh load.
 */
using System;
using System.IO;
using System.Linq;
using NiceIO;
using Unity.IL2CPP.Common.Profiles;
using Xunit;

namespace Unity.IL2CPP.Common.Tests
{
	/// <summary>
	/// Each test lays out entries under its own temp folder with Root, which also points
	/// IL2CPP_ROOT at the layout's il2cpp folder, and compares reported paths with At of the
	/// expected relative path. Types whose statics read the environment once are reached through
	/// Fresh.Load with the dynamic New and Static helpers, after the test sets its variables. Other
	/// types are constructed directly. Tests run one at a time because they share the process
	/// environment.
	/// </summary>
	public class InstallTests : LayoutTest
	{
		const string Deps = "il2cpp-deps/";
		/// <summary>
		/// The trailing slash makes Root create these as folders: the lib/mono folder of each
		/// install's builds layout inside il2cpp-deps.
		/// </summary>
		const string NewProfiles = Deps + "MonoBleedingEdge/builds/monodistribution/lib/mono/";
		const string OldProfiles = Deps + "Mono/builds/monodistribution/lib/mono/";

		[Fact]
		public void MonoComesFromTheDependenciesFolderFirstInTheBuildsLayout()
		{
			// Both the builds layout in il2cpp-deps and a plain MonoBleedingEdge folder beside
			// il2cpp exist, and every assertion below expects the builds one.
			Root(NewProfiles, "MonoBleedingEdge/");
			var mono = new MonoInstallationNew();
			var distribution = At(Deps + "MonoBleedingEdge/builds/monodistribution");

			Assert.Equal(At(Deps + "MonoBleedingEdge/builds"), mono.Root.ToString());
			Assert.Equal(distribution, mono.Distribution.ToString());
			Assert.Equal(At(NewProfiles + "4.5/csc.exe"), mono.Csc.ToString());
			Assert.Equal(At(NewProfiles + "4.5/xbuild.exe"), mono.XBuild.ToString());
			Assert.Equal(At(Deps + "MonoBleedingEdge/builds/include"), mono.IncludeDirectory.ToString());
			Assert.Equal(Path.Combine(distribution, "bin", "cli"), mono.ExecutableForArch(true).ToString());
			// The builds layout throws here, while the plain layout in the next test returns an
			// EmbedRuntime folder.
			Assert.Throws<NotImplementedException>(() => mono.EmbedRuntimesDirectoryFor(PlatformUtils.Architecture.x64));

			var old = new MonoInstallationOld();
			// The old install has no csc and refuses. Its xbuild sits under the 2.0 profile rather
			// than 4.5.
			Assert.Throws<NotSupportedException>(() => old.Csc);
			Assert.Equal(At(OldProfiles + "2.0/xbuild.exe"), old.XBuild.ToString());
		}

		[Fact]
		public void MonoComesFromAPlainFolderBesideTheRootWithItsEmbedRuntime()
		{
			Root("MonoBleedingEdge/");
			var mono = new MonoInstallationNew();

			Assert.Equal(At("MonoBleedingEdge"), mono.Distribution.ToString());
			Assert.Equal(At("MonoBleedingEdge/EmbedRuntime"), mono.EmbedRuntimesDirectoryFor(PlatformUtils.Architecture.x86).ToString());
		}

		[Fact]
		public void WithTheSourceTreeMonoComesFromAPlainFolderElseTheSourceTreesBuilds()
		{
			Root(Deps, "Mono/");
			Environment.SetEnvironmentVariable("IL2CPP_UNITY_ROOT", At("unity"));
			var library = Fresh.Load();

			// No MonoBleedingEdge folder sits beside il2cpp, so the new install points into the
			// source tree, a path the layout never creates. The old install finds its plain Mono
			// folder.
			Assert.Equal(At("unity/External/MonoBleedingEdge/builds"), (string)library.New("MonoInstallationNew").Root.ToString());
			Assert.Equal(At("Mono"), (string)library.New("MonoInstallationOld").Root.ToString());
		}

		[Fact]
		public void AMissingMonoThrowsInvalidOperationException()
		{
			Root();
			var mono = new MonoInstallationNew();

			Assert.False(mono.Available);
			// Available answers false without throwing. Root throws, and its message holds the
			// plain folder it looked for.
			Assert.Contains(At("MonoBleedingEdge"), Assert.Throws<InvalidOperationException>(() => mono.Root).Message);
		}

		[Fact]
		public void RuntimeProfilesReadTheirInstallsProfileFolders()
		{
			// Mono.Posix.dll is laid out but absent from the expected references. The old install
			// gets only a unity folder, so no folder exists for the JIT profile.
			Root(NewProfiles + "unityaot/mscorlib.dll", NewProfiles + "unityaot/System.Xml.dll", NewProfiles + "unityaot/Mono.Posix.dll", OldProfiles + "unity/mscorlib.dll");
			var library = Fresh.Load();
			var aot = library.New("Profiles.UnityAotProfile");

			Assert.True(aot.Available);
			Assert.Equal(new[] { "mscorlib", "System.Xml" }, Names((object)aot.AllReferences));
			Assert.Equal(At(NewProfiles + "unityaot"), (string)library.Static("MonoInstall", "BleedingEdge").ProfilePath(aot).ToString());
			// The profile folder comes first in the search order, then its Facades folder.
			Assert.Equal(new[] { "unityaot", "Facades" }, ((System.Collections.IEnumerable)aot.SearchDirectories).Cast<object>().Select(d => Path.GetFileName(d.ToString())));
			Assert.False(library.New("Profiles.UnityJitProfile").Available);

			var legacy = library.New("Profiles.LegacyUnityProfile");
			Assert.Equal(new[] { "mscorlib" }, Names((object)legacy.AllReferences));
			Assert.Throws<NotSupportedException>(() => legacy.FacadesPath);
		}

		[Fact]
		public void EmptyTinyAndLegacyProfilesOverrideTheDefaults()
		{
			// Tiny reads the root's build folder. System.dll is present but not expected as a
			// reference.
			Root("il2cpp/build/Tiny/mscorlib.dll", "il2cpp/build/Tiny/System.dll");
			var tiny = new TinyProfile();
			Assert.True(tiny.Available);
			Assert.Equal(new[] { "mscorlib" }, Names(tiny.AllReferences));
			Assert.Equal(new[] { At("il2cpp/build/Tiny") }, tiny.SearchDirectories.Select(d => d.ToString()));
			Assert.Throws<NotSupportedException>(() => tiny.CompatibilityReferencesForNetStandard2);

			var empty = new EmptyApiProfile();
			Assert.Null(empty.ProfilePath);
			Assert.Empty(empty.AllReferences.Concat(empty.SearchDirectories).Concat(empty.MinimumReferences));
			Assert.Empty(empty.AdditionalMonoCSharpCompilerArguments);

			Assert.Equal(new[] { "-sdk:2", "-langversion:4" }, new Net20Profile().AdditionalMonoCSharpCompilerArguments);
			Assert.Equal(new[] { "UNITY" }, new LegacyUnityProfile().AdditionalManagedDefines);
			Assert.Equal(new[] { "-sdk:4.6", "-langversion:6" }, new UnityJitProfile().AdditionalMonoCSharpCompilerArguments);
			Assert.Equal(new[] { "NET_4_0", "UNITY_JIT" }, new UnityJitProfile().AdditionalCppDefines);
		}

		[Fact]
		public void ProfilesCompareByType()
		{
			// Separate instances of one profile class are equal and share a hash code. Null
			// compares equal only to null.
			Assert.True(new UnityJitProfile() == new UnityJitProfile());
			Assert.True(new UnityJitProfile() != new UnityAotProfile());
			Assert.Equal(new TinyProfile().GetHashCode(), new TinyProfile().GetHashCode());
			Assert.False(new TinyProfile().Equals(null));
			Assert.True((ProfileBase)null == null);
			Assert.False(new TinyProfile() == null);
		}

		[Fact]
		public void SevenZipIsInTheDependenciesFolderForThisLayout()
		{
			Root();
			Assert.False(SevenZip.Available);

			// Root adds to the same temp folder. Path and Available follow the disk on each read,
			// so the Delete below turns Available false without a fresh load.
			Root(Deps + "7za-linux-x64/7za");
			Assert.Equal(At(Deps + "7za-linux-x64/7za"), SevenZip.Path.ToString());
			Assert.True(SevenZip.Available);
			SevenZip.Path.Delete();
			Assert.False(SevenZip.Available);

			// With the source tree variable set, the fresh copy finds 7za under 7z/linux64 instead
			// of 7za-linux-x64.
			Root(Deps + "7z/linux64/7za");
			Environment.SetEnvironmentVariable("IL2CPP_UNITY_ROOT", At("unity"));
			var library = Fresh.Load();
			Assert.Equal(At(Deps + "7z/linux64/7za"), (string)library.Static("SevenZip", "Path").ToString());
			Assert.True(library.Static("SevenZip", "Available"));
		}

		[Fact]
		public void ToolchainsNeedTheDependenciesFolderAndGiveTheirPaths()
		{
			Root();
			Assert.Throws<InvalidOperationException>(() => ToolChains.Android.AssertReadyToUse());

			// A builds folder and builds.zip in il2cpp-deps are enough for the OSX toolchain to
			// pass its check and for iOS to report available.
			Root(Deps + "builds/x", Deps + "builds.zip");
			ToolChains.OSX.AssertReadyToUse();
			Assert.True(ToolChains.iOS.Available);
			Assert.Equal(At(Deps + "builds.zip"), ToolChains.OSX.BuildsZip.ToString());
			Assert.Equal(At(Deps + "mac-toolchain-10_12/usr/bin"), ToolChains.OSX.ToolPath("usr/bin").ToString());
			Assert.Equal(At(Deps + "vs2015-toolchain/vs2015/builds"), ToolChains.Windows.Root.ToString());
			Assert.Equal(At(Deps + "vs2015-toolchain/vs2015/builds/SDK_v10"), ToolChains.Windows.SDKDirectory.ToString());
			Assert.Equal(At(Deps + "android/builds/ndk"), ToolChains.Android.AndroidNDKDirectory.ToString());
			Assert.EndsWith("XcodeDefault.xctoolchain/usr/bin", ToolChains.iOS.ToolPath("usr/bin").ToString());

			// This removes the extracted Root but keeps the zip. The second call, with nothing
			// left to remove, must not throw.
			ToolChains.OSX.DeleteExtractedIfExists();
			Assert.False(ToolChains.OSX.Root.Exists());
			Assert.True(ToolChains.OSX.BuildsZip.Exists());
			ToolChains.OSX.DeleteExtractedIfExists();

			Assert.True(ToolChains.OSX == new ToolChains.OSXDependenciesToolChain());
			Assert.True(ToolChains.OSX != ToolChains.Windows);
			Assert.False(ToolChains.OSX.Equals(null));
		}

		[Fact]
		public void UnitTestPlusPlusComesFromTheDependenciesThenTheSourceTreeElseFails()
		{
			Root(Deps);
			// An empty il2cpp-deps folder is enough: the UnitTest-cpp path is returned though
			// nothing exists under it.
			Assert.Equal(At(Deps + "UnitTest-cpp/UnitTest++"), (string)Fresh.Load().Static("UnitTestPlusPlusInstall", "Current").Path.ToString());

			Temp.Combine(Deps).Delete();
			Environment.SetEnvironmentVariable("IL2CPP_UNITY_ROOT", At("unity"));
			Assert.Equal(At("unity/External/UnitTest++/src"), (string)Fresh.Load().Static("UnitTestPlusPlusInstall", "Current").Path.ToString());

			Environment.SetEnvironmentVariable("IL2CPP_UNITY_ROOT", null);
			// With neither folder, Current's static initializer throws. Static rethrows the
			// reflection wrapper's inner exception, so the test sees the
			// TypeInitializationException itself.
			var error = Assert.Throws<TypeInitializationException>(() => Fresh.Load().Static("UnitTestPlusPlusInstall", "Current"));
			Assert.IsType<InvalidOperationException>(error.InnerException);
		}

		[Fact]
		public void SourceTreeComesFromTheVariableElseFromBuildPlAboveTheRootsParent()
		{
			Assert.False(Fresh.Load().Static("UnitySourceCode", "Available"));

			Root("unity/build.pl", "unity/External/il2cpp/il2cpp/build.pl");
			// IL2CPP_ROOT is still Temp/il2cpp, and neither Temp nor any folder above it holds
			// build.pl, so the tree stays absent.
			Assert.False(Fresh.Load().Static("UnitySourceCode", "Available"));

			Environment.SetEnvironmentVariable("IL2CPP_ROOT", At("unity/External/il2cpp/il2cpp"));
			// The walk starts at the root's parent: unity/External/il2cpp and unity/External lack
			// build.pl, and unity has it. The root's own build.pl does not count.
			Assert.Equal(At("unity"), (string)Fresh.Load().Static("UnitySourceCode+Paths", "UnityRoot").ToString());

			Environment.SetEnvironmentVariable("IL2CPP_UNITY_ROOT", At("elsewhere"));
			Assert.Equal(At("elsewhere"), (string)Fresh.Load().Static("UnitySourceCode+Paths", "UnityRoot").ToString());
		}

		[Fact]
		public void XboxOnePluginSitsBesideTheRootElseInTheSourceTree()
		{
			Root();
			// Without the variable, the project sits in il2cpp-xboxone beside the root, and the
			// path is given though the layout never creates it.
			Assert.Equal(At("il2cpp-xboxone/plugin/il2cpp-xboxone.csproj"), (string)Fresh.Load().Static("XboxOnePaths", "PluginProjectPath").ToString());

			Environment.SetEnvironmentVariable("IL2CPP_UNITY_ROOT", At("unity"));
			Assert.Equal(At("unity/PlatformDependent/XboxOne/Tools/il2cpp/plugin/il2cpp-xboxone.csproj"), (string)Fresh.Load().Static("XboxOnePaths", "PluginProjectPath").ToString());
		}
	}
}
