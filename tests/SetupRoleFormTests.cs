/*
 * Drives SetupRoleForm through clicks. A first form has no saved preference and an argument that
 * is not an extension switch, and a reinstall form has a saved true. It checks the card colours,
 * the checkbox value each role resolves to, and the Choice produced by Install.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ClassroomMonitorStandaloneInstaller.Tests;

public class SetupRoleFormTests
{
    [Fact]
    public void CardsMoveColoursAndExtensionChoiceThenInstallGivesChoice()
    {
        using var form = new SetupRoleForm(new[] { "EXTENSION_PATH=x" }, null);
        // Show makes the controls visible, which PerformClick needs before it raises Click.
        form.Show();
        Control Find(string text) => form.Controls.Cast<Control>().Single(c => c.Text == text);
        var student = (Button)Find("Student");
        var teacher = (Button)Find("Teacher");
        var extension = (CheckBox)Find("Install browser extension");
        var install = (Button)Find("Install");
        Assert.False(extension.Checked);
        Assert.False(install.Enabled);

        student.PerformClick();
        Assert.Equal(SetupModernCharcoal.Panel, student.BackColor);
        Assert.Equal(SetupModernCharcoal.Surface, teacher.BackColor);
        Assert.True(extension.Checked);

        teacher.PerformClick();
        Assert.Equal(SetupModernCharcoal.Surface, student.BackColor);
        Assert.Equal(SetupModernCharcoal.Panel, teacher.BackColor);
        Assert.False(extension.Checked);

        // A manual tick after the role click is kept, since only card clicks resolve the checkbox
        // again.
        extension.Checked = true;
        install.PerformClick();
        Assert.Equal(DialogResult.OK, form.DialogResult);
        Assert.Equal("Teacher", form.Choice!.InstallationType);
        Assert.True(form.Choice.InstallExtension);

        // A saved true beats the Teacher default on reinstall.
        using var reinstall = new SetupRoleForm(new string[0], true);
        reinstall.Show();
        ((Button)reinstall.Controls.Cast<Control>().Single(c => c.Text == "Teacher")).PerformClick();
        Assert.True(((CheckBox)reinstall.Controls.Cast<Control>().Single(c => c is CheckBox)).Checked);
    }
}
