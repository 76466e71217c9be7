/*
 * Scene node that draws every ColoringLine in DrawableLines in one vertex-color batch with alpha
 * blending. Each line is tinted by the node's color and placed with the node's world transform.
 * Callers fill DrawableLines and may set Texture before Draw. An empty list draws nothing and
 * pushes no render state.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core.Lines;
using Monosyne;
using Monosyne.Graphics;
using Monosyne.Graphics.Effects;
using Monosyne.Graphics.Primitives;
using Monosyne.Scene.V3;

namespace TelmeRia.Core.ReelsSceneObjects
{
	public class LinesSceneObject : AbstractNode, IReelsLinesObject
	{
		public List<ColoringLine> DrawableLines { get; }

		public Texture2D Texture;
		private readonly Effect _effect;

		public LinesSceneObject(Monosyne.Game game) : base(game)
		{
			_effect = new VertexColor(RenderSupport);
			DrawableLines = new List<ColoringLine>();
		}

		public override void Draw(RenderContext renderContext)
		{
			if (DrawableLines.Count <= 0)
			{
				return;
			}

			renderContext.BatchStateManager.PushStates(RenderSupport.BlendStatesManager.AlphaBlend, _effect);

			var vercount = 0;

			for (int i = 0; i < DrawableLines.Count; i++)
			{
				// Each quad uses four vertices, so >> 2 divides by four (40 vertices give 10
				// quads); the total sizes the batch before any quads are added.
				vercount += DrawableLines[i].Line.Vertices.Length >> 2;
			}

			renderContext.VertexBasedQuadBatch.BeginBatch(Texture, vercount);

			var pos = TransformModel.WorldTransform.Position;
			var org = TransformModel.Origin;
			var mat = TransformModel.WorldTransform.Transform;
			for (int i = 0; i < DrawableLines.Count; i++)
			{
				var line = DrawableLines[i].Line;
				// Multiplying by the node color lets the node tint all of its lines at once.
				var lineColor = DrawableLines[i].Color * TransformModel.Color;
				renderContext.VertexBasedQuadBatch.AddQuads(line.Vertices, line.Vertices.Length >> 2, ref pos, ref org, ref mat, ref lineColor);
			}

			// Pops the states pushed above, keeping the batch state stack balanced.
			renderContext.BatchStateManager.PopStates();
		}
	}
}
