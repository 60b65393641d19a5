/*
 * Contract for a disposable part of the game with its own content loading, initialization, update
 * and draw steps, a visibility flag and a DrawOrder, and links to the engine, input manager and
 * display.
 */
using System;
using MelvoTra.Games.Inputs;

namespace MelvoTra.Games
{
    public interface IGameComponent : IDisposable
    {
        bool IsVisible { get; set; }
        int DrawOrder { get; set; }
        IGameEngine Engine { get; set; }
        IInputManager InputManager { get; set; }
        IDisplay Display { get; set; }

        void LoadContent(IContentManager content);
        void Initialize();
        void Update(GameTime gameTime);
        void Draw(GameTime gameTime);


    }
}
