/*
 * Holds one fixed dark colour set and two helpers that apply it to controls. The Color fields are
 * shared read-only values, and the helpers return without doing anything when given null.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ClassroomMonitorStandaloneInstaller;

/// <summary>
/// Shared WinForms palette and helpers for the setup windows.
/// </summary>
internal static class SetupModernCharcoal
{
    public static readonly Color Bg = Color.FromArgb(18, 20, 26);
    public static readonly Color Surface = Color.FromArgb(26, 29, 38);
    public static readonly Color Panel = Color.FromArgb(35, 39, 52);
    public static readonly Color Accent = Color.FromArgb(234, 179, 8);
    public static readonly Color AccentEdge = Color.FromArgb(245, 158, 11);
    public static readonly Color Text = Color.FromArgb(232, 234, 239);
    public static readonly Color Muted = Color.FromArgb(154, 163, 178);

    public static void ApplyForm(Form? form)
    {
        if (form == null)
        {
            return;
        }

        form.BackColor = Bg;
        form.ForeColor = Text;
    }

    /// <summary>Applies the selection card surface colors.</summary>
    public static void ApplyRoleCard(Control? card, bool selected)
    {
        if (card == null)
        {
            return;
        }

        // Selected cards get the lighter Panel shade and unselected ones get Surface, while the
        // text colour stays the same, so only the background shows which card is chosen.
        card.BackColor = selected ? Panel : Surface;
        card.ForeColor = Text;
    }
}
