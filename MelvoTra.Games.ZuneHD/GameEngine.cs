/*
 * Runs the game on the XNA game loop and routes each XNA lifecycle call to the IGame, the
 * registered components and the engine's managers. The constructor builds the graphics device
 * manager, asset factory and content manager, and fixes a 30-frames-per-second step. The game,
 * display, input, physics and collision managers are not set here; they must be supplied through
 * Initialize(IGame) and the public setters before Start. XNA then calls Initialize, LoadContent
 * and BeginRun, and afterwards alternates Update and Draw. Pausing stops only the physics and
 * collision updates.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Reflection;

namespace MelvoTra.Games.ZuneHD
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class GameEngine : Microsoft.Xna.Framework.Game, IGameEngine
    {
        Microsoft.Xna.Framework.GraphicsDeviceManager _graphics;

        #region IGameEngine Members

        private bool _EnableDiagnostics = false;
        public bool EnableDiagnostics
        {
            get { return _EnableDiagnostics; }
            set { _EnableDiagnostics = value; }
        }

        private bool _IsPaused = false;
        public bool IsPaused
        {
            get { return _IsPaused; }
            set { _IsPaused = value; }
        }

        private Color _DiagnosticsFontColor;
        public Color DiagnosticsFontColor
        {
            get { return _DiagnosticsFontColor; }
            set { _DiagnosticsFontColor = value; }
        }

        private PointF _DiagnosticsLocation;
        public PointF DiagnosticsLocation
        {
            get { return _DiagnosticsLocation; }
            set { _DiagnosticsLocation = value; }
        }

        private ISpriteFont _DefaultFont;
        public ISpriteFont DefaultFont
        {
            get { return _DefaultFont; }
            set { _DefaultFont = value; }
        }


        private List<IGameComponent> _Components;
        public List<IGameComponent> Components
        {
            get { return _Components; }
            set { _Components = value; }
        }

        private IDisplay _Display;
        public IDisplay Display
        {
            get { return _Display; }
            set { _Display = value; }
        }

        private IAssetFactory _AssetFactory;
        public IAssetFactory AssetFactory
        {
            get { return _AssetFactory; }
            set { _AssetFactory = value; }
        }

        private IGame _Game;
        public IGame Game
        {
            get { return _Game; }
            private set { _Game = value; }
        }

        private IAudioManager _AudioManager;
        public IAudioManager AudioManager
        {
            get { return _AudioManager; }
            set { _AudioManager = value; }
        }

        private Games.Inputs.IInputManager _InputManager;
        public Games.Inputs.IInputManager InputManager
        {
            get { return _InputManager; }
            set { _InputManager = value; }
        }


        private IContentManager _ContentManager;
        public IContentManager ContentManager
        {
            get { return _ContentManager; }
            set { _ContentManager = value; }
        }

        private ICollisionManager _CollisionManager;
        public ICollisionManager CollisionManager
        {
            get { return _CollisionManager; }
            set { _CollisionManager = value; }
        }

        private IPhysicsManager _PhysicsManager;
        public IPhysicsManager PhysicsManager
        {
            get { return _PhysicsManager; }
            set { _PhysicsManager = value; }
        }

        private Menus.IMenuManager _MenuManager;
        public Menus.IMenuManager MenuManager
        {
            get { return _MenuManager; }
            set { _MenuManager = value; }
        }

        private System.Random _Randomizer;
        public System.Random Randomizer
        {
            get { return _Randomizer; }
            private set { _Randomizer = value; }
        }

        /// <summary>
        /// XNA Graphics Device
        /// </summary>
        public object GraphicsManager
        {
            get { return base.GraphicsDevice; }
        }

        #endregion


        public GameEngine()
        {
            // The asset factory is created before the content manager because the ContentManager
            // constructor copies engine.AssetFactory; swapping these lines would leave it null.
            _graphics = new Microsoft.Xna.Framework.GraphicsDeviceManager(this);
            AssetFactory = new AssetFactory(this, base.Content);
            ContentManager = new ContentManager(this, base.Content);

            Components = new List<IGameComponent>();

            IsPaused = false;
            // Seeded with the current seconds times minutes, so minute 5, second 30 gives seed
            // 150, and any time where the second or minute is zero gives seed 0.
            Randomizer = new Random(DateTime.Now.Second * DateTime.Now.Minute);

            // A fixed step of about 33.3 ms, which is 30 updates per second.
            TargetElapsedTime = System.TimeSpan.FromSeconds(1.0 / 30);

            DiagnosticsLocation = new PointF(20, 20);
            DiagnosticsFontColor = Color.Black;
        }

        /// <summary>
        /// Reads the public static fields of an enum type, which are its named values, through
        /// reflection and unboxes each one; any non-enum T gives null.
        /// </summary>
        private T[] GetEnumValues<T>()
        {

            if (typeof(T).IsEnum)
            {
                var fields = typeof(T).GetFields(BindingFlags.Static | BindingFlags.Public);
                var values = new T[fields.Length];
                for (int i = 0; i < fields.Length; ++i)
                {
                    values[i] = (T)fields[i].GetValue(null);
                }
                return values;
            }
            return null;
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            //Load engine assets.
            DefaultFont = ContentManager.GetFont("Default");
            // InputManager must be assigned before the game starts; the engine's default font
            // becomes the soft-menu font.
            InputManager.SoftMenuFont = DefaultFont;

            // The game loads its content and builds its menus before any component's LoadContent
            // runs.
            Game.LoadContent();
            Game.CreateMenus();

            //And call this for each component.
            foreach (IGameComponent component in Components)
            {
                component.LoadContent(ContentManager);
            }

            base.LoadContent();
        }

        protected override void BeginRun()
        {
            Game.BeginRun();
            base.BeginRun();
        }

        protected override void Draw(Microsoft.Xna.Framework.GameTime gameTime)
        {
            // Call all overrides first
            Game.Draw(gameTime.GetMelvoTraGameTime());
            // Each call converts the XNA time afresh, so the game, the input manager and every
            // component receive separate but equal GameTime values.
            InputManager.Draw(gameTime.GetMelvoTraGameTime());

            foreach (IGameComponent gameComponent in Components)
            {
                gameComponent.Draw(gameTime.GetMelvoTraGameTime());
            }

            if (EnableDiagnostics)
                Display.DrawText(DiagnosticsLocation, String.Format("FPS: {0:0}", 1000 / gameTime.ElapsedGameTime.TotalMilliseconds), DefaultFont, DiagnosticsFontColor);

            // Runs after the game, the input manager, the components and the FPS text have made
            // their draw calls for this frame.
            Display.Render(); //Draw all relative sprites
            
            base.Draw(gameTime);
        }

        protected override void Update(Microsoft.Xna.Framework.GameTime gameTime)
        {
            MelvoTra.Games.GameTime melvoTraGameTime = gameTime.GetMelvoTraGameTime();
            // Pausing skips only physics and collision; components, input and the game keep
            // updating while paused.
            if (!IsPaused)
            {
                // Call the physics and collision manager
                PhysicsManager.Update(melvoTraGameTime);
                CollisionManager.Update(melvoTraGameTime);
            }

            // Call all overrides first
            foreach(IGameComponent component in Components)
            {
                component.Update(melvoTraGameTime);
            }

            // Input is updated after every component and just before the game.
            InputManager.Update();

            Game.Update(melvoTraGameTime);

            base.Update(gameTime);
        }

        protected override void Initialize()
        {
            // The game initializes before the components; base.Initialize comes last, and XNA
            // follows it with LoadContent.
            Game.Initialize();

            // Do the component initialization
            foreach(IGameComponent component in Components)
            {
                component.Initialize();
            }

            base.Initialize();
        }

        #region IGameEngine Members

        /// <summary>
        /// Must be called before Start, because Initialize, LoadContent, BeginRun, Update and Draw
        /// all call into Game without a null check.
        /// </summary>
        public void Initialize(IGame game)
        {
            Game = game;
        }

        public void Start()
        {
            // Hands control to the XNA game loop.
            base.Run();
        }

        public void Exit()
        {
            base.Exit();
        }

        /// <summary>
        /// Halts only the physics and collision updates; drawing, input and game updates continue.
        /// </summary>
        public void Pause()
        {
            IsPaused = true;
        }

        public void Resume()
        {
            IsPaused = false;
        }

        public void RegisterComponent(IGameComponent component)
        {
            // Copies the engine's current InputManager and Display, so both must be assigned
            // before registering. A component added after XNA has run Initialize and LoadContent
            // misses both of those calls.
            component.InputManager = this.InputManager;
            component.Display = this.Display;
            component.Engine = this;
            Components.Add(component);
        }

        /// <summary>
        /// Not supported on this platform; any call throws NotSupportedException.
        /// </summary>
        public void OnResize(Size bounds)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Does nothing on this platform.
        /// </summary>
        public void Vibrate(int ms)
        {
            //handled in wp7 implimentation
        }

        public void BeginVibrate()
        {
            //handled in wp7 implimentation
        }

        public void EndVibrate()
        {
            //handled in wp7 implimentation
        }

        #endregion
    }
}
