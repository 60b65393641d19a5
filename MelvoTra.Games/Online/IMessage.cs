/*
 * Declares a game message with a serial number, a sender Guid and an untyped payload.
 */
using System;

namespace MelvoTra.Games.Online
{
  public interface IMessage
  {
    int SerialNumber { get; }
    Guid FromGamerId { get; }


    object Payload { get; }
  }
}
