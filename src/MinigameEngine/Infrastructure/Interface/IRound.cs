/*
 * Declares a single round of a mini-game. A round is loaded with a scene and a round message,
 * started, paused, stopped and unloaded, and it receives further round messages through
 * ProceedMessage. Events report when it ends, when it finishes with its last message and when it
 * sends messages outward. Its properties describe its scene file, alignment, type, return, jump
 * flag and dim percent.
 */
using System;
using Monosyne.Actions;
using Monosyne.Components;
using Monosyne.Xml;
using MinigameEngine.Infrastructure.Enums;
using MinigameEngine.Infrastructure.Executor;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne;

namespace MinigameEngine.Infrastructure.Interface
{
    public interface IRound : IDisposable
    {
        event EventHandler OnEnded;
        /// <summary>
        /// OnFihished event args contais last message.
        /// </summary>
        event EventHandler<IGameMessage> OnFihished;
        event EventHandler<IGameMessage> OnSendMessage;
        
        GameComponent Scene { get; }
        
        string SceneFile { get; }
        SceneAlign SceneAlign { get; }
        RoundType Type { get; }
        RoundReturn Return { get; }
        bool IsStarted { get; }
        bool Jump { get; }
        double DimPercent { get; }

        void Load(GameComponent scene, IRoundMessage message);
        void Unload();
        void ProceedMessage(IRoundMessage message);
        void Pause();
        void Start();
        void Stop(bool cleanup);
        void PlayFinishAnimation(IRoundMessage message);
        void PlayStartAnimation(IRoundMessage message);

        SelectionInfo GetSelectionInfo();
    }
}
