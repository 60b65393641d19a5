/*
 * Collects characters one at a time, readable as a list or a string.
 */
using System;
using System.Collections.Generic;

namespace MelvoTra.Games.Inputs
{
    public interface ICharacterBuffer
    {
        void Add(char ch);
        List<char> Buffer { get;  }
        string BufferString { get;}

        void Clear();
    }
}
