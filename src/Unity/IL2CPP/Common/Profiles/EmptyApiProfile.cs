/*
 * Describes a profile with no API surface: it has no profile path, no facades, no defines and no
 * compiler arguments, and every reference list it overrides is empty. The overrides replace base
 * getters that would otherwise read ProfilePath or FacadesPath.
 */
using System.Collections.Generic;
using System.Linq;
using NiceIO;

namespace Unity.IL2CPP.Common.Profiles
{
	public class EmptyApiProfile : CompileTimeProfile
	{
		public override string Name
		{
			get { return "Empty"; }
		}

		public override IEnumerable<string> AdditionalManagedDefines
		{
			get { return Enumerable.Empty<string>(); }
		}

		/// <summary>
		/// Null here, so callers should consult HasProfilePath before using it.
		/// </summary>
		public override NPath ProfilePath
		{
			get { return null; }
		}

		public override bool HasProfilePath
		{
			get { return false; }
		}

		public override bool HasFacadesPath
		{
			get { return false; }
		}

		public override IEnumerable<NPath> DefaultReferences
		{
			get { return Enumerable.Empty<NPath>(); }
		}

		public override IEnumerable<NPath> MinimumReferences
		{
			get { return Enumerable.Empty<NPath>(); }
		}

		/// <summary>
		/// Empty, so no -sdk or -langversion flags are passed.
		/// </summary>
		public override IEnumerable<string> AdditionalMonoCSharpCompilerArguments
		{
			get { return Enumerable.Empty<string>(); }
		}

		public override bool SupportsFSharp
		{
			get { return false; }
		}

		public override bool SupportsWindowsRuntime
		{
			get { return false; }
		}

		/// <summary>
		/// Overridden because the base getter lists files under ProfilePath, which is null for this
		/// profile.
		/// </summary>
		public override IEnumerable<NPath> AllReferences
		{
			get { return Enumerable.Empty<NPath>(); }
		}

		public override IEnumerable<NPath> CompatibilityReferencesForNetStandard2
		{
			get { return Enumerable.Empty<NPath>(); }
		}

		public override IEnumerable<NPath> CompatibilityReferencesForNetStandard2TypesMissingFromRuntimeProfile
		{
			get { return Enumerable.Empty<NPath>(); }
		}

		public override IEnumerable<NPath> CompatibilityReferencesForNetStandard1
		{
			get { return Enumerable.Empty<NPath>(); }
		}

		public override IEnumerable<NPath> CompatibilityReferencesForNetStandard1TypesMissingFromRuntimeProfile
		{
			get { return Enumerable.Empty<NPath>(); }
		}
	}
}
