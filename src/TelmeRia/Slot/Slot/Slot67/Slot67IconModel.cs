/*
 * Icon model that adds a blur step to animated icons and symbols, and maps icon numbers to symbol
 * numbers. Before the base class wraps an animation, any child node whose id matches the blur
 * pattern is turned into a Blur effect on the parent, and that child node is then disposed. It
 * also exposes dictionaries for render targets and state machines, plus a lookup for complex
 * render targets that returns null when no entry exists.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TelmeRia.Core;
using TelmeRia.Core.Icons;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Graphics;
using Monosyne.Graphics.Effects;
using Monosyne.Scene;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot67
{
public class Slot67IconModel : SymbolIconModel
{
	/// <summary>
	/// The regex is not anchored, so an id such as "blur_12" matches with a radius of 1, while
	/// "blur_9" does not match at all.
	/// </summary>
	private const string BlurPattern = @"blur_(?<radius>[0-7])";

	public const string StopState = "stop";

	// Ассоциативный массив рендер-таргетов по номеру иконки
	private readonly IDictionary<int, AbstractNode> _symbolRenderTargets;
	private readonly IDictionary<int, AbstractNode> _complexRenderTargets;

	/// <summary>
	/// Keyed by node and exposed through StateMachines; callers outside this class fill it.
	/// </summary>
	private readonly IDictionary<AbstractNode, AbstractNode> _stateMachines;

	public Slot67IconModel(GameComponent iconsScene, GameComponent soundsScene, IIconNameConvention nameConvention, IList<Symbol> superSymbols, params string[] animationNames)
		: base(iconsScene, soundsScene, nameConvention, superSymbols, animationNames)
	{
		_complexRenderTargets = new Dictionary<int, AbstractNode>();
		
		_symbolRenderTargets = new Dictionary<int, AbstractNode>();
		_stateMachines = new Dictionary<AbstractNode, AbstractNode>();
	}

	public IDictionary<int, AbstractNode> SymbolRenderTargets
	{
		get { return _symbolRenderTargets; }
	}

	public IDictionary<AbstractNode, AbstractNode> StateMachines
	{
		get { return _stateMachines; }
	}

	/// <param name="index">Номер иконки</param>
	public AbstractNode GetComplexRenderTargetIcon(int index)
	{
		AbstractNode renderTarget;
		// When the index is missing, TryGetValue leaves the value null, and that null is returned.
		_complexRenderTargets.TryGetValue(index, out renderTarget);

		return renderTarget;
	}

	/// <summary>
	/// Each row pairs an icon number with a symbol number, for example 4 maps to 15. The symbol
	/// numbers 13–17 match the super symbol ids in the slot params.
	/// </summary>
	private readonly int[,] _iconMapping = { { 2, 13 }, { 3, 14 }, { 4, 15 }, { 5, 16 }, { 6, 17 } };

	public bool TryGetMappedIcon(int iconIndex, out int symbolIndex)
	{
		symbolIndex = -1;

		// GetUpperBound(0) is 4 here, so the inclusive loop checks all five rows.
		for (int i = 0; i <= _iconMapping.GetUpperBound(0); i++)
		{
			if (iconIndex == _iconMapping[i, 0])
			{
				symbolIndex = _iconMapping[i, 1];
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Create an icon (animation or static one).
	/// </summary>
	/// <param name="reelIndex">Index of the reel.</param>
	/// <param name="iconIndex">Icon's number.</param>
	/// <param name="animated">If true then animation; overwise returns static icon.</param>
	/// <returns>New instance of icon.</returns>
	public GameComponent Icon(int reelIndex, int iconIndex, bool animated)
	{
		// reelIndex is not used. The base call gets 0 as its third argument.
		return base.Icon(iconIndex, animated, 0);
	}

	/// <summary>
	/// Creates an animation.
	/// </summary>
	/// <param name="index">Icon's index.</param>
	/// <param name="animatedIcon">Icon's scene resource.</param>
	/// <param name="animationNames">Animation name.</param>
	protected override GameComponent CreateAnimatedIconWrap(int index, GameComponent animatedIcon, string[] animationNames)
	{
		// The blur marker must be removed before the base wrap sees the children.
		this.CreateBlurWrap(animatedIcon);

		return base.CreateAnimatedIconWrap(index, animatedIcon, animationNames);
	}

	protected override GameComponent CreateAnimatedSymbolWrap(Symbol symbol, GameComponent animatedSymbol, string[] animationNames)
	{
		this.CreateBlurWrap(animatedSymbol);

		return base.CreateAnimatedSymbolWrap(symbol, animatedSymbol, animationNames);
	}

	private void CreateBlurWrap(GameComponent sceneObject)
	{
		var regex = new Regex(BlurPattern);
		GameComponent blurScene = null;

		// Only the first matching child is used. It is removed after the loop so the child
		// collection is not changed while it is being enumerated.
		foreach (GameComponent child in sceneObject.GetChildren())
		{
			string childId = child.Id;
			if (childId != null)
			{
				Match match = regex.Match(childId.ToString());
				if (match.Success)
				{
					Group groupByRadius = match.Groups["radius"];
					// The effect goes on the parent node, not on the marker child that is about to
					// be disposed.
					sceneObject.GetRenderStates().Effect = new Blur(sceneObject.RenderSupport)
					{
						Radius = Convert.ToInt32(groupByRadius.Value)
					};
					blurScene = child;
					break;
				}
			}
		}

		if (blurScene != null)
		{
			sceneObject.RemoveChild(blurScene, ComponentRemoveMode.Dispose);
		}
	}
}

}
