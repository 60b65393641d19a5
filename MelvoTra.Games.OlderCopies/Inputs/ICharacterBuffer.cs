/*
 * Declares an append-and-clear buffer of typed characters, exposed both as a list and as a string.
 */
using System.Collections.Generic;

namespace MelvoTra.Games.Inputs
{
  public interface ICharacterBuffer
  {
    void Add(char ch);
    List<char> Buffer { get; }
    string BufferString { get; }
    void Clear();

  }
}
