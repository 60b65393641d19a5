/*
 * Saves scores per game Guid and fetches a requested count of them, optionally for one player.
 */
using System;
using System.Collections.Generic;

namespace MelvoTra.Games.Online
{
  public interface IHighScoreService
  {
    void SaveHighScore(Guid gameId, IHighScore score);
    List<IHighScore> GetHighScores(Guid gameId, int count);
    List<IHighScore> GetHighScores(Guid gameId, int count, Guid playerId);
  }
}
