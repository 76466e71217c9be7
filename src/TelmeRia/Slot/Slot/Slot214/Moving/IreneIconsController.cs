using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot182.Bugs;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot214.Moving
{
    /// <summary>
    /// Same as the Sherlock controller, but the leave animation plays only in the last column of
    /// each slot.
    /// </summary>
    internal class IreneIconsController : SherlockIconsController
    /*
     * Переиспользуем контроллер шерлока, чтоб не писать уже написанную логику
     * для иконок Ирен. Только надо подобрать конвенцию id.
     * 
     * Обертка изменит состояние анимаций для нужных Иконок - 5 и 10 колонка не mystery
     */
    {
        public IreneIconsController(GameComponent scene, IMovableIconsNameConvention nameConvention) : base(scene, nameConvention)
        {
        }

        public override void ShowLeaveAnimation(IList<int> positions)
        {
            foreach (int position in positions)
            {
                // Positions use a 10-column grid across both slots; columns 4 and 9 are the fifth
                // reel of each slot.
                var column = position % 10;
                if (column == 4 || column == 9) //5,10
                {
                    Icons[position].PostStateMachineEvent(NameConvention.LeaveAnimationId);
                }
            }
        }
    }
}
