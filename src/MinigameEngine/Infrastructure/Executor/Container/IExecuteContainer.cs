/*
 * Declares a container of executable steps: Load reads its settings from an XML node, and
 * GetExecutor yields IOnceExecute steps built against a scene, a round message and a resource
 * manager.
 */
using Monosyne.Components;
using Monosyne.Xml;
using MinigameEngine.Infrastructure.Executor.OnceExecute;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Messaging;
using System;
using System.Collections.Generic;

namespace MinigameEngine.Infrastructure.Executor.Container
{
    public interface IExecuteContainer
    {
        ExecuteType Type { get; }
        bool IsInitial { get; set; }

        IEnumerable<IOnceExecute> GetExecutor(GameComponent scene, IRoundMessage message, IResourceManager resourceManager);
        void Load(XmlNode element);
    }
}
