/*
 * Supplies shared settings for profiles built on an older runtime install: no F# or Windows
 * Runtime support, no facades directory, older C# compiler flags and a NET20 define. The facade
 * reference lists throw instead of returning paths, so callers need to check HasFacadesPath before
 * reading them.
 */
using System.Collections.Generic;
using NiceIO;

namespace Unity.IL2CPP.Common.Profiles
{
	public abstract class LegacyMonoProfile : RuntimeProfile
	{
		public override bool IsProfileForNewMono => false;
		public override bool SupportsFSharp => false;
		public override bool SupportsWindowsRuntime => false;

		public override bool HasFacadesPath => false;

		public override NPath FacadesPath
		{
			get { throw new System.NotSupportedException(); }
		}

		public override IEnumerable<NPath> CompatibilityReferencesForNetStandard2
		{
			get { throw new System.NotSupportedException(); }
		}

		public override IEnumerable<NPath> CompatibilityReferencesForNetStandard2TypesMissingFromRuntimeProfile
		{
			get { throw new System.NotSupportedException(); }
		}

		public override IEnumerable<NPath> CompatibilityReferencesForNetStandard1
		{
			get { throw new System.NotSupportedException(); }
		}

		/// <summary>
		/// Replaces the inherited argument list rather than adding to it.
		/// </summary>
		public override IEnumerable<string> AdditionalMonoCSharpCompilerArguments
		{
			get
			{
				yield return "-sdk:2";
				yield return "-langversion:4";
			}
		}

		public override IEnumerable<string> AdditionalManagedDefines
		{
			get { yield return "NET20"; }
		}
	}
}
