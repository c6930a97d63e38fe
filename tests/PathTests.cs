/*
 * NPath (combining, parents, existence, listing, creating, deleting, rendering) and the temporary
 * storage built on it: TempDir with TempDirContext, and TempFile.
 */
using System;
using System.IO;
using System.Linq;
using NiceIO;
using Xunit;

namespace Unity.IL2CPP.Common.Tests
{
	/// <summary>
	/// Path tests work under LayoutTest's fresh temp folder and compare results with the same path
	/// built by Path.Combine or At. The temp storage tests use the shared il2cpp temp root instead.
	/// </summary>
	public class PathTests : LayoutTest
	{
		[Fact]
		public void CombinesListsCreatesAndDeletesPaths()
		{
			// CreateFile makes the missing a and b folders first.
			var file = Temp.Combine("a/b", "c.dll").CreateFile();
			Temp.Combine("a/b/d.txt").CreateFile();
			Temp.Combine("a/b/sub/e.dll").CreateFile();

			Assert.Equal(Path.Combine(Temp.ToString(), "a", "b", "c.dll"), file.ToString());
			// Only top-level .dll files match, so d.txt and sub/e.dll are left out.
			Assert.Equal(new[] { "c" }, Names(Temp.Combine("a", "b").Files("*.dll")));
			Assert.Equal("c", file.FileNameWithoutExtension);
			Assert.Equal(At("a"), file.Parent.Parent.ToString());
			Assert.True(file.Exists() && !file.DirectoryExists() && file.Parent.DirectoryExists());

			// Normal mode removes the folder with everything below it.
			Temp.Combine("a").Delete();
			Assert.False(Temp.Combine("a").Exists());
		}

		[Fact]
		public void RelativePathsStartAtTheCurrentFolderAndTheRootHasNoParent()
		{
			Assert.Equal(Path.Combine(Environment.CurrentDirectory, "x", "y"), "x/y".ToNPath().ToString());
			Assert.Null("/".ToNPath().Parent);
		}

		[Fact]
		public void ParentContainingFindsThisOrTheNearestFolderAboveOrNull()
		{
			Temp.Combine("top/build.pl").CreateFile();
			Temp.Combine("top/mid/build.pl").CreateFile();
			var low = Temp.Combine("top/mid/low");
			Directory.CreateDirectory(low.ToString());

			Assert.Equal(At("top/mid"), low.ParentContaining("build.pl").ToString());
			Assert.Equal(At("top"), Temp.Combine("top").ParentContaining("build.pl").ToString());
			Assert.Null(low.ParentContaining(Path.GetRandomFileName()));
		}

		[Fact]
		public void DeleteOfAMissingPathThrowsInNormalModeOnly()
		{
			var missing = Temp.Combine("missing");
			// The missing path throws FileNotFoundException, which ThrowsAny accepts as an
			// IOException. Soft mode swallows it.
			Assert.ThrowsAny<IOException>(() => missing.Delete(DeleteMode.Normal));
			missing.Delete(DeleteMode.Soft);
		}

		[Fact]
		public void RendersWithEachSlashMode()
		{
			var path = "/a/b".ToNPath();
			Assert.Equal(path.ToString(), path.ToString(SlashMode.Native));
			Assert.Equal("/a/b", path.ToString(SlashMode.Forward));
			// Backward converts every forward slash, even on a system whose native form already
			// uses them.
			Assert.Equal("\\a\\b", path.ToString(SlashMode.Backward));
		}

		[Fact]
		public void TempDirContextEmptiesItsFolderAndCleansItOnDisposeUnlessNoClean()
		{
			NPath file;
			using (var context = TempDir.Empty("tests-context"))
			{
				file = context.CreateRandomFile();
				Assert.Equal(context.Directory.ToString(), file.Parent.ToString());
				Assert.Equal(TempDir.Il2CppTemporaryDirectoryRoot.ToString(), context.Directory.Parent.ToString());
				Assert.True(file.Exists());
			}
			// Dispose removed the folder itself, not just the file.
			Assert.False(file.Parent.Exists());

			using (var context = TempDir.Empty("tests-context", noClean: true))
				file = context.CreateRandomFile();
			Assert.True(file.Exists());

			// A new context with the same name starts empty, which clears the file the noClean run
			// left.
			using (var context = TempDir.Empty("tests-context"))
				Assert.Empty(Directory.GetFileSystemEntries(context.Directory.ToString()));
		}

		[Fact]
		public void TempFileIsDeletedOnDisposeAndNeedNotBeCreated()
		{
			NPath path;
			using (var temp = TempFile.CreateRandom())
			{
				path = temp.Path;
				// CreateRandom only picks a path; nothing exists there yet.
				Assert.False(path.Exists());
				path.CreateFile();
			}
			Assert.False(path.Exists());

			// Disposing when the file was never created must not throw.
			TempFile.CreateRandom().Dispose();
		}
	}
}
