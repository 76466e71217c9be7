namespace ReelsEngine.V2ToV3Migration
{
  using Monosyne.AudioPlayers;
  using Monosyne.Components;
  using Monosyne.Utils;

  /// <summary>
  /// Wrapper for Player from Monosyne.Sound
  /// </summary>
  public interface ISoundPlayerWrapper
  {
    /// <summary>
    /// Gets a value indicating whether this instance is playing.
    /// </summary>
    /// <value>
    /// 	<c>true</c> if this instance is playing; otherwise, <c>false</c>.
    /// </value>
    bool IsPlaying { get; }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="ISoundPlayerWrapper" /> should be played in the loop.
    /// </summary>
    /// <value>
    ///   <c>true</c> if loop; otherwise, <c>false</c>.
    /// </value>
    bool Loop { get; set; }

    /// <summary>
    /// Store player
    /// </summary>
    AbstractPlayer Player { get; }

    /// <summary>
    /// Plays the sound one time or sound loop depend on Loop property
    /// </summary>
    bool Play();

    /// <summary>
    /// Turn off sound and stop the playing
    /// </summary>
    void Stop();

    /// <summary>
    /// Gets the name of the sound.
    /// </summary>
    string GetSoundName();

    /// <summary>
    /// Root component 
    /// </summary>
    GameComponent Root { get; }
  }
}
