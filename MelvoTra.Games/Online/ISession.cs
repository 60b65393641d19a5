/*
 * Declares a session for one gamer that reads messages, creates games, searches gamers and ends.
 */
using System;
using System.Collections.Generic;

namespace MelvoTra.Games.Online
{
    public interface ISession
    {
      Guid SessionId { get; }
      IGamer Gamer { get; }

      List<IMessage> GetMessages(int serialNumber);

      IOnlineGame CreateNewGame(IGamer gamer);
      List<IGamer> SearchGamers(bool includePublic);
      
      void End();
    }
}
