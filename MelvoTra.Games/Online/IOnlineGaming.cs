/*
 * Declares the entry to online play: an availability state, authentication that yields an
 * ISession, and a high-score service.
 */
using System;

namespace MelvoTra.Games.Online
{
  public enum OnlineStates
  {
    NotAvailable,
    Available,
    Authenticated
  }
  public interface IOnlineGaming
  {
    OnlineStates OnlineState { get; }
    ISession Authenticate(Guid applicationId, string gamerTag, string password);

    /// <summary>
    /// The session is passed by ref, so an implementation may replace the caller's session
    /// variable.
    /// </summary>
    bool Login(ref ISession session);
    bool NewGamer(ref ISession session);


    IHighScoreService HighScoreService { get; set; }
  }


}
