/*
 * Names the legacy Unity profile, read from the unity folder under the old install's profile root,
 * and marks it AOT-friendly.
 */
using System.Collections.Generic;
using NiceIO;

namespace Unity.IL2CPP.Common.Profiles
{
	public class LegacyUnityProfile : LegacyMonoProfile
	{
		public override string Name
		{
			get { return "LegacyUnity"; }
		}

		public override MonoInstallationBase MonoInstall
		{
			get { return Unity.IL2CPP.Common.MonoInstall.TwoSix; }
		}

		public override NPath ProfilePath
		{
			get { return MonoInstall.RootProfileDirectory.Combine("unity"); }
		}

		public override bool IsAotFriendly
		{
			get { return true; }
		}

		/// <summary>
		/// Yields only UNITY, so the parent's NET20 define is not included.
		/// </summary>
		public override IEnumerable<string> AdditionalManagedDefines
		{
			get { yield return "UNITY"; }
		}
	}
}
