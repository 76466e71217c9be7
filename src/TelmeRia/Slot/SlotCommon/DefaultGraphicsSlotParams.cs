/*
 * Holds default layout and icon settings for a graphics slot and creates the objects derived from
 * them. The constructor sets up a 5-reel, 3-line layout with icon 0 as bonus, 1 as scatter and 2
 * as wild, mostly expanding-wild behaviours, and the default name convention and line model
 * provider. CreateReelConfig measures the icon grid in the loaded scene through names from
 * ResourceConvention. The factory methods read LineCount, ReelCount and ResourceConvention when
 * called, so changes made after construction reach them.
 */
using System.Collections.Generic;
using Slots.Common.Screen;
using TelmeRia.Core.Lines;
using Monosyne.Components;
using Monosyne.Scene.V2;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Models;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;
using Slots.Common.Machines;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core.Icons;
using TelmeRia.Core.BaseGame.SlotBehavior;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ScatterGame;
using TelmeRia.Slot.Common.LineModel;
using ContentSystem.Scenes;

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// Slot parameters to be passed into GraphicsSlotGame during its construction.
    /// </summary>
    public class DefaultGraphicsSlotParams : IGraphicsSlotParams
    {
        /// <summary>
        /// Defaults to the old scene version; derived params can override it.
        /// </summary>
        public virtual ContentSystem.Scenes.SceneVersion SceneVersion { get; set; } = ContentSystem.Scenes.SceneVersion.OLD_SCENE_VERSION;

        protected ILineModelProvider _lineModelProvider = null;

        /// <summary>
        /// CreateReelConfig divides by LineCount - 1 and ReelCount - 1, so both counts need to be
        /// at least 2 for the spacing to be finite.
        /// </summary>
        public int LineCount { get; set; } = 0;

        public int ReelCount { get; set; } = 0;

        public bool ShowFooterInMiniGame { get; set; } = true;


        public List<IconDescr> WildIcons { get; set; } = null;

        public List<IconDescr> LongIcons { get; set; } = null;

        public List<Symbol> SuperSymbols { get; set; } = null;

        public List<IconDescr> BonusIcons { get; set; } = null;

        public List<IconDescr> ScatterIcons { get; set; } = null;
        public ScatterType ScatterType { get; set; }

        public FooterType FooterType { get; set; }

        public bool IsSpinButtonNarrow { get; set; } = false;

        public IWildEnumerator WildEnumerator { get; set; }

        public bool UseGlobalProviderFactory { get; set; }

        public bool SuppressLinesChangedReDraw { get; set; }

        public IResourceNameConvention ResourceConvention { get; set; } = null;

        public SlotBehaviorDescriptionProvider BehaviorDescriptionProvider { get; set; }
        
        /// <summary>
        /// Main constructor.
        /// </summary>
        public DefaultGraphicsSlotParams()
        {
            LineCount = 3;
            ReelCount = 5;

            FooterType = FooterType.Default;
            WildEnumerator = new BaseWildEnumerator(1);
            BonusIcons = new List<IconDescr>() { new IconDescr(0, 1) };
            ScatterIcons = new List<IconDescr>() { new IconDescr(1, 1) };
            WildIcons = new List<IconDescr>() { new IconDescr(2, 1) };
            LongIcons = new List<IconDescr>();
            SuperSymbols = new List<Symbol>();
            UseGlobalProviderFactory = false;

            // A virtual call from the constructor: an override runs before the derived class's own
            // constructor body, so it cannot rely on fields set there.
            ResourceConvention = CreateResourceConvention();
            BehaviorDescriptionProvider = new SlotBehaviorDescriptionProvider
            {
                RegularSpinBehaviorDescription = SlotBehaviorDescription.RegularSpinExpandingWild,
                FreeSpinBehaviorDescription = SlotBehaviorDescription.FreeSpinExpandingWild,
                ReSpinBehaviorDescription = SlotBehaviorDescription.ReSpinNormalWild,
                AutoSpinBehaviorDescription = SlotBehaviorDescription.AutoSpinExpandingWild,
                ScatterBehaviorDescription = SlotBehaviorDescription.Scatter,
                BonusBehaviorDescription = SlotBehaviorDescription.Bonus
            };
            // Set after ResourceConvention, which CreateLineModel passes to this provider.
            _lineModelProvider = new DefaultLineModelProvider();
        }

        /// <summary>
        ///  Creates line model.
        /// </summary>
        public virtual ILineModel CreateLineModel(GameComponent scene, IResourceFactory resourceFactory)
        {
            return _lineModelProvider.Create(scene, resourceFactory, ResourceConvention);
        }

        /// <summary>
        ///  Creates icon enumerator.
        /// </summary>
        public virtual IIconEnumerator CreateIconEnumerator()
        {
            return new DefaultIconEnumerator(ReelCount, LineCount);
        }

        /// <summary>
        ///  Convention is a way to define names using naming string convenction.
        /// </summary>
        public virtual IResourceNameConvention CreateResourceConvention()
        {
            return new DefaultResourceNameConvention();
        }

        public virtual GameOrientation InitialSlotOrientation => GameOrientation.Landscape;

        /// <summary>
        ///  Creates reels config.
        /// </summary>
        public virtual IReelsConfig CreateReelConfig(GameComponent so)
        {
            // Breadth-first searches find the icons holder and then the start and end markers
            // inside it; the spacing below treats them as the first and last icon positions.
            GameComponent iconsHolder = so.BfSearch<GameComponent>(ResourceConvention.IconsHolderName);
            TransformModel slotStart = iconsHolder.BfSearch<GameComponent>(ResourceConvention.SlotStartHolderName).GetTransformModel();
            TransformModel slotEnd = iconsHolder.BfSearch<GameComponent>(ResourceConvention.SlotEndHolderName).GetTransformModel();

            // Spacing between neighbouring icons; for example, start x 100 and end x 900 with 5
            // reels give 800 / 4 = 200.
            Vector2D deltaPosition = new Vector2D(
                (slotEnd.Position.X - slotStart.Position.X) / (ReelCount - 1),
                (slotEnd.Position.Y - slotStart.Position.Y) / (LineCount - 1));

            // The origin is taken from the holder's position, and the full size is spacing times
            // count; for example, 200 * 5 = 1000 wide.
            return new DefaultReelsConfig(
                new Vector2D(iconsHolder.GetTransformModel().Position),
                new Vector2D(deltaPosition.X * ReelCount, deltaPosition.Y * LineCount),
                deltaPosition,
                ReelCount, LineCount);
        }

        /// <summary>
        /// Overridable hook; by default every start response passes without checks.
        /// </summary>
        public virtual void ValidateStartGameResponse(StartGameResponse gameResp, IGameConfig gameConfig)
        {
        }
    }
}
