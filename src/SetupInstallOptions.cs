/*
 * Decides whether the installer adds the browser extension, and reads an optional extension folder
 * path from the command line. ResolveInstallExtension checks the command-line arguments first,
 * then a preference passed in by the caller, then a default based on the installation type. Keyed
 * values such as INSTALL_EXTENSION=yes are turned into a boolean by ParseBoolToken. Every method
 * is static and works only on its arguments, so the class holds no state and the methods can be
 * called in any order.
 */
using System;

namespace ClassroomMonitorStandaloneInstaller;

internal static class SetupInstallOptions
{
    /// <summary>Registry value name holding the browser extension preference.</summary>
    public const string RegistryValueName = "InstallBrowserExtension";

    /// <summary>
    /// Parses optional installer arguments. Accepts <c>INSTALL_EXTENSION=value</c> with or without a leading
    /// <c>/</c>, and the bare switches <c>/InstallExtension</c>, <c>/NoInstallExtension</c> and their variants.
    /// Keys and bare switches are case-insensitive.
    /// </summary>
    public static bool TryParseInstallExtensionArg(string[] args, out bool installExtension)
    {
        // The out value has to be set on every path, and false is what callers get back when no
        // argument is recognised.
        installExtension = false;
        if (args == null || args.Length == 0)
        {
            return false;
        }

        // The first recognised argument wins and returns at once, so "/NoInstallExtension
        // /InstallExtension" yields false and any later arguments are never looked at.
        foreach (string raw in args)
        {
            if (string.IsNullOrWhiteSpace(raw))
            {
                continue;
            }

            string trimmed = raw.Trim();
            // An empty or unrecognised value still counts as an explicit choice:
            // "INSTALL_EXTENSION=maybe" returns true with installExtension false, and this stops
            // ResolveInstallExtension from using the stored preference or the role default.
            if (trimmed.StartsWith("INSTALL_EXTENSION=", StringComparison.OrdinalIgnoreCase))
            {
                installExtension = ParseBoolToken(trimmed.Substring("INSTALL_EXTENSION=".Length));
                return true;
            }

            if (trimmed.StartsWith("/INSTALL_EXTENSION=", StringComparison.OrdinalIgnoreCase))
            {
                installExtension = ParseBoolToken(trimmed.Substring("/INSTALL_EXTENSION=".Length));
                return true;
            }

            if (string.Equals(trimmed, "/InstallExtension", StringComparison.OrdinalIgnoreCase)
                || string.Equals(trimmed, "-InstallExtension", StringComparison.OrdinalIgnoreCase)
                || string.Equals(trimmed, "/InstallBrowserExtension", StringComparison.OrdinalIgnoreCase)
                || string.Equals(trimmed, "-InstallBrowserExtension", StringComparison.OrdinalIgnoreCase))
            {
                installExtension = true;
                return true;
            }

            if (string.Equals(trimmed, "/NoInstallExtension", StringComparison.OrdinalIgnoreCase)
                || string.Equals(trimmed, "-NoInstallExtension", StringComparison.OrdinalIgnoreCase)
                || string.Equals(trimmed, "/NoBrowserExtension", StringComparison.OrdinalIgnoreCase)
                || string.Equals(trimmed, "-NoBrowserExtension", StringComparison.OrdinalIgnoreCase))
            {
                installExtension = false;
                return true;
            }
        }

        return false;
    }

    /// <summary>Default when neither CLI nor prior registry state applies: extension on for Student only.</summary>
    public static bool DefaultInstallExtensionForRole(string? installationType) =>
        string.Equals(installationType, "Student", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Precedence: explicit CLI → <c>existingRegistryPreference</c> (e.g. reinstall) → role default.
    /// </summary>
    public static bool ResolveInstallExtension(string[] args, string? installationType, bool? existingRegistryPreference)
    {
        // Example: with no arguments, a null preference and the type "student", both fallbacks are
        // reached and the result is true, because the role check ignores case.
        if (TryParseInstallExtensionArg(args, out bool fromCli))
        {
            return fromCli;
        }

        if (existingRegistryPreference.HasValue)
        {
            return existingRegistryPreference.Value;
        }

        return DefaultInstallExtensionForRole(installationType);
    }

    /// <summary>
    /// Optional path to the browser extension source folder. Accepts <c>EXTENSION_PATH=</c> with
    /// or without a leading <c>/</c> (same rule as other installer arguments).
    /// </summary>
    public static string? OptionalExtensionPathArg(string[]? args)
    {
        if (args == null)
        {
            return null;
        }

        foreach (string raw in args)
        {
            if (string.IsNullOrWhiteSpace(raw))
            {
                continue;
            }

            string trimmed = raw.Trim();
            if (trimmed.StartsWith("EXTENSION_PATH=", StringComparison.OrdinalIgnoreCase))
            {
                // The value is trimmed and any surrounding quotes are removed, so
                // EXTENSION_PATH="C:\My Ext" gives C:\My Ext; a bare "EXTENSION_PATH=" gives an
                // empty string, not null.
                return trimmed.Substring("EXTENSION_PATH=".Length).Trim().Trim('"');
            }

            if (trimmed.StartsWith("/EXTENSION_PATH=", StringComparison.OrdinalIgnoreCase))
            {
                return trimmed.Substring("/EXTENSION_PATH=".Length).Trim().Trim('"');
            }
        }

        return null;
    }

    private static bool ParseBoolToken(string token)
    {
        if (string.IsNullOrWhiteSpace(token))
        {
            return false;
        }

        // Trim('"') removes every leading and trailing quote character; after that only "1",
        // "true", "yes" and "on" give true, and "0", "no" or any other word gives false.
        string t = token.Trim().Trim('"');
        if (t == "1" || string.Equals(t, "true", StringComparison.OrdinalIgnoreCase)
            || string.Equals(t, "yes", StringComparison.OrdinalIgnoreCase)
            || string.Equals(t, "on", StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        return false;
    }
}
