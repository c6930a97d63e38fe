/*
 * The library's example: given IL2CPP_ROOT (and IL2CPP_UNITY_ROOT when set) it prints, job by job,
 * what the library finds there. A missing install shows as the exception the library gives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NiceIO;
using Unity.IL2CPP.Common;
using Unity.IL2CPP.Common.Profiles;

namespace Example
{
	/// <summary>
	/// Runs each library lookup once and writes one labelled console line per result: root path,
	/// architectures, both Mono installs, six profiles, nine platforms, 7-Zip, four toolchains,
	/// UnitTest++, source tree and Xbox One plugin, then a temp folder and a temp file checked
	/// before and after disposal. Lookups that can throw go to Show as lambdas, so each failure
	/// prints in its place and the run goes on. Architectures, profile names and platform flags are
	/// read directly, so an exception from any of them would end Main.
	/// </summary>
	static class Program
	{
		static void Main()
		{
			Console.WriteLine("IL2CPP_ROOT: " + Show(() => CommonPaths.Il2CppRoot));
			// With IL2CPP_ROOT unset the root is null, so calling ToString on it throws and this
			// line shows a NullReferenceException instead of a path.
			Console.WriteLine("NPath with backslashes: " + Show(() => CommonPaths.Il2CppRoot.ToString(SlashMode.Backward)));

			Console.WriteLine("Architecture: current " + Architecture.OfCurrentProcess.Name + ", best " + Architecture.BestThisMachineCanRun.Name);

			// These are factories rather than values because reading a MonoInstall field runs its
			// type initializer, which builds both installs and may throw. Each read must therefore
			// happen inside Show. Once that initializer has failed, every later read throws again,
			// so every line of that install reports the same failure.
			foreach (var install in new Func<MonoInstallationBase>[] { () => MonoInstall.BleedingEdge, () => MonoInstall.TwoSix })
			{
				Console.WriteLine("Mono install: " + Show(() => install().GetType().Name));
				Console.WriteLine("  Root: " + Show(() => install().Root));
				Console.WriteLine("  Distribution: " + Show(() => install().Distribution));
				Console.WriteLine("  Csc: " + Show(() => install().Csc));
				Console.WriteLine("  XBuild: " + Show(() => install().XBuild));
				Console.WriteLine("  Profile folder: " + Show(() => install().RootProfileDirectory));
				Console.WriteLine("  ExecutableForArch(64-bit): " + Show(() => install().ExecutableForArch(true)));
			}

			var profiles = new CompileTimeProfile[] { new EmptyApiProfile(), new TinyProfile(), new UnityAotProfile(), new UnityJitProfile(), new LegacyUnityProfile(), new Net20Profile() };
			foreach (var profile in profiles)
			{
				// The && leaves Available unread whenever HasProfilePath is false. References
				// print as sorted bare names, so a profile folder holding mscorlib.dll and
				// System.Xml.dll gives "mscorlib System.Xml".
				Console.WriteLine("Profile " + profile.Name + ": Available " + Show(() => profile.HasProfilePath && profile.Available)
					+ ", AllReferences " + Show(() => string.Join(" ", profile.AllReferences.Select(r => r.FileNameWithoutExtension).OrderBy(n => n))));
			}

			var platforms = new RuntimePlatform[] { new WinRTRuntimePlatform(), new LinuxRuntimePlatform(), new AndroidRuntimePlatform(), new iOSRuntimePlatform(), new XboxOneRuntimePlatform(), new PS4RuntimePlatform(), new PSP2RuntimePlatform(), new NovaRuntimePlatform(), new UnsupportedRuntimePlatform() };
			foreach (var platform in platforms)
			{
				// Flags print as True or False; WinRT, for example, gives SupportsCom True,
				// IsWindows True, IsDesktopPlatform False, ExecutesOnHostMachine True.
				Console.WriteLine("Platform " + platform.Name + ": SupportsCom " + platform.SupportsCom + ", IsWindows " + platform.IsWindows
					+ ", IsDesktopPlatform " + platform.IsDesktopPlatform + ", ExecutesOnHostMachine " + platform.ExecutesOnHostMachine);
			}

			Console.WriteLine("7-Zip: " + Show(() => SevenZip.Path) + ", Available " + Show(() => SevenZip.Available));

			Console.WriteLine("Toolchain OSX: Available " + Show(() => ToolChains.OSX.Available) + ", SDK " + Show(() => ToolChains.OSX.MacSDKDirectory));
			Console.WriteLine("Toolchain Windows: Available " + Show(() => ToolChains.Windows.Available) + ", SDK " + Show(() => ToolChains.Windows.SDKDirectory));
			Console.WriteLine("Toolchain iOS: Available " + Show(() => ToolChains.iOS.Available) + ", SDK " + Show(() => ToolChains.iOS.iOSSDKDirectory));
			Console.WriteLine("Toolchain Android: Available " + Show(() => ToolChains.Android.Available) + ", SDK " + Show(() => ToolChains.Android.AndroidSDKDirectory)
				+ ", NDK " + Show(() => ToolChains.Android.AndroidNDKDirectory));

			// With UnitTest++ in neither the dependencies folder nor the source tree, Current's
			// static initializer throws, and Show prints the InvalidOperationException inside it.
			Console.WriteLine("UnitTest++: " + Show(() => UnitTestPlusPlusInstall.Current.Path));
			Console.WriteLine("Source tree: Available " + Show(() => UnitySourceCode.Available) + ", root " + Show(() => UnitySourceCode.Paths.UnityRoot));
			Console.WriteLine("Xbox One plugin: " + Show(() => XboxOnePaths.PluginProjectPath));

			NPath randomFile;
			using (var context = TempDir.Empty("example"))
			{
				randomFile = context.CreateRandomFile();
				Console.WriteLine("TempDir file: " + randomFile + ", exists " + randomFile.Exists());
			}
			// Empty leaves noClean false here, so Dispose removes the folder and this prints
			// False.
			Console.WriteLine("TempDir file after Dispose exists: " + randomFile.Exists());

			NPath tempFile;
			using (var temp = TempFile.CreateRandom())
			{
				// CreateRandom only picks a path; CreateFile makes any missing folders and an
				// empty file there, then returns the same path.
				tempFile = temp.Path.CreateFile();
				Console.WriteLine("TempFile: " + tempFile + ", exists " + tempFile.Exists());
			}
			Console.WriteLine("TempFile after Dispose exists: " + tempFile.Exists());
		}

		/// <summary>
		/// The value, or the exception the library gives for it, unwrapped from a type initializer.
		/// </summary>
		static string Show(Func<object> value)
		{
			try
			{
				var result = value();
				return result == null ? "(none)" : result.ToString();
			}
			catch (Exception e)
			{
				// The loop handles nested initializers and stops at the first exception that is
				// not a TypeInitializationException or has no inner one. A static that throws
				// InvalidOperationException therefore prints as "InvalidOperationException:
				// message".
				while (e is TypeInitializationException && e.InnerException != null)
					e = e.InnerException;
				return e.GetType().Name + ": " + e.Message;
			}
		}
	}
}
