/*
 * Lists three transformation kinds; with no explicit values, Static is 0 and so the default.
 */
namespace TelmeRia.Slot.Slot.Slot199.Models {
    public enum TransformationType {
        Static,
        Dynamic,
        None
    }
}
