/*
 * Exercises Program.Install and Program.SavedPreference against a uniquely named key under the
 * current user and a throwaway temp folder holding a manifest and a nested icon. Three installs
 * run in order: a missing source folder, a real one, then a teacher choice without the extension.
 * The finally block removes both the key and the folder.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace ClassroomMonitorStandaloneInstaller.Tests;

public class ProgramTests
{
    [Fact]
    public void InstallSavesChoiceAndCopiesExtensionOrChangesNothingWhenFolderIsMissing()
    {
        string name = @"SOFTWARE\ClassroomMonitorTests-" + Guid.NewGuid();
        string temp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        string source = Path.Combine(temp, "source");
        string target = Path.Combine(temp, "target");
        Directory.CreateDirectory(Path.Combine(source, "icons"));
        File.WriteAllText(Path.Combine(source, "manifest.json"), "{}");
        File.WriteAllText(Path.Combine(source, "icons", "icon.png"), "png");
        try
        {
            using RegistryKey key = Registry.CurrentUser.CreateSubKey(name);
            var student = new SetupRoleChoice { InstallationType = "Student", InstallExtension = true };

            // Running the missing-folder case first, on an empty key, shows that the early return
            // of 1 writes no registry value and creates no target folder.
            Assert.Equal(1, Program.Install(student, Path.Combine(temp, "missing"), key, target));
            Assert.Null(key.GetValue("InstallationType"));
            Assert.Null(Program.SavedPreference(key));
            Assert.False(Directory.Exists(target));

            Assert.Equal(0, Program.Install(student, source, key, target));
            Assert.Equal("Student", key.GetValue("InstallationType"));
            Assert.True(Program.SavedPreference(key));
            Assert.Equal("png", File.ReadAllText(Path.Combine(target, "icons", "icon.png")));

            var teacher = new SetupRoleChoice { InstallationType = "Teacher", InstallExtension = false };
            // An empty source is accepted here because the folder check only runs when
            // InstallExtension is true, and the saved DWord becomes 0.
            Assert.Equal(0, Program.Install(teacher, "", key, target));
            Assert.False(Program.SavedPreference(key));
        }
        finally
        {
            Registry.CurrentUser.DeleteSubKeyTree(name);
            Directory.Delete(temp, true);
        }
    }
}
