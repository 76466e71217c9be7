/*
 * Naming convention for slot resources. Package names are resolved per sub-game id, while scenes,
 * holders, line files and anticipator templates have fixed names. Callers get every name as a
 * string.
 */
namespace TelmeRia.Slot
{
    public interface IResourceNameConvention
    {
        /// <summary>
        /// Only the regular and common package names depend on an argument, the sub-game id; the
        /// other members are fixed properties.
        /// </summary>
        string GetMachinePackageName(int subGameId);
        string GetCommonMachinePackageName(int subGameId);
        string FreespinsPanelSceneName { get; }
        string ScatterSceneName { get; }
        string PaytableSceneName { get; }
        
        string ReelsSceneName { get; }
        string RootSceneObjectName { get; }
        string IconsSceneName { get; }
        /// <summary>
        /// Static and animated icon names are patterns, unlike the plain names around them.
        /// </summary>
        string StaticIconNamePattern { get; }
        string AnimIconNamePattern { get; }
        string LinesHolderName { get; }
        string IconsHolderName { get; }
        string AnimIconHolderName { get; }
        string SlotStartHolderName { get; }
        string SlotEndHolderName { get; }
        string LinesWidthName { get; }
        string SoundSceneName { get; }
        string AnimationName { get; }
        string LineFile { get; }
        string LineConfigFile { get; }
        string FrameLineFile { get; }
        string ReelBoundFileName { get; }
        string LineTexture { get; }
        string AnticipatorsPath { get; }
        /// <summary>
        /// Four anticipator templates: the anticipator, its background, and a container for each.
        /// </summary>
        string AnticipatorTemplate { get; }
        string AnticipatorBgTemplate { get; }
        string AnticipatorsContainerTemplate { get; }
        string AnticipatorsBgContainerTemplate { get; }
    }
}
