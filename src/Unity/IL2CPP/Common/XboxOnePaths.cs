/*
 * Finds the Xbox One plugin project file next to the il2cpp root when the source tree is absent,
 * and in its platform-dependent folder otherwise.
 */
namespace Unity.IL2CPP.Common
{
	public static class XboxOnePaths
	{
		public static NiceIO.NPath PluginProjectPath
		{
			get
			{
				if (!UnitySourceCode.Available)
					return CommonPaths.Il2CppRoot.Parent.Combine("il2cpp-xboxone/plugin/il2cpp-xboxone.csproj");
				else
					return UnitySourceCode.Paths.UnityRoot.Combine("PlatformDependent/XboxOne/Tools/il2cpp/plugin/il2cpp-xboxone.csproj");
			}
		}
	}
}
