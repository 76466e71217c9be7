/*
 * Drives the monster area of the scene by switching the state machines of nodes it finds once at
 * construction: the nest, the animation, the holder, the name and the reel effect. StartHunt loads
 * the stage's monster scene into the holder and EndHunt disposes it, so _monsters is null outside
 * a hunt and the target methods then only touch the nest and the name. Dragon monsters use the
 * same state ids with a "_dragon" suffix. Clicks on the info button are raised again as
 * InfoButtonClicked.
 */
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Machines;
using System;
using System.Threading.Tasks;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot235.Characters
{
    internal class MonsterController
    {
        /// <summary>
        /// Formatted with the stage number, so stage 2 gives slot/monsters/level_2/scene.object.
        /// </summary>
        private const string MonstersObjectName = "slot/monsters/level_{0}/scene.object";
        private const string Dragon = "_dragon";

        private readonly IResourceFactory _factory;
        private readonly ButtonNode _button;
        private readonly AbstractNode _nest;
        private readonly AbstractNode _anim;
        private readonly AbstractNode _reel;
        private readonly AbstractNode _holder;
        private readonly LayeredBitmap2TextNode _name;
        /// <summary>
        /// Set by StartHunt and cleared by EndHunt; the null-conditional calls below depend on it
        /// being null between hunts.
        /// </summary>
        private AbstractNode _monsters;

        public event Action InfoButtonClicked;

        public MonsterController(GameComponent scene, IResourceFactory factory)
        {
            _factory = factory;
            _nest = scene.FindById<AbstractNode>("monsters");
            _anim = _nest.FindById<AbstractNode>("monster_anim");
            _holder = _nest.FindById<AbstractNode>("monster_holder");
            _name = _nest.FindById<LayeredBitmap2TextNode>("monster_name");
            _reel = scene.FindById<AbstractNode>("monster_reel_effect");
            _button = scene.FindById<ButtonNode>("info_button");
            _button.Clicked += () => InfoButtonClicked?.Invoke();
        }

        public void SetButtonEnable(bool enable)
        {
            _button.PostStateMachineEvent(enable ? "up" : "dis");
        }

        public void StartHunt(int stage, bool restore)
        {
            _monsters = LoadMonsters(stage);

            // A restored hunt skips resetting the nest to the non-clean no-target state and skips
            // clearing the name.
            if (!restore)
            {
                SetNoTarget(false);
            }
        }

        public void EndHunt()
        {
            _nest.PostStateMachineEvent("default");
            // StartHunt adds a new child to the holder without removing any earlier ones, so
            // EndHunt must run before the next StartHunt to leave only one monster scene.
            _holder.RemoveAllChildren(ComponentRemoveMode.Dispose);
            _monsters = null;
        }

        public void SetTarget(Monster monster)
        {
            // A dragon yields "show_dragon" and any other monster yields "show"; the monster scene
            // then switches to monster_{Id}.
            string stateId = "show" + (monster.Dragon ? Dragon : string.Empty);
            _nest.PostStateMachineEvent(stateId);
            _monsters?.PostStateMachineEvent($"monster_{monster.Id}");
            _name.TextRenderer.Text = monster.Name;
        }

        public void SetNoTarget(bool isClean)
        {
            _nest.PostStateMachineEvent(isClean ? "empty" : "static");
            _monsters?.PostStateMachineEvent("default");
            _name.TextRenderer.Text = string.Empty;
        }

        public Task ShowTargetEscapedAsync(bool isDragon)
        {
            string stateId = "hide" + (isDragon ? Dragon : string.Empty );
            return _nest.PostStateMachineEventAsync(stateId);
        }

        public async Task ShowTargetDefeatedAsync(bool isDragon)
        {
            string stateId = "win" + (isDragon ? Dragon : string.Empty);
            // The name is cleared only after the win animation has finished.
            await _nest.PostStateMachineEventAsync(stateId);
            _name.TextRenderer.Text = string.Empty;
        }

        public async Task ShowMonsterAnimAsync(bool withAnim)
        {
            // The reel effect always plays to completion first; the monster animation follows only
            // when withAnim is true.
            await _reel.PostStateMachineEventAsync("show");
            if (withAnim)
            {
                await _anim.PostStateMachineEventAsync("on");
            }
        }

        private AbstractNode LoadMonsters(int stage)
        {
            string resourceId = string.Format(MonstersObjectName, stage);
            AbstractNode monsters = _factory.Load<AbstractNode>(resourceId);
            _holder.AddChild(monsters);

            return monsters;
        }
    }
}
