/*
 * Locates a bundled Mono installation by folder name and exposes paths to its distribution folder,
 * tools, libraries and per-platform embedded runtime folders. The base constructor resolves the
 * root once and chooses between two folder layouts. Every path built from Root or Distribution
 * first checks Available and throws InvalidOperationException when no root was found. The two
 * subclasses supply the installation name and the locations of the C# compiler and the build tool.
 */
using NiceIO;
using Unity.IL2CPP.Common.Profiles;

namespace Unity.IL2CPP.Common
{
    public abstract class MonoInstallationBase
    {
        private readonly NPath _installRoot;

        private readonly NPath _distribution;
        private readonly NPath _embedruntimes;
        private readonly string _installName;

        private readonly bool _isBuildsZip = true;

        protected MonoInstallationBase(string installName)
        {
            _installName = installName;
            if (TryGetInstallRoot(installName, out _installRoot, out _isBuildsZip))
            {
                // In the builds layout the distribution is root/monodistribution and the runtimes
                // are in root/embedruntimes; in the plain folder layout the root itself is the
                // distribution and the runtimes are in root/EmbedRuntime.
                _distribution = _isBuildsZip ? _installRoot.Combine("monodistribution") : _installRoot;
                _embedruntimes = _isBuildsZip ? _installRoot.Combine("embedruntimes") : _installRoot.Combine("EmbedRuntime");
            }
        }

        public bool Available { get { return _installRoot != null && _distribution != null && _embedruntimes != null; } }

        public NPath Root
        {
            get
            {
                ThrowIfMonoInstallIsNotFound();
                return _installRoot;
            }
        }

        public NPath Distribution
        {
            get
            {
                ThrowIfMonoInstallIsNotFound();
                return _distribution;
            }
        }

        /// <summary>
        /// On Windows these point at .bat wrappers, so for example bin/cli becomes bin/cli.bat.
        /// </summary>
        public NPath Cli { get { return MonoExecutable("bin/cli"); } }
        public NPath Mcs { get { return MonoExecutable("bin/mcs"); } }
        public NPath Ilasm { get { return MonoExecutable("bin/ilasm"); } }

        public NPath LibDirectory { get { return Distribution.Combine("lib"); } }
        public NPath EtcDirectory { get { return Distribution.Combine("etc"); } }
        public NPath BinDirectory { get { return Distribution.Combine("bin"); } }

        public abstract NPath Csc { get; }
        public abstract NPath XBuild { get; }
        public NPath RootProfileDirectory { get { return Distribution.Combine("lib", "mono"); } }

        public NPath ProfilePath(ProfileBase profile)
        {
            return profile.ProfilePath;
        }

        /// <summary>
        /// Windows with use64BitMono gives bin-x64/mono.exe, and macOS gives bin/mono whatever the
        /// flag says. Anything else, including 32-bit Windows, falls back to the Cli wrapper.
        /// </summary>
        public NPath ExecutableForArch(bool use64BitMono)
        {
            if (PlatformUtils.IsWindows() && use64BitMono)
                return Distribution.Combine("bin-x64", "mono.exe");
            if (PlatformUtils.IsOSX())
                return Distribution.Combine("bin", "mono");
            return Cli;
        }

        public NPath EmbedRuntimesDirectoryFor(PlatformUtils.Architecture arch)
        {
            ThrowIfMonoInstallIsNotFound();
            // The plain folder layout has a single runtime folder that serves every target.
            if (!_isBuildsZip)
                return _embedruntimes;

            // Only x64 maps to win64; every other architecture value maps to win32.
            if (PlatformUtils.IsWindows())
                return _embedruntimes.Combine(arch == PlatformUtils.Architecture.x64 ? "win64" : "win32");
            if (PlatformUtils.IsOSX())
                return _embedruntimes.Combine("osx");

            throw new System.NotImplementedException("We need to implement the location of the Mono dynamic library on Linux.");
        }

        /// <summary>
        /// The lookup order is: the dependency package when Unity source is absent, then a sibling
        /// folder of the IL2CPP root, then the source tree's builds folder. It returns false only
        /// when none of these applies.
        /// </summary>
        private static bool TryGetInstallRoot(string installName, out NPath installRoot, out bool isBuildsZip)
        {
            installRoot = null;
            isBuildsZip = true;

            if (Il2CppDependencies.Available && !UnitySourceCode.Available)
            {
                installRoot = Il2CppDependencies.MonoInstall(installName);
            }
            else
            {
                var monoRoot = CommonPaths.Il2CppRoot.Parent.Combine(installName);
                if (monoRoot.DirectoryExists())
                {
                    installRoot = monoRoot;
                    isBuildsZip = false;
                }
                else if (UnitySourceCode.Available)
                {
                    // This path is not checked for existence, so Available can be true even when
                    // the folder is absent.
                    installRoot = UnitySourceCode.Paths.UnityRoot.Combine("External/" + installName + "/builds");
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        private NPath MonoExecutable(string program)
        {
            return Distribution.Combine(program + (PlatformUtils.IsWindows() ? ".bat" : ""));
        }

        private void ThrowIfMonoInstallIsNotFound()
        {
            if (!Available)
                throw new System.InvalidOperationException("Unable to find mono install at: " + CommonPaths.Il2CppRoot.Parent.Combine(_installName));
        }
    }

    public class MonoInstallationNew : MonoInstallationBase
    {
        /// <summary>
        /// Looks up an installation folder named MonoBleedingEdge.
        /// </summary>
        public MonoInstallationNew() : base("MonoBleedingEdge") {}

        public NPath IncludeDirectory
        {
            get
            {
                return Root.Combine("include");
            }
        }

        public NPath SourceDirectory
        {
            get
            {
                return Root.Combine("source");
            }
        }

        public override NPath Csc
        {
            // Resolves to Distribution/lib/mono/4.5/csc.exe.
            get { return RootProfileDirectory.Combine("4.5/csc.exe"); }
        }

        public override NPath XBuild
        {
            get { return LibDirectory.Combine("mono", "4.5", "xbuild.exe"); }
        }
    }

    public class MonoInstallationOld : MonoInstallationBase
    {
        public MonoInstallationOld() : base("Mono") {}

        public override NPath Csc
        {
            // This installation has no compiler path, so reading Csc always throws
            // NotSupportedException.
            get { throw new System.NotSupportedException(); }
        }

        public override NPath XBuild
        {
            // Uses the 2.0 profile folder, where the newer installation uses 4.5.
            get { return LibDirectory.Combine("mono", "2.0", "xbuild.exe"); }
        }
    }
}
