/*
 * Keeps the file version, assembly name and assembly version as read from input, next to the
 * current assembly name and version.
 */
namespace Quarovan.MacroStability.Data
{
    public class VersionInfo
    {
        public int FileVersionAsRead { get; set; }

        public string AssemblyName { get; set; }

        public string AssemblyVersion { get; set; }

        public string AssemblyNameAsRead { get; set; }

        public string AssemblyVersionAsRead { get; set; }
    }
}
