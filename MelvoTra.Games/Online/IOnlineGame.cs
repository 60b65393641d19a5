/*
 * Declares an online match with lifecycle calls, messaging keyed by serial number, and invite,
 * join and leave for gamers.
 */
using System.Collections.Generic;

namespace MelvoTra.Games.Online
{
  public interface IOnlineGame
  {

    void Start();
    void Pause();
    void End();

    void SendMessage(IMessage message);
    List<IMessage> GetMessages(int serialNumber);

    void Invite(IGamer gamer);
    void Join(IGamer gamer);
    void Leave(IGamer gamer);
  }
}
