/*
 * Combines the drawable and body contracts into one sprite type.
 */
using MelvoTra.Games.Inputs;
using System;

namespace MelvoTra.Games.Drawables
{
    public interface ISprite : IDrawable, IDisposable, IBody
    {
        void BeginUpdate();
    }
}
