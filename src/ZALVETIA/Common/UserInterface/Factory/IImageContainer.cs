/*
 * Declares a disposable holder that exposes a ContainerNode for an image.
 */
using System;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UserInterface.Factory
{
	public interface IImageContainer : IDisposable
	{
		ContainerNode ImageHolder { get; }
	}
}
