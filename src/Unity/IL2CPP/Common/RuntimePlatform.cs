/*
 * Describes the target platforms the build can aim at: each class gives a display name and
 * overrides only some capability properties. Any property a class does not override keeps whatever
 * the RuntimePlatform base returns.
 */
namespace Unity.IL2CPP.Common
{
	/// <summary>
	/// By default a platform has no COM, is not Windows, is not a desktop platform and runs its
	/// output on the building machine.
	/// </summary>
	public abstract class RuntimePlatform
	{
		public abstract string Name { get; }

		public virtual bool SupportsCom
		{
			get { return false; }
		}

		public virtual bool IsWindows
		{
			get { return false; }
		}

		public virtual bool IsDesktopPlatform
		{
			get { return false; }
		}

		public virtual bool ExecutesOnHostMachine
		{
			get { return true; }
		}
	}

	/// <summary>
	/// Only WinRT and Xbox One override both SupportsCom and IsWindows to true.
	/// </summary>
	public class WinRTRuntimePlatform : RuntimePlatform
	{
		public WinRTRuntimePlatform()
		{
		}

		public override string Name
		{
			get { return "WinRT"; }
		}

		public override bool SupportsCom
		{
			get { return true; }
		}

		public override bool IsWindows
		{
			get { return true; }
		}
	}

	/// <summary>
	/// Linux is the only platform here that overrides IsDesktopPlatform, setting it to true.
	/// </summary>
	public class LinuxRuntimePlatform : RuntimePlatform
	{
		public LinuxRuntimePlatform()
		{
		}

		public override string Name
		{
			get { return "Linux"; }
		}

		public override bool IsDesktopPlatform
		{
			get { return true; }
		}
	}

	/// <summary>
	/// Android, iOS, Xbox One, PS4, PSP2 and Nova all report ExecutesOnHostMachine as false, so
	/// their output is not treated as runnable on the building machine.
	/// </summary>
	public class AndroidRuntimePlatform : RuntimePlatform
	{
		public AndroidRuntimePlatform()
		{}

		public override string Name
		{
			get { return "Android"; }
		}

		public override bool ExecutesOnHostMachine
		{
			get { return false; }
		}
	}

	public class iOSRuntimePlatform : RuntimePlatform
	{
		public iOSRuntimePlatform()
		{}

		public override string Name
		{
			get { return "iOS"; }
		}

		public override bool ExecutesOnHostMachine
		{
			get { return false; }
		}
	}

	/// <summary>
	/// Matches WinRT on COM and Windows, but unlike WinRT it also reports that it does not run on
	/// the host machine.
	/// </summary>
	public class XboxOneRuntimePlatform : RuntimePlatform
	{
		public XboxOneRuntimePlatform()
		{}

		public override string Name
		{
			get { return "XboxOne"; }
		}

		public override bool ExecutesOnHostMachine
		{
			get { return false; }
		}

		public override bool SupportsCom
		{
			get { return true; }
		}

		public override bool IsWindows
		{
			get { return true; }
		}
	}

	public class PS4RuntimePlatform : RuntimePlatform
	{
		public PS4RuntimePlatform()
		{
		}

		public override string Name
		{
			get { return "PS4"; }
		}

		public override bool ExecutesOnHostMachine
		{
			get { return false; }
		}
	}

	public class PSP2RuntimePlatform : RuntimePlatform
	{
		public PSP2RuntimePlatform()
		{}

		public override string Name
		{
			get { return "PSP2"; }
		}

		public override bool ExecutesOnHostMachine
		{
			get { return false; }
		}
	}

	public class NovaRuntimePlatform : RuntimePlatform
	{
		public NovaRuntimePlatform()
		{
		}

		public override string Name
		{
			get { return "Nova"; }
		}

		public override bool ExecutesOnHostMachine
		{
			get { return false; }
		}
	}

	/// <summary>
	/// Overrides nothing but Name, so every capability comes from the base class.
	/// </summary>
	public class UnsupportedRuntimePlatform : RuntimePlatform
	{
		public UnsupportedRuntimePlatform()
		{}

		public override string Name
		{
			get { return "Unsupported"; }
		}
	}
}
