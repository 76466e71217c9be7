/*
 * Drives one chest milestone in the treasure hunt top panel by sending events to the state
 * machines of nodes found in its scene object. InitializeComponents must run before any other
 * member, since every method reads the fields it fills. Callers pick the chest icon with
 * SetCoffin, write the reward with InitializeReward, and move the chest between not-collected,
 * no-reward and collected through the ChestStates methods. IsCompleted reads back whether the
 * chest node is in the collected state.
 */
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Slots.Common.Utils;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.TreasureHunt.TopPanel
{
  [NotUniquePerMoment(5)]
  [SceneResource("TreasureHunt/TopPanel/chestsType.object")]
  public class MilestoneUiControl : LayoutElementUiControl
  {
    protected ControlNode _chestStates;
    protected ControlNode _chestIcon;
    protected ContainerNode _upgradedPrizeHolderEnd;
    protected ControlNode _chestRewardContent;
    protected BitmapTextNode _chestRewardValue;

    /// <summary>
    /// Reads the current state name, not the last event sent, so it reports the state the chest
    /// node's state machine actually entered.
    /// </summary>
    public bool IsCompleted
    {
      get
      {
        return this._chestStates.IsInState("collected");
      }
    }

    public ContainerNode EndHolder
    {
      get
      {
        return this._upgradedPrizeHolderEnd;
      }
    }

    /// <summary>
    /// Fetched from the reward content node on every get, not cached.
    /// </summary>
    public AbstractIntervalAction UpgradePrizeAction
    {
      get
      {
        return this._chestRewardContent.GetAnimation("anim");
      }
    }

    public MilestoneUiControl(BoundsLayoutElementNode rootNode) : base(rootNode)
    {
    }

    /// <summary>
    /// Formatted with ToShortenedString using the arguments 4 and "#,0". Because the value is a
    /// double, fractional amounts reach the formatter unchanged.
    /// </summary>
    public void InitializeReward(double coinsAmount)
    {
      this._chestRewardValue.TextRenderer.Text = coinsAmount.ToShortenedString(4, "#,0");
    }

    public void SetCompletedState()
    {
      this.ChestStates_Collected();
    }

    /// <summary>
    /// Maps board names "1" to "5" onto coffin1 to coffin5. Any other name, including null, falls
    /// back to coffin1.
    /// </summary>
    public void SetCoffin(string boardName)
    {
      switch (boardName)
      {
        case "1":
          this.ChestIcon_Coffin1();
          break;
        case "2":
          this.ChestIcon_Coffin2();
          break;
        case "3":
          this.ChestIcon_Coffin3();
          break;
        case "4":
          this.ChestIcon_Coffin4();
          break;
        case "5":
          this.ChestIcon_Coffin5();
          break;
        default:
          this.ChestIcon_Coffin1();
          break;
      }
    }

    public void ChestStates_NotCollected()
    {
      this._chestStates.StateMachine.SendEvent("notCollected");
    }

    public void ChestStates_NotReward()
    {
      this._chestStates.StateMachine.SendEvent("notReward");
    }

    public void ChestStates_Collected()
    {
      this._chestStates.StateMachine.SendEvent("collected");
    }

    public void ChestIcon_Coffin1()
    {
      this._chestIcon.StateMachine.SendEvent("coffin1");
    }

    public void ChestIcon_Coffin2()
    {
      this._chestIcon.StateMachine.SendEvent("coffin2");
    }

    public void ChestIcon_Coffin3()
    {
      this._chestIcon.StateMachine.SendEvent("coffin3");
    }

    public void ChestIcon_Coffin4()
    {
      this._chestIcon.StateMachine.SendEvent("coffin4");
    }

    public void ChestIcon_Coffin5()
    {
      this._chestIcon.StateMachine.SendEvent("coffin5");
    }

    public void ChestRewardContent_Static()
    {
      this._chestRewardContent.StateMachine.SendEvent("static");
    }

    public void ChestRewardContent_Anim()
    {
      this._chestRewardContent.StateMachine.SendEvent("anim");
    }

    protected override void InitializeComponents()
    {
      // The lookups are nested: chestStates is searched first, then its children, then
      // chestRewardValue inside chestRewardContent. Reordering these lines would search through a
      // null parent.
      this._chestStates = this._sceneObject.FindById<ControlNode>("chestStates");
      this._chestIcon = this._chestStates.FindById<ControlNode>("chestIcon");
      this._upgradedPrizeHolderEnd = this._chestStates.FindById<ContainerNode>("upgradedPrizeHolderEnd");
      this._chestRewardContent = this._chestStates.FindById<ControlNode>("chestRewardContent");
      this._chestRewardValue = this._chestRewardContent.FindById<BitmapTextNode>("chestRewardValue");
      base.InitializeComponents();
    }

    /// <summary>
    /// Mirrors the event strings used above. The methods pass literals, so editing a constant here
    /// does not change what they send.
    /// </summary>
    public static class States
    {
      public const string NotCollected = "notCollected";
      public const string NotReward = "notReward";
      public const string Collected = "collected";
      public const string Coffin1 = "coffin1";
      public const string Coffin2 = "coffin2";
      public const string Coffin3 = "coffin3";
      public const string Coffin4 = "coffin4";
      public const string Coffin5 = "coffin5";
      public const string Static = "static";
      public const string Anim = "anim";
    }
  }
}
