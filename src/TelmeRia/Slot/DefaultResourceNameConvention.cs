/*
 * Default paths and node names for loading a slot machine's resources: package names built from
 * the sub-game id, scene and data file paths, and node-name prefixes. Virtual members can be
 * overridden by a game-specific convention, while the others are fixed for every game.
 */
using System.Linq;


namespace TelmeRia.Slot
{
    public class DefaultResourceNameConvention : IResourceNameConvention
    {
        /// <summary>
        /// Example: subGameId 12 gives "game12", and GetCommonMachinePackageName gives
        /// "game12_common".
        /// </summary>
        public string GetMachinePackageName(int subGameId)
        {
            return $"game{subGameId}";
        }

        public string GetCommonMachinePackageName(int subGameId)
        {
            return $"game{subGameId}_common";
        }

        public string FreespinsPanelSceneName => "slot/freespinsPanel.object";

        public virtual string ScatterSceneName => "slot_addition/scatter.object";

        public virtual string PaytableSceneName => "slot/paytable/scene.object";

        public string ReelsSceneName => "slot/scene.object";

        public string RootSceneObjectName => "root";

        public virtual string IconsSceneName => "slot/icons.object";

        /// <summary>
        /// These two are prefixes, not format strings; they contain no {0} placeholder.
        /// </summary>
        public string StaticIconNamePattern => "icon_";

        public string AnimIconNamePattern => "anim_";

        public virtual string LinesHolderName => "lines_holder";

        public virtual string IconsHolderName => "icons_holder";

        public virtual string AnimIconHolderName => "anim_icons_holder";

        public virtual string SlotStartHolderName => "slot_start";

        public virtual string SlotEndHolderName => "slot_end";

        public virtual string LinesWidthName => "line_width";

        public virtual string SoundSceneName => "slot/sounds.object";

        public string AnimationName => string.Empty; // Animation name is empty now, because this property depends from state(freespins, bonus , etc)

        public virtual string LineFile => "slot/polylineSheet.json";

        public virtual string LineConfigFile => "slot/lines.json";

        public virtual string FrameLineFile => "slot/symbolsBounds.json";

        public virtual string ReelBoundFileName => "slot/reelsBounds.json";

        public string LineTexture => "slot/newLine.png";

        public string AnticipatorsPath => "slot/anticipators/scene.object";
        /// <summary>
        /// Note that "anticipator_" is also the start of "anticipator_bg_", so a plain prefix match
        /// on AnticipatorTemplate would also catch background nodes.
        /// </summary>
        public virtual string AnticipatorTemplate => "anticipator_";

        public virtual string AnticipatorBgTemplate => "anticipator_bg_";

        public virtual string AnticipatorsContainerTemplate => "anticipators";

        public virtual string AnticipatorsBgContainerTemplate => "anticipators_bg";
    }
}
