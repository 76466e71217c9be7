/*
 * Base scroll item for tutorial pages that wraps the given node. It implements IDataView<object>,
 * but SetData ignores its model.
 */
using Monosyne.MVC;
using Monosyne.Scene;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Models;
using Slots.Common.Scene;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.Tutorial
{
    public class InfinityChallengeTutorialUiControlBase : ScrollItemUiControl, IDataView<object>
    {
        public InfinityChallengeTutorialUiControlBase(ContainerNode node) : base(node)
        {

        }

        public void SetData(object model)
        {

        }
    }
}
