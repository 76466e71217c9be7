/*
 * Lets an angle be read and set through one float property.
 */
namespace TelmeRia.Minigame.Common
{
    public interface IRotateable
    {
        float Angle { get; set; }
    }
}
