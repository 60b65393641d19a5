namespace MelvoTra.Games.Audio
{
  /// <summary>
  /// Sound clip contract; as an IDisposable, a clip should be disposed once it is no longer played.
  /// </summary>
  public interface IGameAudio : System.IDisposable
  {
    void Load(IContentManager contentManager, string name);
    void Play();
    void Pause();
    void Stop();
    /// <summary>
    /// Volume is a float; its valid range is left to each implementation.
    /// </summary>
    float Volume { get; set; }

    // Specialized Audio Information to store platform specific audio information
    object AudioInformation { get; set; }
  }
}
