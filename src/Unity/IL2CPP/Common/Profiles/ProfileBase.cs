/*
 * Supplies each profile's name, folders, extra library files and conditional symbols, built on
 * demand from ProfilePath. The folder lists and file lists are lazy iterators, so paths are
 * computed only when a caller enumerates them. Profiles compare and hash by concrete type alone,
 * so every instance of one profile class counts as the same profile. RuntimeProfile adds the
 * ahead-of-time flag and native defines, and the three concrete profiles differ in root folder,
 * defines and which facades or extra files they expose.
 */
#nullable disable
using System.Collections.Generic;
using System.Linq;
using NiceIO;

namespace Unity.IL2CPP.Common.Profiles
{
    public abstract class ProfileBase
    {
        public abstract string Name { get; }
        public abstract NPath ProfilePath { get; }
        public abstract bool HasProfilePath { get; }
        public abstract bool HasFacadesPath { get; }

        /// <summary>
        /// Defaults to the "Facades" subfolder of ProfilePath; SearchDirectories yields it only
        /// when HasFacadesPath is true.
        /// </summary>
        public virtual  NPath FacadesPath
        {
            get { return ProfilePath.Combine("Facades"); }
        }

        public virtual bool IsProfileForNewMono => true;

        public virtual MonoInstallationBase MonoInstall => Unity.IL2CPP.Common.MonoInstall.BleedingEdge;
        /// <summary>
        /// Checks the disk each time it is read, so the result can change between reads.
        /// </summary>
        public virtual bool Available => ProfilePath.Exists();

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Compares only the runtime type, so two separately created UnityJitProfile objects are
        /// equal while a UnityAotProfile and a UnityJitProfile are not; null gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            return GetType() == obj.GetType();
        }

        public override int GetHashCode()
        {
            // Hashes the type rather than any state, matching Equals so that equal profiles share
            // a hash code.
            return GetType().GetHashCode();
        }

        public static bool operator ==(ProfileBase left, ProfileBase right)
        {
            // Both null gives true and exactly one null gives false, so GetType is never called on
            // a null reference.
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return ReferenceEquals(left, right);

            return left.GetType() == right.GetType();
        }

        public static bool operator !=(ProfileBase left, ProfileBase right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Yields ProfilePath first, then FacadesPath, each only if its flag is set; for
        /// UnityJitProfile that is the unityjit folder followed by unityjit/Facades, and for
        /// TinyProfile it is just the Tiny folder.
        /// </summary>
        public virtual IEnumerable<NPath> SearchDirectories
        {
            get
            {
                if (HasProfilePath)
                    yield return ProfilePath;
                if (HasFacadesPath)
                    yield return FacadesPath;
            }
        }

        /// <summary>
        /// ProfilePath is combined with the file name only when the sequence is enumerated, and the
        /// file's existence is not checked.
        /// </summary>
        public virtual IEnumerable<NPath> AdditionalSystemDllDependencies
        {
            get
            {
                yield return ProfilePath.Combine("Mono.Security.dll");
            }
        }

        /// <summary>
        /// UnityJitProfile keeps this default of Mono.Posix.dll, while UnityAotProfile replaces it
        /// with an empty sequence.
        /// </summary>
        public virtual IEnumerable<NPath> AdditionalSystemCoreDllDependencies
        {
            get
            {
                yield return ProfilePath.Combine("Mono.Posix.dll");
            }
        }
    }

    public abstract class RuntimeProfile : CompileTimeProfile
    {
        public abstract bool IsAotFriendly { get; }

        public override bool HasProfilePath
        {
            get { return true; }
        }

        /// <summary>
        /// Both path flags are true for every runtime profile unless overridden, as TinyProfile
        /// does for the facades flag.
        /// </summary>
        public override bool HasFacadesPath => true;

        /// <summary>
        /// Empty by default; UnityAotProfile and UnityJitProfile each add two native symbols.
        /// </summary>
        public virtual IEnumerable<string> AdditionalCppDefines
        {
            get
            {
                yield break;
            }
        }
    }

    public class TinyProfile : RuntimeProfile
    {
        public override string Name
        {
            get { return "Tiny"; }
        }

        public override NPath ProfilePath
        {
            // This root comes from the IL2CPP build folder, not from MonoInstall as with the other
            // two profiles.
            get { return CommonPaths.Il2CppBuild.Combine("Tiny"); }
        }

        public override bool HasFacadesPath
        {
            get { return false; }
        }

        /// <summary>
        /// The minimum, default and full reference sets are all the single mscorlib.dll under the
        /// Tiny folder.
        /// </summary>
        public override IEnumerable<NPath> MinimumReferences
        {
            get { return DefaultReferences; }
        }

        public override IEnumerable<string> AdditionalMonoCSharpCompilerArguments
        {
            get { return Enumerable.Empty<string>(); }
        }

        public override bool IsAotFriendly
        {
            get { return true; }
        }

        public override bool HasProfilePath
        {
            get { return true; }
        }

        public override bool SupportsMcs => false;

        public override IEnumerable<string> AdditionalManagedDefines
        {
            get
            {
                yield return "UNITY_TINY";
            }
        }

        public override bool SupportsFSharp
        {
            get
            {
                return false;
            }
        }

        public override IEnumerable<NPath> DefaultReferences
        {
            get
            {
                yield return ProfilePath.Combine("mscorlib.dll");
            }
        }

        public override bool SupportsWindowsRuntime
        {
            get
            {
                return false;
            }
        }

        public override IEnumerable<NPath> AllReferences
        {
            get { return DefaultReferences; }
        }

        /// <summary>
        /// These getters throw when the property is read, not when it is enumerated, so reading any
        /// of the four on this profile always raises NotSupportedException.
        /// </summary>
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

        public override IEnumerable<NPath> CompatibilityReferencesForNetStandard1TypesMissingFromRuntimeProfile
        {
            get { throw new System.NotSupportedException(); }
        }
    }

    public class UnityAotProfile : RuntimeProfile
    {
        public override string Name
        {
            get { return "UnityAot"; }
        }

        public override NPath ProfilePath
        {
            // Resolves under the root profile directory of the Mono install returned by
            // MonoInstall, which is BleedingEdge unless overridden.
            get { return MonoInstall.RootProfileDirectory.Combine("unityaot"); }
        }

        public override bool IsAotFriendly
        {
            get { return true; }
        }

        #region Defines

        public override IEnumerable<string> AdditionalManagedDefines
        {
            get
            {
                yield return "NET45";
                yield return "UNITY_AOT";
            }
        }

        public override IEnumerable<string> AdditionalCppDefines
        {
            get
            {
                yield return "NET_4_0";
                yield return "UNITY_AOT";
            }
        }

        #endregion

        /// <summary>
        /// Drops the base class's Mono.Posix.dll, so no extra System.Core dependency is reported
        /// for this profile.
        /// </summary>
        public override IEnumerable<NPath> AdditionalSystemCoreDllDependencies
        {
            get
            {
                yield break;
            }
        }
    }

    public class UnityJitProfile : RuntimeProfile
    {
        public override string Name
        {
            get { return "UnityJit"; }
        }

        public override NPath ProfilePath
        {
            get { return MonoInstall.RootProfileDirectory.Combine("unityjit"); }
        }

        public override bool IsAotFriendly
        {
            get { return false; }
        }

        #region Defines

        public override IEnumerable<string> AdditionalManagedDefines
        {
            get
            {
                yield return "NET45";
                yield return "UNITY_JIT";
            }
        }

        public override IEnumerable<string> AdditionalCppDefines
        {
            get
            {
                yield return "NET_4_0";
                yield return "UNITY_JIT";
            }
        }

        #endregion
    }
}
