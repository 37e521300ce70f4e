/*
 * Pins down SetupInstallOptions parsing: switch spellings and INSTALL_EXTENSION values in any
 * case, how an argument, a saved preference and the role default rank against each other, and how
 * EXTENSION_PATH is read.
 */
using Xunit;

namespace ClassroomMonitorStandaloneInstaller.Tests;

public class SetupInstallOptionsTests
{
    [Theory]
    [InlineData("/installextension", true)]
    [InlineData("-INSTALLBROWSEREXTENSION", true)]
    [InlineData("/noinstallextension", false)]
    [InlineData("-NoBrowserExtension", false)]
    [InlineData("install_extension=YES", true)]
    [InlineData("/INSTALL_EXTENSION= \"on\" ", true)]
    [InlineData("INSTALL_EXTENSION=0", false)]
    public void SwitchFormsAreRecognisedInAnyCase(string arg, bool expected)
    {
        Assert.True(SetupInstallOptions.TryParseInstallExtensionArg(new[] { arg }, out bool value));
        Assert.Equal(expected, value);
    }

    /// <summary>
    /// Per row: conflicting switches give false, an unreadable INSTALL_EXTENSION value still beats
    /// a saved true, and blank or unrelated arguments fall through to the saved value. A null args
    /// array falls through to the role default, where lowercase student gives true and Teacher or
    /// no role gives false.
    /// </summary>
    [Theory]
    [InlineData(new[] { "/NoInstallExtension", "/InstallExtension" }, "Student", true, false)]
    [InlineData(new[] { "INSTALL_EXTENSION=maybe" }, "Student", true, false)]
    [InlineData(new[] { null, "", "  " }, "Student", false, false)]
    [InlineData(new[] { "EXTENSION_PATH=x" }, "Teacher", true, true)]
    [InlineData(null, "student", null, true)]
    [InlineData(new string[0], "Teacher", null, false)]
    [InlineData(new string[0], null, null, false)]
    public void ArgumentBeatsSavedPreferenceWhichBeatsRoleDefault(string[]? args, string? role, bool? saved, bool expected)
    {
        Assert.Equal(expected, SetupInstallOptions.ResolveInstallExtension(args!, role, saved));
    }

    /// <summary>
    /// An empty EXTENSION_PATH= yields an empty string rather than null, so Program would use it
    /// instead of its BaseDirectory fallback.
    /// </summary>
    [Theory]
    [InlineData(new[] { "/extension_path= \"C:\\ext\" " }, "C:\\ext")]
    [InlineData(new[] { "/InstallExtension", "EXTENSION_PATH=" }, "")]
    [InlineData(new[] { "/InstallExtension" }, null)]
    [InlineData(null, null)]
    public void ExtensionPathIsTrimmedAndUnquoted(string[]? args, string? expected)
    {
        Assert.Equal(expected, SetupInstallOptions.OptionalExtensionPathArg(args));
    }
}
