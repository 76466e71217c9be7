using System;
using System.Collections.Generic;
using Monosyne;
using Monosyne.MVC;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Models;
using Slots.Common.Screen;
using ZALVETIA.Common.UserInterface.Popups;

namespace ZALVETIA.Common.Model.Utils
{
    /// <summary>
    /// Helpers shared by the UI controls.
    /// </summary>
    public static class UIUtils
    {
        /// <summary>
        /// Shows a count on a tip bubble: the count is written in the text and the bubble takes the size
        /// state that fits its digits ("little" for one, "medium" for two, "long" for more). With
        /// hideWhenZero a count of zero hides the bubble ("hide").
        /// </summary>
        public static void SetTipCount(ControlNode tipStates, BitmapTextNode countText, int count, bool hideWhenZero)
        {
            countText.TextRenderer.Text = count.ToString();

            string state;
            if (count == 0 && hideWhenZero)
            {
                state = "hide";
            }
            else if (count < 10)
            {
                state = "little";
            }
            else if (count < 100)
            {
                state = "medium";
            }
            else
            {
                state = "long";
            }

            tipStates.StateMachine.SendEvent(state);
        }

        /// <summary>
        /// A table over the rect that shows the list in rows of the given number of columns, each item in a control
        /// the factory makes and fills through its IDataView; the columns share the rect's width and a row is as high
        /// as a control.
        /// </summary>
        public static TableNode CreateAndBindTable<T, TControl>(Game game, Rectangle rect, IList<T> list, int columns,
            Func<TControl> factory) where TControl : UiControl, IScrollItem, IDataView<T>
        {
            var binding = new DataViewByIndexBinding();
            binding.Bind<T, TControl>();
            // The first control made gives the row height, then shows the first cell.
            var first = factory();
            binding.RegisterViewFactory<TControl>(index =>
            {
                var control = first ?? factory();
                first = null;
                return control;
            });

            var table = new TableNode(game, binding)
            {
                BoundingRect = rect,
                DefaultColumnWidth = rect.Width / columns,
                DefaultRowHeight = first.SceneObject.BoundingRect.Height,
            };
            table.DataModel = new WrapSimpleListModel<T>(list, columns);
            return table;
        }
    }
}
