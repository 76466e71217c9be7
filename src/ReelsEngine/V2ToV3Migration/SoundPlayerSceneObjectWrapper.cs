/*
 * Adapts the two kinds of sound player, the scene-object form and the node form, to one
 * ISoundPlayerWrapper interface, so callers can play, stop, loop and name sounds without knowing
 * which scene API produced them. Each wrapper holds the component it was built with and forwards
 * every call to it. The two differ in where looping lives: the scene object has its own Loop
 * property, while the node sets Looping on its player. GetSoundName knows only the plain and
 * streaming subtypes of each form and throws NotSupportedException for any other.
 */
using System;
using Monosyne;
using Monosyne.AudioPlayers;
using Monosyne.Scene.V2;
using Monosyne.Components;
using Monosyne.Scene.V3;


namespace ReelsEngine.V2ToV3Migration
{
    public class SoundPlayerSceneObjectWrapper : ISoundPlayerWrapper
    {
        #region Members
        
        private SoundPlayerSceneObject _sceneObject;
        
        #endregion
        
        #region Constructors
        public SoundPlayerSceneObjectWrapper(SoundPlayerSceneObject sceneObject)
        {
            _sceneObject = sceneObject;
        }
        #endregion
        #region Properties
        public bool IsPlaying
        {
            // Only the PLAYING state counts as playing; every other player state reads as false.
            get { return _sceneObject.Player.State == PlayerState.PLAYING; }
        }
        
        public bool Loop
        {
            get { return _sceneObject.Loop; }
            set { _sceneObject.Loop = value; }
        }
        public AbstractPlayer Player
        {
            get { return _sceneObject.Player; }
        }

        public string GetSoundName()
        {
            // Only SoundSceneObject and StreamingSceneObject carry a sound name here.
            if (_sceneObject is SoundSceneObject)
                return (_sceneObject as SoundSceneObject).SoundName;
            
            if (_sceneObject is StreamingSceneObject)
                return (_sceneObject as StreamingSceneObject).SoundName;

            throw new NotSupportedException();
        }

        public GameComponent Root
        {
            get { return _sceneObject; }
        }

        #endregion
        
        public bool Play()
        {
            // Returns whatever the scene object's own Play reports.
            return _sceneObject.Play();
        }

        public void Stop()
        {
            _sceneObject.Stop();
        }
    }
    
    public class SoundPlayerNodeWrapper : ISoundPlayerWrapper
    {
        #region Members
        
        private SoundPlayerNode _node;
        
        #endregion
        
        #region Constructors
        public SoundPlayerNodeWrapper(SoundPlayerNode node)
        {
            _node = node;
        }
        #endregion
        #region Properties
        public bool IsPlaying
        {
            get { return _node.Player.State == PlayerState.PLAYING; }
        }
        
        public bool Loop
        {
            // Looping is read from and written to the node's player rather than the node itself.
            get { return _node.Player.Looping; }
            set { _node.Player.Looping = value; }
        }
        
        public string GetSoundName()
        {
            if (_node is SoundNode)
                return (_node as SoundNode).SoundName;
            
            if (_node is StreamingNode)
                return (_node as StreamingNode).SoundName;
            
            throw new NotSupportedException();
        }
        
        /// <summary>
        /// Root exposes the wrapped node itself for callers that need the scene component.
        /// </summary>
        public GameComponent Root
        {
            get { return _node; }
        }
        public AbstractPlayer Player
        {
            get { return _node.Player; }
        }
        #endregion
        
        public bool Play() { return _node.Play(); }
        public void Stop() { _node.Stop(); }
    }
}
