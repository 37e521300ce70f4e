/*
 * Builds the setup dialog with two role cards, an extension checkbox and an Install button that
 * stays disabled until a card is clicked. The checkbox starts from
 * SetupInstallOptions.ResolveInstallExtension with no role. Each card click records the role,
 * restyles both cards and resolves the checkbox again with that role. Clicking Install packs the
 * role and checkbox state into Choice, and the button's DialogResult ends ShowDialog with OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ClassroomMonitorStandaloneInstaller;

/// <summary>
/// Setup window: asks for the role and whether to install the browser extension.
/// </summary>
internal sealed class SetupRoleForm : Form
{
    private readonly Button studentCard;
    private readonly Button teacherCard;
    private readonly CheckBox extensionBox = new() { Text = "Install browser extension", Location = new Point(20, 120), AutoSize = true };
    /// <summary>
    /// Its DialogResult makes ShowDialog return OK when it is clicked, so the caller reads Choice
    /// only after that result.
    /// </summary>
    private readonly Button installButton = new() { Text = "Install", Location = new Point(260, 150), Enabled = false, DialogResult = DialogResult.OK };
    private string? role;

    public SetupRoleForm(string[] args, bool? savedPreference)
    {
        Text = "Classroom Monitor Setup";
        ClientSize = new Size(360, 190);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        SetupModernCharcoal.ApplyForm(this);
        studentCard = MakeCard("Student", 20, args, savedPreference);
        teacherCard = MakeCard("Teacher", 190, args, savedPreference);
        extensionBox.Checked = SetupInstallOptions.ResolveInstallExtension(args, null, savedPreference);
        installButton.BackColor = SetupModernCharcoal.Accent;
        installButton.ForeColor = SetupModernCharcoal.Bg;
        // role! holds because the button is only enabled inside a card's Click handler, after role
        // has been set.
        installButton.Click += (_, _) => Choice = new SetupRoleChoice
        {
            InstallationType = role!,
            InstallExtension = extensionBox.Checked,
        };
        Controls.AddRange(new Control[] { studentCard, teacherCard, extensionBox, installButton });
    }

    /// <summary>The role and extension choice; null until Install is clicked.</summary>
    public SetupRoleChoice? Choice { get; private set; }

    private Button MakeCard(string cardRole, int left, string[] args, bool? savedPreference)
    {
        var card = new Button { Text = cardRole, Location = new Point(left, 20), Size = new Size(150, 80), FlatStyle = FlatStyle.Flat };
        SetupModernCharcoal.ApplyRoleCard(card, false);
        card.Click += (_, _) =>
        {
            role = cardRole;
            // Both cards are restyled on every click so exactly one shows as selected; both fields
            // are assigned before any click can run this handler.
            SetupModernCharcoal.ApplyRoleCard(studentCard, card == studentCard);
            SetupModernCharcoal.ApplyRoleCard(teacherCard, card == teacherCard);
            // The role default may differ, so the extension choice is resolved again.
            extensionBox.Checked = SetupInstallOptions.ResolveInstallExtension(args, role, savedPreference);
            installButton.Enabled = true;
        };
        return card;
    }
}
