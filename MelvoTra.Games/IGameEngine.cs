/*
 * Contract for the central engine: it is initialized with an IGame, then started, paused, resumed
 * and exited. It exposes the display, audio, input, content, collision, physics, menu and state
 * subsystems and the asset factory as properties, and holds components in a list that
 * RegisterComponent adds to. It also carries diagnostics text settings, a default font, a shared
 * Random, resize notification and vibration control.
 */
using System;
using System.Collections.Generic;
using MelvoTra.Games.Audio;

using MelvoTra.Games.Inputs;
using MelvoTra.Games.Menus;

namespace MelvoTra.Games
{
    public interface IGameEngine
    {
        bool EnableDiagnostics { get; set; }
        bool IsPaused { get; set; }
        Color DiagnosticsFontColor { get; set; }
        PointF DiagnosticsLocation { get; set; }
        ISpriteFont DefaultFont { get; set; }

        void Initialize(IGame game);
        void Start();
        void Exit();
        void Pause();    
        void Resume();

        List<IGameComponent> Components { get; set; }
        
        IDisplay Display { get; set; }
        IAssetFactory AssetFactory { get; set; }
        IGame Game {get;}
        /// <summary>
        /// Typed as object, so callers must cast it to the type the implementation provides.
        /// </summary>
        object GraphicsManager { get; }
        IAudioManager AudioManager { get; set; }
        MelvoTra.Games.Inputs.IInputManager InputManager { get; set; }
        IContentManager ContentManager { get; set; }
        ICollisionManager CollisionManager { get; set; }
        IPhysicsManager PhysicsManager { get; set; }
        IMenuManager MenuManager { get; set; }
        IStateManager StateManager { get; set; }




        void RegisterComponent(IGameComponent component);
        

        void OnResize(Size bounds);

        Random Randomizer { get; }


        void Vibrate(int ms);
        void BeginVibrate();
        void EndVibrate();
    }
}
