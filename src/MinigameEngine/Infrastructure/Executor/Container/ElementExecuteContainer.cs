/*
 * Shared base for containers that act on named scene elements. It reads the element-id expression
 * on load and, on each run, evaluates it into a list of ids. That list goes to the subclass's
 * element-aware GetExecutorCore.
 */
using System.Collections.Generic;
using Monosyne.Components;
using Monosyne.Xml;
using MinigameEngine.Infrastructure.Executor.OnceExecute;
using MinigameEngine.Infrastructure.Executor.Extensions;
using MinigameEngine.Infrastructure.Executor.Message;
using System.Linq;

namespace MinigameEngine.Infrastructure.Executor.Container
{
	public abstract class ElementExecuteContainer : BaseExecuteContainer
	{
	    private const string ElementIdAttribute = "elementId";

		protected abstract IEnumerable<IOnceExecute> GetExecutorCore( GameComponent scene, List<string> elements,
		                                                      MessageContext context );
		public string ElementId;
		

		protected ElementExecuteContainer( ExecuteType type ) : base( type ) {
		}

		protected override IEnumerable<IOnceExecute> GetExecutorCore(GameComponent scene, MessageContext context)
		{
			// One expression may expand to several ids; subclasses pair each id with their
			// evaluated values by position.
			IList<string> elements = context.EvalAsEnumerable<string>(ElementId).ToList();
			return GetExecutorCore(scene, elements.ToList(), context);
		}

		public override void Load(XmlNode element)
		{
			base.Load(element);

			ElementId = element.GetAttributeAsString(ElementIdAttribute);
		}
	}
}
