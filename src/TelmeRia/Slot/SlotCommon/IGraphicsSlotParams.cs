/*
 * Lists the settings a slot's graphics are built from as settable properties. It adds factory
 * methods that create the line model, icon enumerator, resource naming convention and reel config,
 * plus a check of the start game response against the game config.
 */
using System.Collections.Generic;
using Slots.Common.Machines;
using Slots.Common.Screen;
using Monosyne.Components;
using ReelsEngine;
using TelmeRia.Core.Lines;
using TelmeRia.Core.Icons;
using TelmeRia.Core.BaseGame.SlotBehavior;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using ContentSystem.Scenes;

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// The parameters a slot game is built with: its size, special icons, footer and orientation,
    /// and the factories for its line model, icon enumerator, resource names and reel config.
    /// </summary>
    public interface IGraphicsSlotParams
    {
        SceneVersion SceneVersion { get; set; }
        int LineCount { get; set; }
        int ReelCount { get; set; }
        bool ShowFooterInMiniGame { get; set; }
        List<IconDescr> WildIcons { get; set; }
        List<IconDescr> LongIcons { get; set; }
        List<Symbol> SuperSymbols { get; set; }
        List<IconDescr> BonusIcons { get; set; }
        List<IconDescr> ScatterIcons { get; set; }
        ScatterType ScatterType { get; set; }
        FooterType FooterType { get; set; }
        bool IsSpinButtonNarrow { get; set; }
        IWildEnumerator WildEnumerator { get; set; }
        bool UseGlobalProviderFactory { get; set; }
        bool SuppressLinesChangedReDraw { get; set; }
        IResourceNameConvention ResourceConvention { get; set; }
        SlotBehaviorDescriptionProvider BehaviorDescriptionProvider { get; set; }
        /// <summary>
        /// The only getter without a setter, so the initial orientation comes from the
        /// implementation.
        /// </summary>
        GameOrientation InitialSlotOrientation { get; }

        ILineModel CreateLineModel(GameComponent scene, IResourceFactory resourceFactory);
        IIconEnumerator CreateIconEnumerator();
        /// <summary>
        /// Creates a convention independently of the settable ResourceConvention; the interface
        /// does not link the two.
        /// </summary>
        IResourceNameConvention CreateResourceConvention();
        IReelsConfig CreateReelConfig(GameComponent so);
        /// <summary>
        /// Returns nothing, so an implementation can reject a response only by throwing or by side
        /// effects.
        /// </summary>
        void ValidateStartGameResponse(StartGameResponse gameResp, IGameConfig gameConfig);
    }
}
