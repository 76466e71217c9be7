using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot214.Progress
{
    /// <summary>
    ///     Движки левый и правый будут работать как компоненты
    ///     но скорее всего их две штуки и проглотит ли один компонент
    ///     2 движка - сложный вопрос, поэтому подготовим специальный
    ///     контроллер для панелей
    /// </summary>
    class Slot214InfoPanelController
    {
        private readonly AbstractNode _panel;

        /// <summary>
        /// Every panel state name is the feature prefix plus "anim" or "static", e.g. "bonus_anim".
        /// </summary>
        private string GetSuffix(bool animated){
            return animated ? "anim" : "static";
        }
        
        /// <summary>
        /// The id must exist in the scene; the lookup result is used unchecked on every call.
        /// </summary>
        public Slot214InfoPanelController (GameComponent scene, string id)
        {
            _panel = scene.FindById<AbstractNode>(id);
        }

        public void ShowRespinInfo(bool animated = false){
            _panel.PostStateMachineEvent("respin_" + GetSuffix(animated));
        }

        public void ShowFreespinInfo (bool animated = false) {
            _panel.PostStateMachineEvent ("freespin_" + GetSuffix(animated));
        }

        public void ShowBonusInfo (bool animated = false) {
            _panel.PostStateMachineEvent ("bonus_" + GetSuffix(animated));
        }
    }
}
