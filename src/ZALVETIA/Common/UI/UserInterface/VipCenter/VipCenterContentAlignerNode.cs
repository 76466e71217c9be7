/*
 * Scene node that raises TransformModelChanged on each update where the world transform is flagged
 * dirty, so subscribers can react to position or layout changes.
 */
using System;
using Monosyne;
using Monosyne.Models;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.VipCenter
{

    public class VipCenterContentAlignerNode : AbstractNode
    {
        public event Action TransformModelChanged;
        
        public VipCenterContentAlignerNode(Game game) : base(game) { }

        public override void Update(GameTime time, TransformModel transformModel, AbstractModel[] customModels)
        {
            base.Update(time, transformModel, customModels);
            
            if(transformModel.WorldDirty != DirtyFlags.None)
            {
                // The event carries no arguments, and nothing happens if there are no subscribers.
                TransformModelChanged?.Invoke();
            }
        }
    }
}
