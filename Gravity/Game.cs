/*
 * Runs a single bouncing-ball scene. The constructor sets the content folder and display colours,
 * and LoadContent loads the ball and registers it with the physics and collision managers. Each
 * Update resets the ball on a fresh Right press, then advances physics. Each Draw queues the ball
 * with the display, and every collision vibrates and plays a blip.
 */
using System;
using System.Windows.Browser;
using MelvoTra.Games;
using MelvoTra.Games.Drawables;
using MelvoTra.Games.Inputs;
using MelvoTra.Games.Drawing.Silverlight;

namespace Gravity
{
	class Game: IGame
	{
		ISpriteImage _ball;
		MelvoTra.Games.Audio.IGameAudio _blip;
		MelvoTra.Games.Inputs.IInputManager _lastState;
		MelvoTra.Games.IGameEngine _engine;

		public Game(IGameEngine engine)
		{
			this.Engine = engine;
			this.Engine.ContentManager.ContentLocation = "Content";

			this.Engine.Display.BackgroundColor = MelvoTra.Games.Color.Yellow;
			this.Engine.DiagnosticsFontColor = MelvoTra.Games.Color.Black;
			this.Engine.EnableDiagnostics = true;
		}

		#region IGame Members

		public void Initialize()
		{
			this.Engine.PhysicsManager.Gravity = new Vector2(0, 10);
			this.Engine.InputManager.RightSoftButton = "Exit";
		}

		public void BeginRun()
		{

		}

		public void CreateMenus()
		{
		}

		public void LoadContent()
		{
			_ball = this.Engine.ContentManager.LoadImage("Ball.png");
			// Centres the ball in the target size and places it 30 units from the top; for
			// example, a target width of 240 gives x = 120.
			_ball.Position = new MelvoTra.Games.PointF(this.Engine.Display.TargetSize.Width / 2, 30);
			_ball.Force = Vector2.Zero;
			_ball.AffectedByGravity = true;
			_ball.ColorKey = Color.White;
			_ball.CoefRestitution = 0.9f;
			_ball.Collision += new EventHandler<MelvoTra.Games.Drawables.CollisionEventArgs>(ball_Collision);
			_ball.CollisionManagement = CollisionManagement.NormalTopDownOnly;

			this.Engine.PhysicsManager.Add(_ball);
			this.Engine.CollisionManager.Add(_ball);

			_blip = this.Engine.AudioManager.LoadSound("blip");
		}

		void ball_Collision(object sender, MelvoTra.Games.Drawables.CollisionEventArgs e)
		{
			this.Engine.Vibrate(5);
			_blip.Play();
		}

		public void Update(GameTime gameTime)
		{
			if (this.Engine.InputManager.IsKeyDown(Keys.Enter)) this.Engine.Exit();
			if (this.Engine.InputManager.IsKeyDown(Keys.F2)) this.Engine.Exit();

			// WasPressed compares against the key state saved at the end of the previous Update,
			// so holding Right resets the ball only once. That is why _lastState is captured after
			// this check.
			if (this.Engine.InputManager.WasPressed(_lastState, Keys.Right))
			{
				_ball.Force = Vector2.Zero;
				_ball.Position = new MelvoTra.Games.PointF(this.Engine.Display.TargetSize.Width / 2, 30);
			}

			_lastState = this.Engine.InputManager.GetKeysState();
			this.Engine.PhysicsManager.Update(gameTime);
		}

		public void Draw(GameTime gameTime)
		{
			this.Engine.Display.Add(_ball);
		}

		public bool CanExit()
		{
			return true;
		}

		#endregion


		public MelvoTra.Games.IGameEngine Engine {
			get { return this._engine; }
			set { this._engine = value; }
		}
	}
}
