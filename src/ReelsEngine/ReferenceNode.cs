/*
 * A control node that, on each update, passes on a reused model array whose transform slot holds
 * this node's own TransformModel.
 */
using Monosyne.Components;
using Monosyne.Models;
using Monosyne.Scene.V3;

namespace ReelsEngine
{
  public class ReferenceNode : ControlNode
  {
    private readonly Monosyne.Models.AbstractModel[] _customModels;

    public ReferenceNode(Monosyne.Game game, int capacity = 0) : base(game, capacity)
    {
      // Sized once to the registered model count, giving one slot per model type.
      _customModels = new Monosyne.Models.AbstractModel[ModelsRegistrator.DefaultModelsRegistrator.ModelsCount];
    }

    public override void Update(Monosyne.GameTime time, TransformModel transformModel, Monosyne.Models.AbstractModel[] customModels)
    {
      _customModels.CopyFrom(customModels);
      _customModels[TransformModel.IntType] = TransformModel;
      base.Update(time, transformModel, _customModels);
    }
  }
}
