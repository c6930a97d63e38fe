/*
 * Test helpers. LayoutTest builds a folder layout in a new temp folder, points IL2CPP_ROOT at its
 * il2cpp folder and clears both variables afterwards. Fresh loads the library again in a new load
 * context, so that its statics (UnitySourceCode.Paths, MonoInstall, UnitTestPlusPlusInstall.Current)
 * settle from the environment of that test; in the default context the source tree stays absent.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using NiceIO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Unity.IL2CPP.Common.Tests
{
	public abstract class LayoutTest : IDisposable
	{
		protected readonly NPath Temp = Path.GetTempPath().ToNPath().Combine("il2cpp-tests", Path.GetRandomFileName());

		protected LayoutTest()
		{
			Dispose();
		}

		/// <summary>
		/// Creates each file, or each folder for a name ending in '/', under the temp folder.
		/// </summary>
		protected void Root(params string[] entries)
		{
			foreach (var entry in entries.Append("il2cpp/"))
			{
				if (entry.EndsWith("/"))
					Directory.CreateDirectory(At(entry));
				else
					Temp.Combine(entry).CreateFile();
			}
			Environment.SetEnvironmentVariable("IL2CPP_ROOT", At("il2cpp"));
		}

		protected string At(string relative)
		{
			return Temp.Combine(relative).ToString();
		}

		protected static string[] Names(object paths)
		{
			return ((IEnumerable)paths).Cast<dynamic>().Select(p => (string)p.FileNameWithoutExtension).OrderBy(n => n).ToArray();
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("IL2CPP_ROOT", null);
			Environment.SetEnvironmentVariable("IL2CPP_UNITY_ROOT", null);
			Temp.Delete(DeleteMode.Soft);
		}
	}

	public static class Fresh
	{
		public static Assembly Load()
		{
			return new AssemblyLoadContext(null).LoadFromAssemblyPath(typeof(NPath).Assembly.Location);
		}

		public static dynamic New(this Assembly library, string type)
		{
			return Activator.CreateInstance(library.GetType("Unity.IL2CPP.Common." + type, true));
		}

		public static dynamic Static(this Assembly library, string type, string member)
		{
			var found = library.GetType("Unity.IL2CPP.Common." + type, true);
			var property = found.GetProperty(member);
			try
			{
				return property != null ? property.GetValue(null) : found.GetField(member).GetValue(null);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}
	}
}
