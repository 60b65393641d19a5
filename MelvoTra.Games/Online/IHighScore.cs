/*
 * Declares one score entry for a gamer, with a date, a decimal score, a level and a string
 * dictionary of extra data.
 */
using System;
using System.Collections.Generic;

namespace MelvoTra.Games.Online
{
  public interface IHighScore
  {
    Guid HighScoreId { get; set; }
    IGamer Gamer { get; set; }

    DateTime Date { get; set; }
    decimal Score { get; set; }
    int Level { get; set; }

    Dictionary<string, string> AdditionalData { get; }

  }
}
