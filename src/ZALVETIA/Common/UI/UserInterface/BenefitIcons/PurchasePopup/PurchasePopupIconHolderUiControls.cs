/*
 * Binds scene object files to C# controls that hold reward and purchase icons. Each class is tied
 * to its object file by the SceneResource path. In InitializeComponents it looks up its child
 * nodes by id, then calls the base. Callers fill a holder by adding a layout element to an icon
 * group or by writing text into bitmap text renderers; names are always uppercased. Holders that
 * implement IIconPocketStates keep their content under a contentStates node and switch its state
 * machine with the events regular and pocket.
 */
namespace ZALVETIA.Common.UI.UserInterface.BenefitIcons.PurchasePopup
{
    using System.Collections.Generic;
    using ZALVETIA.Common.UI.UserInterface.BenefitIconsUnified;
    using Monosyne.Fsm;
    using Monosyne.Scene.V3; 
    using Monosyne.Scene.V3.Convenience;
    using Monosyne.Scene.V3.Layout;
    using Monosyne.Renderers;
    using Slots.Common.RewardsCommon;
    using Slots.Common.Scene.Resources;
    using Slots.Common.Screen;
    using System;

    using LinearLayoutGroupNode = Monosyne.Scene.V3.Layout.LinearLayoutGroupNode;
    using ControlNode = Monosyne.Scene.V3.ControlNode;
    using ContainerNode = Monosyne.Scene.V3.ContainerNode;
    using MultilineBitmapTextNode = Monosyne.Scene.V3.MultilineBitmapTextNode;
    using BitmapTextNode = Monosyne.Scene.V3.BitmapTextNode;

    /// <summary>
    /// External bonus game holder for the purchase popup. It has no state node, so its nodes are
    /// searched from the scene object itself.
    /// </summary>
    [SceneResource("UnifiedBenefitIcons/PurchasePopupHolders/externalBonusGameHolder.object")]
    public class ExternalBonusGamePurchaseIconHolderUiControl : LayoutElementUiControl, IExternalBonusGameBigIcon
    {
        /// <summary>
        /// Receives the icon passed to SetIcon. It is null until InitializeComponents assigns it,
        /// so SetIcon depends on that having run.
        /// </summary>
        protected LinearLayoutGroupNode _iconHolder;
        protected BitmapTextNode _externalBonusGame_line1;
        protected BitmapTextNode _externalBonusGame_line2;

        /// <summary>
        /// Holds line1 then line2, in that order. The private setter means only this class replaces
        /// the list, but callers can still change its contents.
        /// </summary>
        public List<BitmapTextNode> TextLines { get; private set; }

        public ExternalBonusGamePurchaseIconHolderUiControl(BoundsLayoutElementNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// The list stores the field values at the moment this runs. It holds the nodes only if
        /// InitializeComponents has already set them, and it does not follow any later reassignment
        /// of the fields.
        /// </summary>
        protected override void OnInitialize()
        {
            TextLines = new List<BitmapTextNode>
            {
                _externalBonusGame_line1,
                _externalBonusGame_line2,
            };
        }
        
        /// <summary>
        /// Each call adds one more child to the group and nothing removes earlier ones, so calling
        /// twice leaves two icons in the group.
        /// </summary>
        public void SetIcon(LayoutElementUiControlBase layout)
        {
            _iconHolder.AddLayoutElementAsChild(layout);
        }

        protected override void InitializeComponents()
        {
            // These ids must match the node ids in the object file named by the attribute.
            _iconHolder = _sceneObject.FindById<LinearLayoutGroupNode>("iconHolder");
            _externalBonusGame_line1 = _sceneObject.FindById<BitmapTextNode>("externalBonusGame_line1");
            _externalBonusGame_line2 = _sceneObject.FindById<BitmapTextNode>("externalBonusGame_line2");

            // The base call comes after the lookups, so the fields are already assigned when it
            // runs.
            base.InitializeComponents();
        }
    }

    /// <summary>
    /// Big reward version of the external bonus game holder. It adds regular and pocket states, and
    /// all its nodes live under contentStates.
    /// </summary>
    [SceneResource("UnifiedBenefitIcons/BigRewardHolders/externalBonusGameHolder.object")]
    public class ExternalBonusGameBigRewardIconHolderUiControl : LayoutElementUiControl, IIconPocketStates, IExternalBonusGameBigIcon
    {
        // This class will be a part of wider layout
        
        protected ControlNode _contentStates;
        protected LinearLayoutGroupNode _iconHolder;
        protected BitmapTextNode _externalBonusGame_line1;
        protected BitmapTextNode _externalBonusGame_line2;
        public List<BitmapTextNode> TextLines { get; private set; }
        
        public ExternalBonusGameBigRewardIconHolderUiControl(BoundsLayoutElementNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            TextLines = new List<BitmapTextNode>
            {
                _externalBonusGame_line1,
                _externalBonusGame_line2,
            };
        }
        
        public void SetIcon(LayoutElementUiControlBase icon)
        {
            _iconHolder.AddLayoutElementAsChild(icon);
        }

        /// <summary>
        /// These names hold the same text as the events sent below. The methods pass literal
        /// strings, not these constants, so changing a constant alone does not change the event
        /// that is sent.
        /// </summary>
        public static class States
        {
            public const string Regular = "regular";
            public const string Pocket = "pocket";
        }
        
        /// <summary>
        /// IIconPocketStates entry point. It delegates to ContentStates_Pocket, so both names send
        /// the same event.
        /// </summary>
        public void SetPocketState()
        {
            ContentStates_Pocket();
        }

        public void SetRegularState()
        {
            ContentStates_Regular();
        }

        public void ContentStates_Regular()
        {
            // Sends the event to the state machine of contentStates. What each state shows is
            // defined in the object file, not in this class.
            _contentStates.StateMachine.SendEvent("regular");
        }
        
        public void ContentStates_Pocket()
        {
            _contentStates.StateMachine.SendEvent("pocket");
        }
        
        protected override void InitializeComponents()
        {
            // contentStates is found first and the other nodes are searched from it. They must
            // therefore sit under that node in the object file.
            _contentStates = _sceneObject.FindById<ControlNode>("contentStates");
            _iconHolder = _contentStates.FindById<LinearLayoutGroupNode>("iconHolder");
            _externalBonusGame_line1 = _contentStates.FindById<BitmapTextNode>("externalBonusGame_line1");
            _externalBonusGame_line2 = _contentStates.FindById<BitmapTextNode>("externalBonusGame_line2");
            base.InitializeComponents();
        }


    }
    
    /// <summary>
    /// Coin reward holder. It shows an icon, an uppercased reward name and a value string, with the
    /// same regular and pocket states.
    /// </summary>
    [SceneResource("UnifiedBenefitIcons/BigRewardHolders/rewardCoins.object")]
    public class CoinBigRewardIconHolderUiControl : LayoutElementUiControl, IIconPocketStates
    {
        // This class will be a part of wider layout
        
        protected ControlNode _contentStates;
        protected LinearLayoutGroupNode _iconHolder;
        protected MultilineBitmapTextNode _rewardName;
        protected BitmapTextNode _value;

        public CoinBigRewardIconHolderUiControl(BoundsLayoutElementNode rootNode) : base(rootNode)
        {
        }

        public void SetIcon(LayoutElementUiControlBase icon)
        {
            _iconHolder.AddLayoutElementAsChild(icon);
        }
        
        public void SetName(string name)
        {
            // The null-conditional call turns a null name into null text instead of throwing.
            // ToUpper follows the current culture, so "gold coins" becomes "GOLD COINS".
            _rewardName.TextBlockRenderer.Text = name?.ToUpper();
        }
        
        public void SetValue(string value)
        {
            // The value is written unchanged, so the caller does any number formatting. It uses
            // the single-line renderer, while the name uses a multiline block.
            _value.TextLineRenderer.Text = value;
        }

        public static class States
        {
            public const string Regular = "regular";
            public const string Pocket = "pocket";
        }
        
        public void SetPocketState()
        {
            ContentStates_Pocket();
        }

        public void SetRegularState()
        {
            ContentStates_Regular();
        }

        public void ContentStates_Regular()
        {
            _contentStates.StateMachine.SendEvent("regular");
        }
        
        public void ContentStates_Pocket()
        {
            _contentStates.StateMachine.SendEvent("pocket");
        }
        
        protected override void InitializeComponents()
        {
            // All later lookups are scoped to this node, the same as in the other state-switching
            // holders.
            _contentStates = _sceneObject.FindById<ControlNode>("contentStates");
            _iconHolder = _contentStates.FindById<LinearLayoutGroupNode>("iconHolder");
            _rewardName = _contentStates.FindById<MultilineBitmapTextNode>("rewardName");
            _value = _contentStates.FindById<BitmapTextNode>("value");
            base.InitializeComponents();
        }
    }
    
    /// <summary>
    /// Free spins holder. It exposes its icon container instead of offering SetIcon, and it shows
    /// the spin count as text.
    /// </summary>
    [SceneResource("UnifiedBenefitIcons/BigRewardHolders/freeSpinsRewardHolder.object")]
    public class MachineFeaturesRewardIconHolderUiControl : LayoutElementUiControl, IIconPocketStates
    {
        // This class will be a part of wider layout
        
        protected ControlNode _contentStates;
        protected ContainerNode _machineIconHolder;
        protected BitmapTextNode _freeSpinsValue;

        /// <summary>
        /// Callers put the machine icon into this container themselves. It is null until
        /// InitializeComponents assigns it.
        /// </summary>
        public ContainerNode IconPlaceholder => _machineIconHolder;

        public MachineFeaturesRewardIconHolderUiControl(BoundsLayoutElementNode rootNode) : base(rootNode)
        {
        }
        
        /// <summary>
        /// The count is turned into text with int.ToString, so 25 shows as "25" and no prefix or
        /// grouping is added. This writes through TextRenderer, not TextLineRenderer.
        /// </summary>
        public void SetFreeSpinsAmount(int amount)
        {
            _freeSpinsValue.TextRenderer.Text = amount.ToString();
        }

        public static class States
        {
            public const string Regular = "regular";
            public const string Pocket = "pocket";
        }
        
        public void SetPocketState()
        {
            ContentStates_Pocket();
        }

        public void SetRegularState()
        {
            ContentStates_Regular();
        }

        public void ContentStates_Regular()
        {
            _contentStates.StateMachine.SendEvent("regular");
        }
        
        public void ContentStates_Pocket()
        {
            _contentStates.StateMachine.SendEvent("pocket");
        }
        
        protected override void InitializeComponents()
        {
            _contentStates = _sceneObject.FindById<ControlNode>("contentStates");
            _machineIconHolder = _contentStates.FindById<ContainerNode>("machineIconHolder");
            // Looked up from contentStates, so pocket and regular states can restyle the count
            // together with the icon.
            _freeSpinsValue = _contentStates.FindById<BitmapTextNode>("freeSpinsValue");
            base.InitializeComponents();
        }
    }
    
    /// <summary>
    /// Plain purchased item holder with no state switching. Its name and value nodes are searched
    /// directly from the scene object.
    /// </summary>
    [SceneResource("UnifiedBenefitIcons/PurchasePopupHolders/purchasedItemHolder.object")]
    public class PurchasePopupIconHolderUiControl : LayoutElementUiControl
    {
        protected LinearLayoutGroupNode _iconHolder;
        protected MultilineBitmapTextNode _name;
        protected BitmapTextNode _value;

        public PurchasePopupIconHolderUiControl(BoundsLayoutElementNode rootNode) : base(rootNode)
        {
        }
        
        public void SetIcon(LayoutElementUiControlBase layout)
        {
            _iconHolder.AddLayoutElementAsChild(layout);
        }
        
        public void SetValue(string value)
        {
            // The value keeps its case as given, while SetName uppercases the name.
            _value.TextLineRenderer.Text = value;
        }
        
        public void SetName(string name)
        {
            // A null name stays null, and any other name is uppercased with the current culture.
            _name.TextBlockRenderer.Text = name?.ToUpper();
        }
        
        protected override void InitializeComponents()
        {
            _iconHolder = _sceneObject.FindById<LinearLayoutGroupNode>("iconHolder");
            _name = _sceneObject.FindById<MultilineBitmapTextNode>("name");
            _value = _sceneObject.FindById<BitmapTextNode>("value");
            base.InitializeComponents();
        }
    }
    
    /// <summary>
    /// Holder for rewards with a duration. The value and the name both use multiline nodes and are
    /// both uppercased, so a long value text can wrap like the name.
    /// </summary>
    [SceneResource("UnifiedBenefitIcons/BigRewardHolders/rewardWithDurationHolder.object")]
    public class RewardWithDurationIconHolder : LayoutElementUiControl, IIconPocketStates
    {
        protected ControlNode _contentStates;
        protected LinearLayoutGroupNode _iconHolder;
        protected MultilineBitmapTextNode _value;
        protected MultilineBitmapTextNode _rewardName;

        public RewardWithDurationIconHolder(BoundsLayoutElementNode rootNode) : base(rootNode)
        {
        }
        
        public void SetIcon(LayoutElementUiControlBase layout)
        {
            _iconHolder.AddLayoutElementAsChild(layout);
        }
        
        public void SetValue(string value)
        {
            // Unlike the coin holder, this value is uppercased, so "2h" becomes "2H". A null value
            // stays null instead of throwing.
            _value.TextBlockRenderer.Text = value?.ToUpper();
        }
        
        public void SetName(string name)
        {
            _rewardName.TextBlockRenderer.Text = name?.ToUpper();
        }

        public static class States
        {
            public const string Regular = "regular";
            public const string Pocket = "pocket";
        }
        
        public void SetPocketState()
        {
            ContentStates_Pocket();
        }

        public void SetRegularState()
        {
            ContentStates_Regular();
        }

        public void ContentStates_Regular()
        {
            _contentStates.StateMachine.SendEvent("regular");
        }
        
        public void ContentStates_Pocket()
        {
            _contentStates.StateMachine.SendEvent("pocket");
        }
        
        protected override void InitializeComponents()
        {
            // contentStates must be found first, because the icon group and both text nodes are
            // searched from it.
            _contentStates = _sceneObject.FindById<ControlNode>("contentStates");
            _iconHolder = _contentStates.FindById<LinearLayoutGroupNode>("iconHolder");
            _value = _contentStates.FindById<MultilineBitmapTextNode>("value");
            _rewardName = _contentStates.FindById<MultilineBitmapTextNode>("rewardName");
            base.InitializeComponents();
        }
    }

    /// <summary>
    /// Same layout as the coin holder, except that the value string is uppercased as well.
    /// </summary>
    [SceneResource("UnifiedBenefitIcons/BigRewardHolders/rewardWithValueHolder.object")]
    public class RewardWithValueIconHolder : LayoutElementUiControl, IIconPocketStates
    {
        protected ControlNode _contentStates;
        protected LinearLayoutGroupNode _iconHolder;
        protected MultilineBitmapTextNode _rewardName;
        protected BitmapTextNode _value;

        public RewardWithValueIconHolder(BoundsLayoutElementNode rootNode) : base(rootNode)
        {
        }
        
        public void SetIcon(LayoutElementUiControlBase layout)
        {
            _iconHolder.AddLayoutElementAsChild(layout);
        }
        
        public void SetValue(string value)
        {
            // Goes through the single-line renderer like the coin value. The only difference is
            // the ToUpper call, so "x2" becomes "X2".
            _value.TextLineRenderer.Text = value?.ToUpper();
        }
        
        public void SetName(string name)
        {
            _rewardName.TextBlockRenderer.Text = name?.ToUpper();
        }

        public static class States
        {
            public const string Regular = "regular";
            public const string Pocket = "pocket";
        }
        
        public void SetPocketState()
        {
            ContentStates_Pocket();
        }

        public void SetRegularState()
        {
            ContentStates_Regular();
        }

        public void ContentStates_Regular()
        {
            _contentStates.StateMachine.SendEvent("regular");
        }
        
        public void ContentStates_Pocket()
        {
            _contentStates.StateMachine.SendEvent("pocket");
        }
        
        protected override void InitializeComponents()
        {
            _contentStates = _sceneObject.FindById<ControlNode>("contentStates");
            _iconHolder = _contentStates.FindById<LinearLayoutGroupNode>("iconHolder");
            _rewardName = _contentStates.FindById<MultilineBitmapTextNode>("rewardName");
            _value = _contentStates.FindById<BitmapTextNode>("value");
            base.InitializeComponents();
        }
    }
    
    /// <summary>
    /// Uses the same node ids and setters as PurchasePopupIconHolderUiControl. Only the scene
    /// resource path differs, so any visual difference comes from the object file.
    /// </summary>
    [SceneResource("UnifiedBenefitIcons/PurchasePopupHolders/purchasedItemScapesBoxHolder.object")]
    public class ScapesBoxPurchaseIconHolderUiControl : LayoutElementUiControl
    {
        protected LinearLayoutGroupNode _iconHolder;
        protected MultilineBitmapTextNode _name;
        protected BitmapTextNode _value;

        public ScapesBoxPurchaseIconHolderUiControl(BoundsLayoutElementNode rootNode) : base(rootNode)
        {
        }
        
        public void SetIcon(LayoutElementUiControlBase layout)
        {
            _iconHolder.AddLayoutElementAsChild(layout);
        }
        
        public void SetValue(string value)
        {
            // The value is written unchanged, the same as in the plain purchase holder.
            _value.TextLineRenderer.Text = value;
        }
        
        public void SetName(string name)
        {
            _name.TextBlockRenderer.Text = name?.ToUpper();
        }
        
        protected override void InitializeComponents()
        {
            // Searched from the scene object, because this holder has no contentStates node.
            _iconHolder = _sceneObject.FindById<LinearLayoutGroupNode>("iconHolder");
            _name = _sceneObject.FindById<MultilineBitmapTextNode>("name");
            _value = _sceneObject.FindById<BitmapTextNode>("value");
            base.InitializeComponents();
        }
    }
}
