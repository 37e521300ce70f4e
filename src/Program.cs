using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ClassroomMonitorStandaloneInstaller;

/// <summary>
/// Starts the setup window, then saves the choice and installs the browser extension.
/// </summary>
internal static class Program
{
    [STAThread]
    private static int Main(string[] args)
    {
        using RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ClassroomMonitor");
        Application.EnableVisualStyles();
        using var form = new SetupRoleForm(args, SavedPreference(key));
        if (form.ShowDialog() != DialogResult.OK || form.Choice == null)
        {
            return 1;
        }

        string source = SetupInstallOptions.OptionalExtensionPathArg(args)
            ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BrowserExtension");
        string target = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ClassroomMonitor", "BrowserExtension");
        return Install(form.Choice, source, key, target);
    }

    /// <summary>The saved extension preference, or null when none was saved (first install).</summary>
    internal static bool? SavedPreference(RegistryKey key) =>
        key.GetValue(SetupInstallOptions.RegistryValueName) is int value ? value != 0 : null;

    /// <summary>
    /// Saves the choice to <paramref name="key"/> and, when chosen, copies the extension into
    /// <paramref name="target"/>. Returns 1 without writing anything when the extension folder is missing.
    /// </summary>
    internal static int Install(SetupRoleChoice choice, string extensionSource, RegistryKey key, string target)
    {
        if (choice.InstallExtension && !Directory.Exists(extensionSource))
        {
            Console.Error.WriteLine($"Browser extension folder not found: '{extensionSource}'");
            return 1;
        }

        key.SetValue("InstallationType", choice.InstallationType);
        key.SetValue(SetupInstallOptions.RegistryValueName, choice.InstallExtension ? 1 : 0, RegistryValueKind.DWord);
        if (choice.InstallExtension)
        {
            string root = Path.GetFullPath(extensionSource).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(target, file.Substring(root.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy, true);
            }
        }

        return 0;
    }
}
