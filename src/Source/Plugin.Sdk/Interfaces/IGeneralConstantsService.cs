/*
 * Supplies the release version written in the plug-in's start log line.
 */
namespace Plugin.Sdk.Interfaces
{
    public interface IGeneralConstantsService
    {
        string ReleaseVersion { get; }
    }
}
