/*
 * Controls the kingdom map screen. Kingdom buttons 1 to 4 report their own numbers and a fifth
 * button reports 0, all through KingdomButtonClicked. An animation event named mapOpeningComplete
 * is passed on as MapOpeningComplete. UpdateKingdoms takes a list of unlocked group ids, puts each
 * matching kingdom and its lock into the unlocked state, and places the griffin on the highest
 * one. ShowUnlockKingdomAnimationAsync plays a lock's opening animation and then pauses. Every
 * state change is a named event posted to a node's state machine, and InitializeComponents must
 * resolve the nodes before OnInitialize wires them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.FourKingdoms.MapPage
{
    [SceneResource("FourKingdoms/MapPage/scene.object")]
    public class FourKingdomsMapPageUiControl : LayoutUiControl
    {
        protected ContainerNode _mapAnimation;
        protected ControlNode _kingdom3;
        protected ControlNode _kingdom2;
        /// <summary>
        /// This node is held as a RenderStatesNode, not a ControlNode, and is sent no state events
        /// here. It only serves as the parent of kingdom button 5.
        /// </summary>
        protected RenderStatesNode _kingdom5;
        protected ControlNode _kingdom4;
        protected ControlNode _kingdom1;
        protected ControlNode _lock5;
        protected ControlNode _lock1;
        protected ControlNode _lock2;
        protected ControlNode _lock3;
        protected ControlNode _lock4;
        /// <summary>
        /// Griffin marker. SetGriphoneOnKingdom moves it straight to a kingdom, and the EarthAir,
        /// AirFire and FireWater wrappers post the remaining griffin events.
        /// </summary>
        protected ControlNode _griphon;
        protected ControlNode _soundBgStates;
        protected ButtonNode _kingdomButton3;
        protected ButtonNode _kingdomButton2;
        protected ButtonNode _kingdomButton5;
        protected ButtonNode _kingdomButton4;
        protected ButtonNode _kingdomButton1;
        protected ContainerNode _starConverterHolder;
        protected ControlNode _lockIndicator;

        public event Action<int> KingdomButtonClicked;

        /// <summary>
        /// Raised when the map animation container emits its mapOpeningComplete event, through the
        /// filter added in OnInitialize.
        /// </summary>
        public event Action MapOpeningComplete;

        /// <summary>
        /// Container inside the lock5 node where a star converter tooltip can be placed.
        /// </summary>
        public ContainerNode StarConverterTooltipHolder => _starConverterHolder;

        public FourKingdomsMapPageUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Each lambda captures a constant, so button n always reports n no matter what lock
            // state is shown. The button nodes must be assigned before this point.
            _kingdomButton1.Clicked += () => KingdomButtonClicked?.Invoke(1);
            _kingdomButton2.Clicked += () => KingdomButtonClicked?.Invoke(2);
            _kingdomButton3.Clicked += () => KingdomButtonClicked?.Invoke(3);
            _kingdomButton4.Clicked += () => KingdomButtonClicked?.Invoke(4);

            // HQ always 0
            _kingdomButton5.Clicked += () => KingdomButtonClicked?.Invoke(0);

            // Clearing first leaves this one filter as the only one on the container. A repeated
            // initialization therefore does not stack handlers and raise MapOpeningComplete more
            // than once per event.
            _mapAnimation.EventFilters.Clear();
            _mapAnimation.EventFilters.Add(new EventFilterByEventName("mapOpeningComplete", () => { MapOpeningComplete?.Invoke(); }));
        }

        /// <summary>
        /// Each int in the list is cast to KingdomType. For example, [1, 3, 2] unlocks the kingdoms
        /// those three values name, then Max picks 3 for the griffin. An empty list opens nothing
        /// and puts the griffin on First, and a null list throws. An id that matches no case is
        /// skipped by OpenKingdomByType; if it is the largest, the default branch puts the griffin
        /// on kingdom1.
        /// </summary>
        public void UpdateKingdoms(List<int> groupIds)
        {
            foreach (var groupId in groupIds)
            {
                OpenKingdomByType((KingdomType) groupId);
            }

            // Max compares the raw ints, so the griffin goes to the numerically largest id, not to
            // the last one in the list.
            SetGriphoneOnKingdom(groupIds.Any() ? (KingdomType) groupIds.Max() : KingdomType.First);
        }

        /// <summary>
        /// For First to Fourth, this sends unlocked to both the kingdom art and its lock.
        /// StarConverter has no kingdom node to change, so only lock5 is unlocked. Values without a
        /// case change nothing. Nothing here ever relocks, so a kingdom left out of the call keeps
        /// its previous state.
        /// </summary>
        public void OpenKingdomByType(KingdomType kingdomType)
        {
            switch (kingdomType)
            {
                case UserInterface.CollectiblesCommon.KingdomType.First:
                    
                    Kingdom1_Unlocked();
                    Lock1_Unlocked();
                    break;
                case UserInterface.CollectiblesCommon.KingdomType.Second:
                    Kingdom2_Unlocked();
                    Lock2_Unlocked();
                    break;
                case UserInterface.CollectiblesCommon.KingdomType.Third:
                    Kingdom3_Unlocked();
                    Lock3_Unlocked();
                    break;
                case UserInterface.CollectiblesCommon.KingdomType.Fourth:
                    Kingdom4_Unlocked();
                    Lock4_Unlocked();

                    break;
                case UserInterface.CollectiblesCommon.KingdomType.StarConverter:
                    Lock5_Unlocked();
                    break;
            }
        }

        /// <summary>
        /// Any value other than Second, Third or Fourth, StarConverter included, puts the griffin
        /// on kingdom1.
        /// </summary>
        private void SetGriphoneOnKingdom(KingdomType kingdomType)
        {
            switch (kingdomType)
            {
                case UserInterface.CollectiblesCommon.KingdomType.First:
                    Griphon_Kingdom1();
                    break;
                case UserInterface.CollectiblesCommon.KingdomType.Second:
                    Griphon_Kingdom2();
                    break;
                case UserInterface.CollectiblesCommon.KingdomType.Third:
                    Griphon_Kingdom3();
                    break;
                case UserInterface.CollectiblesCommon.KingdomType.Fourth:
                    Griphon_Kingdom4();
                    break;
                default:
                    Griphon_Kingdom1();
                    break;
            }
        }

        /// <summary>
        /// Only Second, Third and Fourth have an opening animation here; First and any other value
        /// return at once with no wait. For those three, the method awaits the lock's opening event
        /// and then waits delayAfter (2000 by default) through GameTimer on this control's
        /// FramePulse. It returns the same kingdomType it was given. The cancellation token is
        /// passed to both awaits.
        /// </summary>
        public async Task<KingdomType> ShowUnlockKingdomAnimationAsync(KingdomType kingdomType, System.Threading.CancellationToken cancellationToken, int delayAfter = 2000)
        {
            switch (kingdomType)
            {
                case UserInterface.CollectiblesCommon.KingdomType.Second:
                    await _lock2.PostStateMachineEventAsync("opening", cancellationToken);
                    break;
                case UserInterface.CollectiblesCommon.KingdomType.Third:
                    await _lock3.PostStateMachineEventAsync("opening", cancellationToken);
                    break;
                case UserInterface.CollectiblesCommon.KingdomType.Fourth:
                    await _lock4.PostStateMachineEventAsync("opening", cancellationToken);
                    break;
                default:
                    return kingdomType;
            }

            // Reached only after one of the three opening animations has been awaited.
            await GameTimer.Wait(delayAfter, FramePulse, cancellationToken);

            return kingdomType;
        }

        /// <summary>
        /// The lock indicator is a child of lock5, the lock that StarConverter unlocks, so this
        /// animates that lock and not a kingdom lock.
        /// </summary>
        public void ShowLockAnim()
        {
            LockIndicator_On();
        }
        public void Kingdom3_Locked()
        {
            _kingdom3.StateMachine.SendEvent("locked");
        }
        public void Kingdom3_LockedLoop()
        {
            _kingdom3.StateMachine.SendEvent("locked_loop");
        }
        public void Kingdom3_Unlocked()
        {
            _kingdom3.StateMachine.SendEvent("unlocked");
        }
        public void Kingdom3_UnlockedLoop()
        {
            _kingdom3.StateMachine.SendEvent("unlocked_loop");
        }
        public void KingdomButton3_Up()
        {
            _kingdomButton3.StateMachine.SendEvent("up");
        }
        public void KingdomButton3_Dis()
        {
            _kingdomButton3.StateMachine.SendEvent("dis");
        }
        public void Kingdom2_Locked()
        {
            _kingdom2.StateMachine.SendEvent("locked");
        }
        public void Kingdom2_LockedLoop()
        {
            _kingdom2.StateMachine.SendEvent("locked_loop");
        }
        public void Kingdom2_Unlocked()
        {
            _kingdom2.StateMachine.SendEvent("unlocked");
        }
        public void Kingdom2_UnlockedLoop()
        {
            _kingdom2.StateMachine.SendEvent("unlocked_loop");
        }
        public void KingdomButton2_Up()
        {
            _kingdomButton2.StateMachine.SendEvent("up");
        }
        public void KingdomButton2_Dis()
        {
            _kingdomButton2.StateMachine.SendEvent("dis");
        }
        public void KingdomButton5_Up()
        {
            _kingdomButton5.StateMachine.SendEvent("up");
        }
        public void KingdomButton5_Dis()
        {
            _kingdomButton5.StateMachine.SendEvent("dis");
        }
        public void Kingdom4_Locked()
        {
            _kingdom4.StateMachine.SendEvent("locked");
        }
        public void Kingdom4_LockedLoop()
        {
            _kingdom4.StateMachine.SendEvent("locked_loop");
        }
        public void Kingdom4_Unlocked()
        {
            _kingdom4.StateMachine.SendEvent("unlocked");
        }
        public void Kingdom4_UnlockedLoop()
        {
            _kingdom4.StateMachine.SendEvent("unlocked_loop");
        }
        public void KingdomButton4_Up()
        {
            _kingdomButton4.StateMachine.SendEvent("up");
        }
        public void KingdomButton4_Dis()
        {
            _kingdomButton4.StateMachine.SendEvent("dis");
        }
        public void Kingdom1_Locked()
        {
            _kingdom1.StateMachine.SendEvent("locked");
        }
        public void Kingdom1_LockedLoop()
        {
            _kingdom1.StateMachine.SendEvent("locked_loop");
        }
        public void Kingdom1_Unlocked()
        {
            _kingdom1.StateMachine.SendEvent("unlocked");
        }
        public void Kingdom1_UnlockedLoop()
        {
            _kingdom1.StateMachine.SendEvent("unlocked_loop");
        }
        public void KingdomButton1_Up()
        {
            _kingdomButton1.StateMachine.SendEvent("up");
        }
        public void KingdomButton1_Dis()
        {
            _kingdomButton1.StateMachine.SendEvent("dis");
        }
        public void Lock5_Locked()
        {
            _lock5.StateMachine.SendEvent("locked");
        }
        public void Lock5_Opening()
        {
            _lock5.StateMachine.SendEvent("opening");
        }
        public void Lock5_Unlocked()
        {
            _lock5.StateMachine.SendEvent("unlocked");
        }
        public void LockIndicator_Static()
        {
            _lockIndicator.StateMachine.SendEvent("static");
        }
        public void LockIndicator_On()
        {
            _lockIndicator.StateMachine.SendEvent("on");
        }
        public void Lock1_Unlocked()
        {
            _lock1.StateMachine.SendEvent("unlocked");
        }
        public void Lock1_Opening()
        {
            _lock1.StateMachine.SendEvent("opening");
        }
        public void Lock1_Locked()
        {
            _lock1.StateMachine.SendEvent("locked");
        }
        public void Lock2_Locked()
        {
            _lock2.StateMachine.SendEvent("locked");
        }
        public void Lock2_Opening()
        {
            _lock2.StateMachine.SendEvent("opening");
        }
        public void Lock2_Unlocked()
        {
            _lock2.StateMachine.SendEvent("unlocked");
        }
        public void Lock3_Locked()
        {
            _lock3.StateMachine.SendEvent("locked");
        }
        public void Lock3_Opening()
        {
            _lock3.StateMachine.SendEvent("opening");
        }
        public void Lock3_Unlocked()
        {
            _lock3.StateMachine.SendEvent("unlocked");
        }
        public void Lock4_Locked()
        {
            _lock4.StateMachine.SendEvent("locked");
        }
        public void Lock4_Opening()
        {
            _lock4.StateMachine.SendEvent("opening");
        }
        public void Lock4_Unlocked()
        {
            _lock4.StateMachine.SendEvent("unlocked");
        }
        public void Griphon_Kingdom1()
        {
            _griphon.StateMachine.SendEvent("kingdom1");
        }
        public void Griphon_EarthAir()
        {
            _griphon.StateMachine.SendEvent("earth_air");
        }
        public void Griphon_AirFire()
        {
            _griphon.StateMachine.SendEvent("air_fire");
        }
        public void Griphon_FireWater()
        {
            _griphon.StateMachine.SendEvent("fire_water");
        }
        public void Griphon_Kingdom2()
        {
            _griphon.StateMachine.SendEvent("kingdom2");
        }
        public void Griphon_Kingdom3()
        {
            _griphon.StateMachine.SendEvent("kingdom3");
        }
        public void Griphon_Kingdom4()
        {
            _griphon.StateMachine.SendEvent("kingdom4");
        }
        public void SoundBgStates_On()
        {
            _soundBgStates.StateMachine.SendEvent("on");
        }
        public void SoundBgStates_Off()
        {
            _soundBgStates.StateMachine.SendEvent("off");
        }
        /// <summary>
        /// Lists the event names that the wrappers post. The wrappers pass their own string
        /// literals, so changing a value here does not change what is sent.
        /// </summary>
        public static class States
        {
            public const string Locked = "locked";
            public const string LockedLoop = "locked_loop";
            public const string Unlocked = "unlocked";
            public const string UnlockedLoop = "unlocked_loop";
            public const string Up = "up";
            public const string Dis = "dis";
            public const string Opening = "opening";
            public const string Static = "static";
            public const string On = "on";
            public const string Kingdom1 = "kingdom1";
            public const string EarthAir = "earth_air";
            public const string AirFire = "air_fire";
            public const string FireWater = "fire_water";
            public const string Kingdom2 = "kingdom2";
            public const string Kingdom3 = "kingdom3";
            public const string Kingdom4 = "kingdom4";
            public const string Off = "off";
        }
        protected override void InitializeComponents()
        {
            // The lookups follow the scene tree. The kingdom, lock, griffin and sound nodes sit
            // under mapAnimation, so it is found first.
            _mapAnimation = _sceneObject.FindById<ContainerNode>("mapAnimation");
            _kingdom3 = _mapAnimation.FindById<ControlNode>("kingdom3");
            _kingdom2 = _mapAnimation.FindById<ControlNode>("kingdom2");
            _kingdom5 = _mapAnimation.FindById<RenderStatesNode>("kingdom5");
            _kingdom4 = _mapAnimation.FindById<ControlNode>("kingdom4");
            _kingdom1 = _mapAnimation.FindById<ControlNode>("kingdom1");
            _lock5 = _mapAnimation.FindById<ControlNode>("lock5");
            _lock1 = _mapAnimation.FindById<ControlNode>("lock1");
            _lock2 = _mapAnimation.FindById<ControlNode>("lock2");
            _lock3 = _mapAnimation.FindById<ControlNode>("lock3");
            _lock4 = _mapAnimation.FindById<ControlNode>("lock4");
            _griphon = _mapAnimation.FindById<ControlNode>("griphon");
            _soundBgStates = _mapAnimation.FindById<ControlNode>("soundBgStates");
            // Each kingdom button is a child of its own kingdom node, so these lookups must come
            // after the kingdom nodes are resolved.
            _kingdomButton3 = _kingdom3.FindById<ButtonNode>("kingdomButton3");
            _kingdomButton2 = _kingdom2.FindById<ButtonNode>("kingdomButton2");
            _kingdomButton5 = _kingdom5.FindById<ButtonNode>("kingdomButton5");
            _kingdomButton4 = _kingdom4.FindById<ButtonNode>("kingdomButton4");
            _kingdomButton1 = _kingdom1.FindById<ButtonNode>("kingdomButton1");
            // The tooltip holder and the lock indicator are children of lock5.
            // StarConverterTooltipHolder and ShowLockAnim therefore depend on lock5 being resolved
            // first.
            _starConverterHolder = _lock5.FindById<ContainerNode>("starConverterHolder");
            _lockIndicator = _lock5.FindById<ControlNode>("lockIndicator");
            base.InitializeComponents();
        }
    }
}
