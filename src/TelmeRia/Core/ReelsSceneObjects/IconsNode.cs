/*
 * Scene node that draws a caller-supplied list of reel icons. Each frame it keeps the custom
 * models passed to Update. In Draw it sorts the icons, moves each one to its recorded position,
 * refreshes container icons with the node's transform and those models, and draws it.
 * Deinitializing the node also deinitializes every listed icon.
 */
using Monosyne;
using Monosyne.Actions.Instant;
using Monosyne.Assets;
using Monosyne.Components;
using Monosyne.Components.Extensions;
using Monosyne.Effects.Assets;
using Monosyne.Ext;
using Monosyne.Graphics;
using Monosyne.Graphics.Batchers;
using Monosyne.Graphics.Primitives2D;
using Monosyne.Models;
using Monosyne.Scene.V3.Extensions;
using Monosyne.Scene.V3;
using Monosyne.V3.Graphics.Batchers;
using ReelsEngine.ReelsSceneObjects;
using System.Collections.Generic;

namespace TelmeRia.Core.ReelsSceneObjects
{
    internal class IconComparer : IComparer<IconsInfo>
    {
        /// <summary>
        /// Orders icons by vertical position and breaks ties by DrawOrder only when both icons
        /// exist. Two icons at Y 10 with DrawOrder 2 and 1 come out with the DrawOrder 1 icon
        /// first; a tie involving a null icon compares as equal.
        /// </summary>
        public int Compare(IconsInfo a, IconsInfo b)
        {
            var byY = a.Position.Y.CompareTo(b.Position.Y);
            return byY == 0 && a.Icon != null && b.Icon != null ? a.Icon.DrawOrder.CompareTo(b.Icon.DrawOrder) : byY;
        }
    }

    public class IconsNode : AbstractNode, IReelsIconsObject
    {
        private readonly ColorCorrectionModel _imageModel;
        private readonly AbstractModel[] _customModels;

        public IconsNode(Game game) : base(game)
        {
            _imageModel = new ColorCorrectionModel();
            _imageModel.CalculateWorldParams();
            // Holds one slot per registered model type, refilled from the incoming array on every
            // Update.
            _customModels = new AbstractModel[ModelsRegistrator.DefaultModelsRegistrator.ModelsCount];
            DrawableIcons = new List<IconsInfo>();
            IconDrawOrderComparer = new IconComparer();
        }

        public List<IconsInfo> DrawableIcons { get; set; }

        public IComparer<IconsInfo> IconDrawOrderComparer { get; set; }

        public GameComponent GameComponent => this;

        public override void Update(GameTime time, TransformModel transformModel, AbstractModel[] customModels)
        {
            _customModels.CopyFrom(customModels);
            base.Update(time, transformModel, customModels);
        }

        public override void Draw(RenderContext renderContext)
        {
            if (DrawableIcons.IsNullOrEmpty()) 
                return;

            // The list is sorted in place on every draw, so its order changes for anyone else
            // holding it; a null comparer keeps the caller's order.
            if (IconDrawOrderComparer != null)
                DrawableIcons.Sort(IconDrawOrderComparer);

            for (int i = 0, count = DrawableIcons.Count; i < count; i++)
            {
                var gameComponent = DrawableIcons[i].Icon;

                // Entries with a null icon are skipped but stay in the list.
                if (gameComponent != null)
                {
                    gameComponent.GetTransformModel().Position = DrawableIcons[i].Position;

                    if (gameComponent is ContainerNode containerNode)
                    {
                        // Container icons get an update pass after their position is set, using
                        // this node's transform and the models copied in Update.
                        containerNode.Update(Game.GameTime, TransformModel, _customModels);
                    }

                    gameComponent.Draw(renderContext);
                }
            }
        }

        protected override void OnDeinitialize()
        {
            base.OnDeinitialize();

            for (int i = 0, count = DrawableIcons.Count; i < count; i++)
            {
                DrawableIcons[i].Icon?.Deinitialize();
            }
        }
    }
}
