/*
 * Reel engine contract. It starts, re-speeds and stops reels or single entities, and lands reels
 * on given win tapes. It plays and stops entity animations, answers queries about stopped entities
 * and icon indices, and advances by game time. Events report reel, slot, entity, animation and
 * direction milestones.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Entities;
using ReelsEngine;
using ReelsEngine.EntityTools;
using ReelsEngine.ReelsSceneObjects;

namespace TelmeRia.Core
{
    public interface IReelEngine : ReelsEngine.IEntityCacheProvider, IDisposable
    {
        event Action<int> ReelStoped;
        event Action SlotsStoped;
        event Action<int> ReelAccelerated;
        event Action SlotsAccelerated;
        event Action<Entity> EntityAccelerated;
        event Action<Entity> EntityStoped;
        event Action<Entity> AnimationStarted;
        event Action<Entity> AnimationStopped;
        event Action<int> ReelDirectionChange;
        event Action<ReelEngine> ActiveChanged;

        InternalReelsConfig InternalConfig { get; }
        IReelsIconsObject IconRenderObject { get; }
        IReelsIconsObject AnimationIconRenderObject { get; }
        IReelsConfig ReelConfig { get; }
        IIconModel IconModel { get; }
        /// <summary>
        /// The new modifier hides the inherited EntityCache member and types it as IEntityCache.
        /// </summary>
        new IEntityCache EntityCache { get; }
        Engine EntitiesEngine { get; }

        bool Active { get; set; }

        EntityComponentCollection EntityComponents { get; }
        IEntityFactory EntityFactory { get; }
        IIconEnumerator IconEnumerator { get; }

        ReelEngine Initialize();
        void Start(int reelIndex, Vector2D velocity, float time);
        void ChangeVelocity(int reelIndex, Vector2D velocity, float time);
        void Stop(int reelIndex, IEnumerable<int> winTapes);
        void StartEntity(int reel, int line, Vector2D velocity, float time);
        void StopEntity(int reel, int line, int winIndex);
        void SetVisible(Entity entity, bool isVisible);
        /// <summary>
        /// Default values come from the static type at the call site, so calls through IReelEngine
        /// use an empty animation and a null callback whatever the implementation declares.
        /// </summary>
        void StartAnimation(Entity entity, string animation = "", Action onAnimEnded = null);
        Task StartAnimationAsync(Entity entity, string animation, CancellationToken token);
        void StopAnimation(Entity entity, string animation = "");
        void StopAllAnimations();
        Entity GetStopedEntity(int reelIndex, int lineIndex);
        Entity GetForceStopedEntity(int reelIndex, int lineIndex);
        int GetStopedIconIndex(int reelIndex, int lineIndex);
        /// <summary>
        /// The offset is a uint, so a nudge cannot be given a negative offset.
        /// </summary>
        void NudgeReel(int reel, uint offset, IList<int> winTape, Vector2D velocity);
        void Update(GameTime time);
        /// <summary>
        /// A single public Dispose in the implementing class satisfies both this member and
        /// IDisposable.Dispose.
        /// </summary>
        new void Dispose();
    }
}
