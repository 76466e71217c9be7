// No part holds a file of slot 97, but builders of other machines import its namespace and use
// no type of it; this declares the namespace for those imports.
namespace TelmeRia.Slot.Slot.Slot97
{
}
