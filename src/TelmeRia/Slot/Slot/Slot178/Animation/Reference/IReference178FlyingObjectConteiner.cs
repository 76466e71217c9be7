using Monosyne;
using Monosyne.Colorization;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot178.Animation.Reference
{
	/// <summary>
	/// Exposes the rendered flying objects that carry a rotation angle.
	/// </summary>
	public interface IReference178FlyingObjectConteiner
    {
	    //Dirty hack for bad rotated bears in spin animation
        List<Slot178ReferenceFlyingObject> RenderedObjectsWithAngle { get; }
    }
}
