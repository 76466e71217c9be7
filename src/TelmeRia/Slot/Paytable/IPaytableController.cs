/*
 * Shows the paytable popup as a cancellable task.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Paytable
{
   internal interface IPaytableController
   {
      Task ShowPopupAsync(CancellationToken cancellationToken);
   }
}
