/*
 * Declares a player record: a Guid id, tag, status, in-game flag and two timestamps.
 */
using System;

namespace MelvoTra.Games.Online
{
  public interface IGamer
  {
    Guid GamerId { get; set; }
    string GamerTag { get; set; }
    string Status { get; set; }
    bool InGame { get; set; }
    DateTime LastOnline { get; set; }
    DateTime CreationDate { get; set; }
  }
}
