/*
 * The models: target architectures and runtime platforms.
 */
using System;
using Xunit;

namespace Unity.IL2CPP.Common.Tests
{
	/// <summary>
	/// Architectures come from the process or from a type and compare by type. Each runtime
	/// platform reports its own fixed set of capability flags.
	/// </summary>
	public class ModelTests
	{
		[Fact]
		public void ArchitecturesComeFromTheProcessOrATypeAndCompareByType()
		{
			// Pointer size decides the name: 4 bytes give x86, anything else x64.
			Assert.Equal(IntPtr.Size == 4 ? "x86" : "x64", Architecture.OfCurrentProcess.Name);
			Assert.Equal(64, Architecture.BestThisMachineCanRun.Bits);
			Assert.True(Architecture.Create(typeof(ARM64Architecture)) == new ARM64Architecture());
			Assert.True(new x86Architecture() != new x64Architecture());
			Assert.Equal(new ARMv7Architecture().GetHashCode(), new ARMv7Architecture().GetHashCode());
			Assert.False(new x86Architecture().Equals(null));
			Assert.True((Architecture)null == null);
			Assert.False(new x86Architecture() == null);
			// Create fails with InvalidCastException, not a null result, for a type that is not an
			// Architecture.
			Assert.Throws<InvalidCastException>(() => Architecture.Create(typeof(object)));
		}

		[Fact]
		public void PlatformsOverrideOnlyTheirOwnCapabilities()
		{
			Assert.Equal("Linux", new LinuxRuntimePlatform().Name);
			Assert.True(new LinuxRuntimePlatform().IsDesktopPlatform);
			var winRT = new WinRTRuntimePlatform();
			// WinRT runs on the host and is Windows, but it does not count as desktop.
			Assert.True(winRT.SupportsCom && winRT.IsWindows && winRT.ExecutesOnHostMachine && !winRT.IsDesktopPlatform);
			var xboxOne = new XboxOneRuntimePlatform();
			Assert.True(xboxOne.SupportsCom && xboxOne.IsWindows && !xboxOne.ExecutesOnHostMachine);
			Assert.False(new AndroidRuntimePlatform().ExecutesOnHostMachine || new AndroidRuntimePlatform().SupportsCom);
			var unsupported = new UnsupportedRuntimePlatform();
			Assert.True(!unsupported.SupportsCom && !unsupported.IsWindows && !unsupported.IsDesktopPlatform && unsupported.ExecutesOnHostMachine);
		}
	}
}
