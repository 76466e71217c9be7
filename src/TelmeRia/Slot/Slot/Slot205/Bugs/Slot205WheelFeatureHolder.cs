/*
 * Represents one bug on the feature panel and maps its feature and queue position to state-machine
 * event names on its scene object. The base state name is the feature's color, with _big appended
 * when the holder sits at the configured big index. Other methods add suffixes for anticipation,
 * arrival and movement. SetIndex must be called whenever the holder changes position, since both
 * the big check and the draw order depend on it.
 */
using System;
using TelmeRia.Slot.Components.RandomFeature.Holder;
using TelmeRia.Slot.Slot.Slot197.WheelFeature;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Machine;
using ControlNode = Monosyne.Scene.V3.ControlNode;

namespace TelmeRia.Slot.Slot.Slot205.Bugs
{
    class Slot205WheelFeatureHolder : IWheelFeatureHolder<IMultiWheelFeatureItem>
    {
        private const string BigBugState = "_big";
        private const string RaiseBugState = "_raise";
        private const string ShakeBugState = "_shake";
        private const string UpriseBugState = "_uprise";

        private readonly Slot205FeaturePanelConfig _featurePanelConfig;
        /// <summary>
        /// Queue position. It stays 0 until SetIndex is called, so a new holder counts as big if
        /// BigBugIndex is 0.
        /// </summary>
        private int _index;

        public IMultiWheelFeatureItem Feature { get; private set; }
        public ControlNode SceneObject { get; }
        private bool IsActive => Feature != null;
        private bool IsBig => _index == _featurePanelConfig.BigBugIndex;

        public Slot205WheelFeatureHolder(ControlNode sceneObject, IMultiWheelFeatureItem feature, Slot205FeaturePanelConfig featurePanelConfig)
        {
            SceneObject = sceneObject;
            _featurePanelConfig = featurePanelConfig;
            // The initial state is posted right away without waiting for it to play.
            ChangeFeature(feature);
        }

        public void SetIndex(int index)
        {
            _index = index;
            // Draw order is index + 1, so SetIndex(-1) gives draw order 0.
            SceneObject.DrawOrder = _index + 1;
        }

        public AbstractIntervalAction ChangeFeatureAndWait(IMultiWheelFeatureItem feature)
        {
            var end = ChangeFeatureInternal(feature);
            return SceneObject.PostStateMachineEventAndWait(end);
        }

        public void ChangeFeature(IMultiWheelFeatureItem feature)
        {            
            var end = ChangeFeatureInternal(feature);
            SceneObject.PostStateMachineEvent(end);
        }

        private String ChangeFeatureInternal(IMultiWheelFeatureItem feature)
        {
            Feature = feature;
            return GetFeatureState();
        }

        /// <summary>
        /// Returns default when no feature is held. With color c it returns c, or c_big at the big
        /// index.
        /// </summary>
        public string GetFeatureState()
        {
            if (!IsActive)
            {
                return "default";
            }

            var color = Slot205Constants.BugColors[Feature.FeatureValue];
            return IsBig ? color + BigBugState : color;
        }

        public void UpdateFeatureState()
        {
            var state = GetFeatureState();
            SceneObject.PostStateMachineEvent(state);
        }

        /// <summary>
        /// Only the big holder reacts: enable posts c_shake, and disable returns it to c_big.
        /// </summary>
        public void SetFeatureStateAnticipation(bool enable)
        {
            if (IsBig)
            {
                var color = Slot205Constants.BugColors[Feature.FeatureValue];
                SceneObject.PostStateMachineEvent(color + (enable ? ShakeBugState : BigBugState));
            }
        }

        /// <summary>
        /// Posts the new state with _uprise appended, e.g. c_uprise, or default_uprise when the
        /// feature is null.
        /// </summary>
        public void SetNewFeature(IMultiWheelFeatureItem feature)
        {
            var end = ChangeFeatureInternal(feature);
            SceneObject.PostStateMachineEvent(end + UpriseBugState);
        }

        /// <summary>
        /// Only the holder at index 1 plays the raise animation while moving. Every other index
        /// gets an empty action.
        /// </summary>
        public AbstractIntervalAction GetFeatureMovingAnimation()
        {
            var color = Slot205Constants.BugColors[Feature.FeatureValue];
            return _index == 1
                ? SceneObject.PostStateMachineEventAndWait(color + RaiseBugState)
                : new EmptyIntervalAction();
        }
    }
}
