/*
 * One shared instance of each Mono install, found when the type is first used.
 */
namespace Unity.IL2CPP.Common
{
	public static class MonoInstall
	{
		public static readonly MonoInstallationNew BleedingEdge = new MonoInstallationNew();
		public static readonly MonoInstallationOld TwoSix = new MonoInstallationOld();
	}
}
