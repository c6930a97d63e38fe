/*
 * Names the Net20 profile, read from the 2.0 folder under the old install's profile root, and
 * marks it not AOT-friendly.
 */
using System.Collections.Generic;
using NiceIO;

namespace Unity.IL2CPP.Common.Profiles
{
	public class Net20Profile : LegacyMonoProfile
	{
		public override string Name
		{
			get { return "Net20"; }
		}

		public override MonoInstallationBase MonoInstall
		{
			get { return Unity.IL2CPP.Common.MonoInstall.TwoSix; }
		}

		public override NPath ProfilePath
		{
			get { return MonoInstall.RootProfileDirectory.Combine("2.0"); }
		}

		public override bool IsAotFriendly
		{
			get { return false; }
		}

		/// <summary>
		/// Repeats the parent's NET20 define, so the result matches it.
		/// </summary>
		public override IEnumerable<string> AdditionalManagedDefines
		{
			get { yield return "NET20"; }
		}
	}
}
