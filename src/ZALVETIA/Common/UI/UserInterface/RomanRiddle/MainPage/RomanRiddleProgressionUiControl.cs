/*
 * A scene control that drives a character animation through thirteen numbered static states and
 * twelve evidence slots, each with init, hidden and detected events. InitializeComponents walks
 * the node tree top-down: the characterAnim node, then each evidenceN container, then its Found
 * node, then that node's Holder and clue_frame. OnInitialize then builds two index-ordered lists
 * from these fields, so it must run after the lookups. Callers select a character state by number
 * through SetCharacterState and fetch an evidence slot's Holder through GetProgressionHolder. The
 * per-evidence events are reached only through the individually named methods.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.RomanRiddle.MainPage
{
  [NotUniquePerMoment(2)]
  [SceneResource("RomanRiddle/Album/progression.object")]
  public class RomanRiddleProgressionUiControl : UiControl
  {
    /// <summary>
    /// Null until OnInitialize runs; afterwards it holds 13 actions, where index i invokes
    /// CharacterAnim_Static{i}.
    /// </summary>
    [CanBeNull] private List<Action> _characterStates;

    /// <summary>
    /// Null until OnInitialize runs; afterwards it holds 12 Holder nodes, where index i is the
    /// Holder of evidence slot i.
    /// </summary>
    [CanBeNull] private List<ContainerNode> _progressionItemsHolders;
    /// <summary>
    /// This node is the root of every other lookup in this control, and its state machine receives
    /// the static events.
    /// </summary>
    protected ControlNode _characterAnim;
    /// <summary>
    /// Each evidence container holds one Found node, and each Found node holds a Holder and a
    /// clue_frame, which the fields below keep.
    /// </summary>
    protected ContainerNode _evidence0;
    protected ContainerNode _evidence1;
    protected ContainerNode _evidence10;
    protected ControlNode _evidence10Found;
    protected RenderStatesNode _evidence10FoundHolder;
    protected RenderStatesNode _evidence10Foundclue_frame;
    protected ContainerNode _evidence11;
    protected ControlNode _evidence11Found;
    protected RenderStatesNode _evidence11FoundHolder;
    protected RenderStatesNode _evidence11Foundclue_frame;
    protected ControlNode _evidence1Found;
    protected RenderStatesNode _evidence1FoundHolder;
    protected RenderStatesNode _evidence1Foundclue_frame;
    protected ContainerNode _evidence2;
    protected ControlNode _evidence2Found;
    protected RenderStatesNode _evidence2FoundHolder;
    protected RenderStatesNode _evidence2Foundclue_frame;
    protected ContainerNode _evidence3;
    protected ControlNode _evidence3Found;
    protected RenderStatesNode _evidence3FoundHolder;
    protected RenderStatesNode _evidence3Foundclue_frame;
    protected ContainerNode _evidence4;
    protected ControlNode _evidence4Found;
    protected RenderStatesNode _evidence4FoundHolder;
    protected RenderStatesNode _evidence4Foundclue_frame;
    protected ContainerNode _evidence5;
    protected ControlNode _evidence5Found;
    protected RenderStatesNode _evidence5FoundHolder;
    protected RenderStatesNode _evidence5Foundclue_frame;
    protected ContainerNode _evidence6;
    protected ControlNode _evidence6Found;
    protected RenderStatesNode _evidence6FoundHolder;
    protected RenderStatesNode _evidence6Foundclue_frame;
    protected ContainerNode _evidence7;
    protected ControlNode _evidence7Found;
    protected RenderStatesNode _evidence7FoundHolder;
    protected RenderStatesNode _evidence7Foundclue_frame;
    protected ContainerNode _evidence8;
    protected ControlNode _evidence8Found;
    protected RenderStatesNode _evidence8FoundHolder;
    protected RenderStatesNode _evidence8Foundclue_frame;
    protected ContainerNode _evidence9;
    protected ControlNode _evidence9Found;
    protected RenderStatesNode _evidence9FoundHolder;
    protected RenderStatesNode _evidence9Foundclue_frame;
    protected ControlNode _evidence0Found;
    protected RenderStatesNode _evidence0FoundHolder;
    protected RenderStatesNode _evidence0Foundclue_frame;

    public RomanRiddleProgressionUiControl(AbstractNode rootNode) : base(rootNode)
    {
    }

    protected override void OnInitialize()
    {
      base.OnInitialize();
      // List position is the state number, so inserting or reordering entries silently shifts
      // which static event a given number sends.
      _characterStates = new List<Action>
      {
        CharacterAnim_Static0,
        CharacterAnim_Static1,
        CharacterAnim_Static2,
        CharacterAnim_Static3,
        CharacterAnim_Static4,
        CharacterAnim_Static5,
        CharacterAnim_Static6,
        CharacterAnim_Static7,
        CharacterAnim_Static8,
        CharacterAnim_Static9,
        CharacterAnim_Static10,
        CharacterAnim_Static11,
        CharacterAnim_Static12
      };

      // The Holder nodes are RenderStatesNodes stored as ContainerNode. If InitializeComponents
      // has not yet run, this list is filled with nulls rather than failing.
      _progressionItemsHolders = new List<ContainerNode>
      {
        _evidence0FoundHolder,
        _evidence1FoundHolder,
        _evidence2FoundHolder,
        _evidence3FoundHolder,
        _evidence4FoundHolder,
        _evidence5FoundHolder,
        _evidence6FoundHolder,
        _evidence7FoundHolder,
        _evidence8FoundHolder,
        _evidence9FoundHolder,
        _evidence10FoundHolder,
        _evidence11FoundHolder
      };
    }

    /// <summary>
    /// Maps a number to its static event, for example 5 → CharacterAnim_Static5 → "static5". Valid
    /// values are 0 to 12; 13 or a negative number makes the List indexer throw
    /// ArgumentOutOfRangeException. Calling this before OnInitialize throws NullReferenceException.
    /// </summary>
    public void SetCharacterState(int state)
    {
      _characterStates[state]();
    }

    /// <summary>
    /// Valid indexes are 0 to 11. An index of 12 or more is rejected by the explicit check below,
    /// while a negative index passes that check and makes the List indexer throw
    /// ArgumentOutOfRangeException instead.
    /// </summary>
    public ContainerNode GetProgressionHolder(int index)
    {
      if (_progressionItemsHolders.Count <= index)
      {
        // For example, with 12 holders the values 12 and 20 both fail Count <= index and land
        // here.
        throw new IndexOutOfRangeException("index for getting progression holder is out of range.");
      }

      return _progressionItemsHolders[index];
    }

    #region States

    /// <summary>
    /// The constants mirror the literal strings sent by the methods below; nothing links them.
    /// </summary>
    public static class States
    {
      public const string Static0 = "static0";
      public const string Static1 = "static1";
      public const string Static2 = "static2";
      public const string Static3 = "static3";
      public const string Static4 = "static4";
      public const string Static5 = "static5";
      public const string Static6 = "static6";
      public const string Static7 = "static7";
      public const string Static8 = "static8";
      public const string Static9 = "static9";
      public const string Static10 = "static10";
      public const string Static11 = "static11";
      public const string Static12 = "static12";
      /// <summary>
      /// Init, Hidden and Detected are sent to each evidence slot's Found node, not to the
      /// character animation.
      /// </summary>
      public const string Init = "init";
      public const string Hidden = "hidden";
      public const string Detected = "detected";
    }

    #endregion

    /// <summary>
    /// The thirteen CharacterAnim methods are what _characterStates indexes into, so each one's
    /// event must match its position in that list.
    /// </summary>
    public void CharacterAnim_Static0()
    {
      _characterAnim.StateMachine.SendEvent("static0");
    }

    public void CharacterAnim_Static1()
    {
      _characterAnim.StateMachine.SendEvent("static1");
    }

    public void CharacterAnim_Static2()
    {
      _characterAnim.StateMachine.SendEvent("static2");
    }

    public void CharacterAnim_Static3()
    {
      _characterAnim.StateMachine.SendEvent("static3");
    }

    public void CharacterAnim_Static4()
    {
      _characterAnim.StateMachine.SendEvent("static4");
    }

    public void CharacterAnim_Static5()
    {
      _characterAnim.StateMachine.SendEvent("static5");
    }

    public void CharacterAnim_Static6()
    {
      _characterAnim.StateMachine.SendEvent("static6");
    }

    public void CharacterAnim_Static7()
    {
      _characterAnim.StateMachine.SendEvent("static7");
    }

    public void CharacterAnim_Static8()
    {
      _characterAnim.StateMachine.SendEvent("static8");
    }

    public void CharacterAnim_Static9()
    {
      _characterAnim.StateMachine.SendEvent("static9");
    }

    public void CharacterAnim_Static10()
    {
      _characterAnim.StateMachine.SendEvent("static10");
    }

    public void CharacterAnim_Static11()
    {
      _characterAnim.StateMachine.SendEvent("static11");
    }

    public void CharacterAnim_Static12()
    {
      _characterAnim.StateMachine.SendEvent("static12");
    }

    /// <summary>
    /// Each of the twelve evidence slots has the same three methods, each targeting that slot's own
    /// Found node. No index-based entry point exists for these, so a caller must pick the method by
    /// name.
    /// </summary>
    public void Evidence0Found_Init()
    {
      _evidence0Found.StateMachine.SendEvent("init");
    }

    public void Evidence0Found_Hidden()
    {
      _evidence0Found.StateMachine.SendEvent("hidden");
    }

    public void Evidence0Found_Detected()
    {
      _evidence0Found.StateMachine.SendEvent("detected");
    }

    public void Evidence1Found_Init()
    {
      _evidence1Found.StateMachine.SendEvent("init");
    }

    public void Evidence1Found_Hidden()
    {
      _evidence1Found.StateMachine.SendEvent("hidden");
    }

    public void Evidence1Found_Detected()
    {
      _evidence1Found.StateMachine.SendEvent("detected");
    }

    public void Evidence2Found_Init()
    {
      _evidence2Found.StateMachine.SendEvent("init");
    }

    public void Evidence2Found_Hidden()
    {
      _evidence2Found.StateMachine.SendEvent("hidden");
    }

    public void Evidence2Found_Detected()
    {
      _evidence2Found.StateMachine.SendEvent("detected");
    }

    public void Evidence3Found_Init()
    {
      _evidence3Found.StateMachine.SendEvent("init");
    }

    public void Evidence3Found_Hidden()
    {
      _evidence3Found.StateMachine.SendEvent("hidden");
    }

    public void Evidence3Found_Detected()
    {
      _evidence3Found.StateMachine.SendEvent("detected");
    }

    public void Evidence4Found_Init()
    {
      _evidence4Found.StateMachine.SendEvent("init");
    }

    public void Evidence4Found_Hidden()
    {
      _evidence4Found.StateMachine.SendEvent("hidden");
    }

    public void Evidence4Found_Detected()
    {
      _evidence4Found.StateMachine.SendEvent("detected");
    }

    public void Evidence5Found_Init()
    {
      _evidence5Found.StateMachine.SendEvent("init");
    }

    public void Evidence5Found_Hidden()
    {
      _evidence5Found.StateMachine.SendEvent("hidden");
    }

    public void Evidence5Found_Detected()
    {
      _evidence5Found.StateMachine.SendEvent("detected");
    }

    public void Evidence6Found_Init()
    {
      _evidence6Found.StateMachine.SendEvent("init");
    }

    public void Evidence6Found_Hidden()
    {
      _evidence6Found.StateMachine.SendEvent("hidden");
    }

    public void Evidence6Found_Detected()
    {
      _evidence6Found.StateMachine.SendEvent("detected");
    }

    public void Evidence7Found_Init()
    {
      _evidence7Found.StateMachine.SendEvent("init");
    }

    public void Evidence7Found_Hidden()
    {
      _evidence7Found.StateMachine.SendEvent("hidden");
    }

    public void Evidence7Found_Detected()
    {
      _evidence7Found.StateMachine.SendEvent("detected");
    }

    public void Evidence8Found_Init()
    {
      _evidence8Found.StateMachine.SendEvent("init");
    }

    public void Evidence8Found_Hidden()
    {
      _evidence8Found.StateMachine.SendEvent("hidden");
    }

    public void Evidence8Found_Detected()
    {
      _evidence8Found.StateMachine.SendEvent("detected");
    }

    public void Evidence9Found_Init()
    {
      _evidence9Found.StateMachine.SendEvent("init");
    }

    public void Evidence9Found_Hidden()
    {
      _evidence9Found.StateMachine.SendEvent("hidden");
    }

    public void Evidence9Found_Detected()
    {
      _evidence9Found.StateMachine.SendEvent("detected");
    }

    public void Evidence10Found_Init()
    {
      _evidence10Found.StateMachine.SendEvent("init");
    }

    public void Evidence10Found_Hidden()
    {
      _evidence10Found.StateMachine.SendEvent("hidden");
    }

    public void Evidence10Found_Detected()
    {
      _evidence10Found.StateMachine.SendEvent("detected");
    }

    public void Evidence11Found_Init()
    {
      _evidence11Found.StateMachine.SendEvent("init");
    }

    public void Evidence11Found_Hidden()
    {
      _evidence11Found.StateMachine.SendEvent("hidden");
    }

    public void Evidence11Found_Detected()
    {
      _evidence11Found.StateMachine.SendEvent("detected");
    }

    protected override void InitializeComponents()
    {
      // Resolved first because every evidence container is searched beneath it.
      _characterAnim = _sceneObject.FindById<ControlNode>("characterAnim");
      // If any evidence id is missing from the scene, the Found lookups that follow depend on that
      // container.
      _evidence0 = _characterAnim.FindById<ContainerNode>("evidence0");
      _evidence1 = _characterAnim.FindById<ContainerNode>("evidence1");
      _evidence2 = _characterAnim.FindById<ContainerNode>("evidence2");
      _evidence3 = _characterAnim.FindById<ContainerNode>("evidence3");
      _evidence4 = _characterAnim.FindById<ContainerNode>("evidence4");
      _evidence5 = _characterAnim.FindById<ContainerNode>("evidence5");
      _evidence6 = _characterAnim.FindById<ContainerNode>("evidence6");
      _evidence7 = _characterAnim.FindById<ContainerNode>("evidence7");
      _evidence8 = _characterAnim.FindById<ContainerNode>("evidence8");
      _evidence9 = _characterAnim.FindById<ContainerNode>("evidence9");
      _evidence10 = _characterAnim.FindById<ContainerNode>("evidence10");
      _evidence11 = _characterAnim.FindById<ContainerNode>("evidence11");
      // Every slot uses the same id "Found"; searching within each evidence container keeps the
      // twelve lookups distinct.
      _evidence0Found = _evidence0.FindById<ControlNode>("Found");
      _evidence1Found = _evidence1.FindById<ControlNode>("Found");
      _evidence2Found = _evidence2.FindById<ControlNode>("Found");
      _evidence3Found = _evidence3.FindById<ControlNode>("Found");
      _evidence4Found = _evidence4.FindById<ControlNode>("Found");
      _evidence5Found = _evidence5.FindById<ControlNode>("Found");
      _evidence6Found = _evidence6.FindById<ControlNode>("Found");
      _evidence7Found = _evidence7.FindById<ControlNode>("Found");
      _evidence8Found = _evidence8.FindById<ControlNode>("Found");
      _evidence9Found = _evidence9.FindById<ControlNode>("Found");
      _evidence10Found = _evidence10.FindById<ControlNode>("Found");
      _evidence11Found = _evidence11.FindById<ControlNode>("Found");
      // The Holder found here under slot i's Found node is what GetProgressionHolder(i) returns
      // once OnInitialize has listed them.
      _evidence0FoundHolder = _evidence0Found.FindById<RenderStatesNode>("Holder");
      _evidence1FoundHolder = _evidence1Found.FindById<RenderStatesNode>("Holder");
      _evidence2FoundHolder = _evidence2Found.FindById<RenderStatesNode>("Holder");
      _evidence3FoundHolder = _evidence3Found.FindById<RenderStatesNode>("Holder");
      _evidence4FoundHolder = _evidence4Found.FindById<RenderStatesNode>("Holder");
      _evidence5FoundHolder = _evidence5Found.FindById<RenderStatesNode>("Holder");
      _evidence6FoundHolder = _evidence6Found.FindById<RenderStatesNode>("Holder");
      _evidence7FoundHolder = _evidence7Found.FindById<RenderStatesNode>("Holder");
      _evidence8FoundHolder = _evidence8Found.FindById<RenderStatesNode>("Holder");
      _evidence9FoundHolder = _evidence9Found.FindById<RenderStatesNode>("Holder");
      _evidence10FoundHolder = _evidence10Found.FindById<RenderStatesNode>("Holder");
      _evidence11FoundHolder = _evidence11Found.FindById<RenderStatesNode>("Holder");
      // The clue_frame is looked up beside the Holder, under the same Found node of each slot.
      _evidence0Foundclue_frame = _evidence0Found.FindById<RenderStatesNode>("clue_frame");
      _evidence1Foundclue_frame = _evidence1Found.FindById<RenderStatesNode>("clue_frame");
      _evidence2Foundclue_frame = _evidence2Found.FindById<RenderStatesNode>("clue_frame");
      _evidence3Foundclue_frame = _evidence3Found.FindById<RenderStatesNode>("clue_frame");
      _evidence4Foundclue_frame = _evidence4Found.FindById<RenderStatesNode>("clue_frame");
      _evidence5Foundclue_frame = _evidence5Found.FindById<RenderStatesNode>("clue_frame");
      _evidence6Foundclue_frame = _evidence6Found.FindById<RenderStatesNode>("clue_frame");
      _evidence7Foundclue_frame = _evidence7Found.FindById<RenderStatesNode>("clue_frame");
      _evidence8Foundclue_frame = _evidence8Found.FindById<RenderStatesNode>("clue_frame");
      _evidence9Foundclue_frame = _evidence9Found.FindById<RenderStatesNode>("clue_frame");
      _evidence10Foundclue_frame = _evidence10Found.FindById<RenderStatesNode>("clue_frame");
      _evidence11Foundclue_frame = _evidence11Found.FindById<RenderStatesNode>("clue_frame");
      // The base runs only after all fields are assigned.
      base.InitializeComponents();
    }
  }
}
