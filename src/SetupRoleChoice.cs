/*
 * A mutable pair holding an installation type and the browser extension choice.
 */
namespace ClassroomMonitorStandaloneInstaller;

internal sealed class SetupRoleChoice
{
    public string InstallationType { get; set; }

    public bool InstallExtension { get; set; }
}
