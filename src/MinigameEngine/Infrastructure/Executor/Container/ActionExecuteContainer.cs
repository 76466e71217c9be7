/*
 * Base for containers that run a timed action. Load keeps the raw duration attribute as text, and
 * each GetExecutorCore call turns that text into ActionDuration before the base class builds the
 * executors, so a duration can be a literal integer or an expression resolved against the round
 * message. Subclasses wrap their actions with CreateActionExecutor.
 */
using Monosyne.Actions;
using Monosyne.Components;
using MinigameEngine.Infrastructure.Executor.Message;
using MinigameEngine.Infrastructure.Executor.OnceExecute;
using System;
using System.Collections.Generic;
using MinigameEngine.Infrastructure.Executor.Extensions;
using Monosyne.Xml;

namespace MinigameEngine.Infrastructure.Executor.Container
{
    public abstract class ActionExecuteContainer : ElementExecuteContainer
    {
        private const string DurationAttribute = "duration";
        /// <summary>
        /// Set at load time when the attribute is a literal integer, and set again on every
        /// GetExecutorCore call.
        /// </summary>
        public int ActionDuration;
        public string DurationString;

        protected ActionExecuteContainer(ExecuteType type) : base(type)
        {
        }

        protected override IEnumerable<IOnceExecute> GetExecutorCore(GameComponent scene, MessageContext context)
        {
            if (int.TryParse(DurationString, out var d))
            {
                ActionDuration = d;
            }
            else
            {
                // Not a literal integer, so it is evaluated against the message. A null
                // DurationString passes through Eval unchanged, and Convert.ToInt32(null) gives 0.
                ActionDuration = Convert.ToInt32(context.Eval(DurationString));
            }
            return base.GetExecutorCore(scene, context);
        }

        public override void Load(XmlNode element)
        {
            base.Load(element);
            DurationString = element.GetAttributeAsString(DurationAttribute);
            string durationStr = element.GetAttributeAsString(DurationAttribute);

            if (!string.IsNullOrEmpty(durationStr) && int.TryParse(durationStr, out int duration))
            {
                ActionDuration = duration;
            }
        }

        protected IOnceExecute CreateActionExecutor(AbstractAction action, GameComponent scene)
        {
            return new ActionOnceExecute(action, scene, IsInitial);
        }
    }
}
