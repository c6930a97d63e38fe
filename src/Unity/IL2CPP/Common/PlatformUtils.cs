/*
 * Tells which operating system the process runs on, and names the two host processor widths.
 */
using System;

namespace Unity.IL2CPP.Common
{
	public static class PlatformUtils
	{
		public enum Architecture
		{
			x86,
			x64
		}

		public static bool IsWindows()
		{
			return OperatingSystem.IsWindows();
		}

		public static bool IsOSX()
		{
			return OperatingSystem.IsMacOS();
		}

		public static bool IsLinux()
		{
			return OperatingSystem.IsLinux();
		}
	}
}
