/*
 * Defines the defaults every compile-time profile inherits: compiler flags, support flags, and
 * reference lists built from ProfilePath and FacadesPath. The getters are iterators or lazy
 * queries, so the paths are read each time a list is enumerated, not when the profile is created.
 * Subclasses change behaviour by overriding individual lists.
 */
using System.Collections.Generic;
using System.Linq;
using NiceIO;

namespace Unity.IL2CPP.Common.Profiles
{
	public abstract class CompileTimeProfile : ProfileBase
	{
		public abstract IEnumerable<string> AdditionalManagedDefines
		{
			get;
		}

		public virtual bool SupportsFSharp
		{
			get { return true; }
		}

		public virtual bool SupportsWindowsRuntime
		{
			get { return true; }
		}

		public virtual IEnumerable<NPath> AllReferences
		{
			// Keeps DLLs whose name without extension is exactly mscorlib or starts with System;
			// for example System.Xml.dll is kept and Mono.Posix.dll is dropped.
			get { return ProfilePath.Files("*.dll").Where(f => f.FileNameWithoutExtension == "mscorlib" || f.FileNameWithoutExtension.StartsWith("System")); }
		}

		public virtual IEnumerable<NPath> CompatibilityReferencesForNetStandard1
		{
			get { return FacadesPath.Files("*.dll"); }
		}

		public virtual bool SupportsMcs
		{
			get { return true; }
		}

		public virtual IEnumerable<string> AdditionalMonoCSharpCompilerArguments
		{
			get
			{
				yield return "-sdk:4.6";
				yield return "-langversion:6";
			}
		}

		/// <summary>
		/// Six fixed assembly paths under ProfilePath, unlike AllReferences, which scans the
		/// directory.
		/// </summary>
		public virtual IEnumerable<NPath> DefaultReferences
		{
			get
			{
				yield return ProfilePath.Combine("mscorlib.dll");
				yield return ProfilePath.Combine("System.dll");
				yield return ProfilePath.Combine("System.Core.dll");
				yield return ProfilePath.Combine("System.Runtime.Serialization.dll");
				yield return ProfilePath.Combine("System.Xml.dll");
				yield return ProfilePath.Combine("System.Xml.Linq.dll");
			}
		}

		/// <summary>
		/// Just mscorlib under ProfilePath.
		/// </summary>
		public virtual IEnumerable<NPath> MinimumReferences
		{
			get { yield return ProfilePath.Combine("mscorlib.dll"); }
		}

		public virtual IEnumerable<NPath> CompatibilityReferencesForNetStandard2
		{
			get { yield return FacadesPath.Combine("netstandard.dll"); }
		}

		public virtual IEnumerable<NPath> CompatibilityReferencesForNetStandard2TypesMissingFromRuntimeProfile
		{
			get
			{
				yield return FacadesPath.Combine("System.Threading.Overlapped.dll");
				yield return FacadesPath.Combine("System.Security.SecureString.dll");
				yield return FacadesPath.Combine("System.Runtime.Serialization.Primitives.dll");
			}
		}

		public virtual IEnumerable<NPath> CompatibilityReferencesForNetStandard1TypesMissingFromRuntimeProfile
		{
			get
			{
				yield return FacadesPath.Combine("System.Security.Cryptography.Algorithms.dll");
				yield return FacadesPath.Combine("System.Runtime.InteropServices.RuntimeInformation.dll");
			}
		}

		/// <summary>
		/// Empty by default; a subclass must override it to add anything.
		/// </summary>
		public virtual IEnumerable<NPath> CompatibilityReferencesForNetFx
		{
			get { yield break; }
		}
	}
}
