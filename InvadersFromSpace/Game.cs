/*
 * Runs a fixed-screen shooter as a state machine driven by the engine. LoadContent builds the
 * ship, its single bullet, a small pool of enemy bullets and a grid of invaders, and registers
 * them with the engine's physics and collision managers; those managers move the sprites and raise
 * the collision events handled here. Each frame, Update first reads input through CheckForInputs,
 * which compares against the key state saved on the previous call. While the state is Active,
 * Update then lets visible invaders fire and detects a cleared round, and Draw renders whatever
 * the current state shows. The pause menu wired up in CreateMenus switches states and pauses or
 * resumes the engine.
 */
using System.Collections.Generic;
using MelvoTra.Games;
using MelvoTra.Games.Audio;
using MelvoTra.Games.Drawables;
using MelvoTra.Games.Menus;
using MelvoTra.Games.Inputs;

namespace InvadersFromSpace
{
	/// <summary>
	/// Main Program for Invaders From Space
	/// </summary>
	public class Game : IGame
	{
		/// <summary>
		/// Decides what CheckForInputs accepts, what Update simulates and what Draw renders; only
		/// Active runs the invader logic.
		/// </summary>
		private enum GameStates
		{
			StartUp,
			Active,
			BetweenRounds,
			GameOver,
			Help,
			Credits
		}

		// Menu Constants
		const int INT_CONTINUE = 100;
		/// <summary>
		/// Together with INT_CONTINUE, these ids are given to AddMenu and matched in
		/// menuComponent_MenuSelected, so each must be distinct for the switch to route a
		/// selection.
		/// </summary>
		const int INT_DIAGNOSTICS = 101;
		const int INT_RESTART = 102;
		const int INT_HELP = 103;
		const int INT_CREDITS = 104;
		const int INT_EXIT = 999;

		// Game Constants
		const int INT_CONCURRENT_BULLETS = 3;
		const int INT_INVADER_TOP = 100; // measured in pixels from top.
		const int INT_INVADER_ROWS = 3;  // Total number in rows across
		/// <summary>
		/// Rows times columns gives 24 invaders, and ResetEnemies indexes the invader list with
		/// exactly this grid.
		/// </summary>
		const int INT_INVADER_COLUMNS = 8;  // Total number in columns down
		/// <summary>
		/// Vertical gap between rows: row r sits at y = 100 + 20r, so the three rows are at 100,
		/// 120 and 140.
		/// </summary>
		const int INT_INVADER_SPACING = 20;

		/// <summary>
		/// These are force magnitudes handed to the physics manager, except INT_SHIP_MOVEMENT,
		/// which is the offset passed to Move while an arrow key is held.
		/// </summary>
		const int INT_ENEMY_BULLET_SPEED = 40;
		const int INT_SHIP_MOVEMENT = 8;
		const int INT_ENEMY_SPEED = 25;
		const int INT_SHIP_BULLET_SPEED = 100;

		#region Private Members
		ISpriteFont _titleFont; // Used to draw the game fonts

		/// <summary>
		/// An invisible bullet counts as free, and Update reuses it for the next invader shot.
		/// </summary>
		List<ISpriteImage> _enemyBullets; // Holds the enemies fire bullets
		GameStates _gameState;

		/// <summary>
		/// Gains 20 per invader hit and is set back to 0 on start and on Restart.
		/// </summary>
		int _score;
		/// <summary>
		/// Only the constructor sets this to 1; Update increments it each time every invader is
		/// hidden.
		/// </summary>
		int _round;

		IMenuComponent _mainMenu;
		/// <summary>
		/// Kept so the diagnostics item's label can be flipped after each toggle.
		/// </summary>
		IMenu _diagnostics;

		ISpriteImage _ship;
		/// <summary>
		/// The ship's only shot; a zero Force means it is resting on the ship and may be launched.
		/// </summary>
		ISpriteImage _bullet;
		ISpriteImage _splashImage;

		IGameAudio _bulletLaunch;
		IGameAudio _explosion;

		/// <summary>
		/// Filled row by row, so invader (row, column) is at index row * 8 + column.
		/// </summary>
		List<ISpriteImage> _invaders;

		/// <summary>
		/// Key snapshot from the previous CheckForInputs call, used by WasPressed to tell a new
		/// press from a held key.
		/// </summary>
		IInputManager _lastState;
		#endregion

		#region Public Members
		/// <summary>
		/// Access to the Engines Methods
		/// </summary>
		public IGameEngine Engine { get; set; }
		#endregion

		#region Constructor
		/// <summary>
		/// Invaders From Space Contructor
		/// </summary>
		public Game(IGameEngine engine)
		{
			// save control back to engine
			Engine = engine;

			// Change location of app content.
			Engine.ContentManager.ContentLocation = "Content";

			// Change diagnostic color
			Engine.DiagnosticsFontColor = Color.Yellow;

			Engine.Display.BackgroundColor = Color.Black;

			_titleFont = Engine.AssetFactory.CreateFont();
			_titleFont.Name = "Arial";
			_titleFont.Size = 24;
			_titleFont.Bold = true;

			_score = 0;
			_round = 1;
			_invaders = new List<ISpriteImage>();
			_enemyBullets = new List<ISpriteImage>();

			_gameState = GameStates.StartUp;
		}
		#endregion

		/// <summary>
		/// Passes Control of Execution back to the engine.
		/// Initialization Completed.
		/// </summary>
		#region IGame Members
		public void Initialize()
		{
		}

		public void StartGame()
		{
		}

		/// <summary>
		/// Pausing here stops the physics manager from moving sprites until the player presses
		/// Enter or touches the screen in StartUp.
		/// </summary>
		public void BeginRun()
		{
			_gameState = GameStates.StartUp;
			Engine.Pause();
		}

		/// <summary>
		/// Creates main application menus.
		/// </summary>
		public void CreateMenus()
		{
			// Create Main Menu
			_mainMenu = Engine.MenuManager.Create("Main Menu");

			//--- Subscribe to self for following ---
			_mainMenu.MenuSelected += menuComponent_MenuSelected;

			//-------------------------
			// Add Appliction Specific Menus
			//-------------------------
			// Resume
			_mainMenu.AddMenu("Continue", INT_CONTINUE);

			// Restart
			_mainMenu.AddMenu("Restart", INT_RESTART);

			// Diagnostics On/Off
			_diagnostics = _mainMenu.AddMenu("Turn On Diagnostics", INT_DIAGNOSTICS);

			// Credits
			_mainMenu.AddMenu("Credits", INT_CREDITS);

			// Help
			_mainMenu.AddMenu("Help", INT_HELP);

			// Exit
			_mainMenu.AddMenu("Exit", INT_EXIT);

			//-------------------------
			// End Appliction Specific Menus
			//-------------------------

			// Register menu with engine to manage its updating and drawing
			Engine.RegisterComponent(_mainMenu);

		}

		/// <summary>
		/// Main Menu (Pause Menu) Selected
		/// </summary>
		void menuComponent_MenuSelected(object sender, SelectedMenuEventArgs e)
		{
			// Determine which menu was selected
			switch (e.SelectedMenu.MenuId)
			{
				// Restart re-forms the grid, clears the score and resumes play; the round counter
				// is left as it is.
				case INT_RESTART:
					ResetEnemies();
					_mainMenu.Hide();
					Engine.Resume();
					_score = 0;
					_gameState = GameStates.Active;
					break;
				case INT_HELP:
					_gameState = GameStates.Help;
					_mainMenu.Hide();
					break;
				case INT_CREDITS:
					_gameState = GameStates.Credits;
					_mainMenu.Hide();
					break;
				// Continue resumes without changing _gameState, so play carries on from the state
				// that was active.
				case INT_CONTINUE:
					Engine.Resume();
					_mainMenu.Hide();
					break;
				// The label is chosen from the new value, so after turning diagnostics on the item
				// offers to turn them off.
				case INT_DIAGNOSTICS:
					_mainMenu.Hide();
					Engine.EnableDiagnostics = !Engine.EnableDiagnostics;
					_diagnostics.Text = Engine.EnableDiagnostics ? "Turn Off Diagnostics" : "Turn On Diagnostics";
					Engine.Resume();
					break;
				case INT_EXIT:
					Engine.Exit();
					break;
			}
		}

		/// <summary>
		/// Returns the round to its starting layout: enemy bullets are hidden, which frees them in
		/// the pool, then every invader is put back in its grid slot, made visible and given its
		/// sideways force again.
		/// </summary>
		private void ResetEnemies()
		{
			foreach (var enemyBullet in _enemyBullets)
			{
				enemyBullet.IsVisible = false;
				enemyBullet.Position = new PointF(0, 0);
			}
			// Add/Configure Invaders
			for (int row = 0; row < INT_INVADER_ROWS; row++)
			{
				for (int column = 0; column < INT_INVADER_COLUMNS; column++)
				{
					// Needs LoadInvaders to have run first; with an empty list this index throws.
					ISpriteImage invader = _invaders[row * INT_INVADER_COLUMNS + column];
					invader.CollisionList.Clear();
					// For example, with a 16-pixel-wide invader, column 2 of row 1 lands at x = 15
					// + 2 * 20 = 55 and y = 100 + 20 = 120.
					invader.Position = new PointF((15 + (column * (invader.Size.Width + 4))), (INT_INVADER_TOP + (INT_INVADER_SPACING * row)));
					invader.IsVisible = true;
					invader.Force = new Vector2(INT_ENEMY_SPEED, 0);
				}
			}
		}

		/// <summary>
		/// Creates one bullet per invader row, so at most three enemy shots can be in flight at
		/// once; they can only collide with Category2, the ship's category.
		/// </summary>
		private void LoadEnemyBullets()
		{
			// Add Enemy Bullets
			for (int row = 0; row < INT_INVADER_ROWS; row++)
			{
				ISpriteImage enemyBullet = Engine.ContentManager.LoadImage("EnemyBullet.png");
				enemyBullet.IsVisible = false;
				enemyBullet.Collision += enemyBulletCollide;
				enemyBullet.CanCollidesWithList.Add(CollisionCategory.Category2);
				_enemyBullets.Add(enemyBullet);
				Engine.PhysicsManager.Add(enemyBullet);
				Engine.CollisionManager.Add(enemyBullet);
			}
		}
		/// <summary>
		/// Invaders get Category1, the only category the ship's bullet can collide with.
		/// </summary>
		private void LoadInvaders()
		{
			// Load Invaders
			for (int row = 0; row < INT_INVADER_ROWS; row++)
			{
				for (int column = 0; column < INT_INVADER_COLUMNS; column++)
				{
					ISpriteImage invader = Engine.ContentManager.LoadImage("Invader1.png");
					invader.Position = new PointF((15 + (column * (invader.Size.Width + 4))), (INT_INVADER_TOP + (INT_INVADER_SPACING * row)));
					invader.Force = new Vector2(INT_ENEMY_SPEED, 0);
					invader.CollisionCategory = CollisionCategory.Category1;
					_invaders.Add(invader);
					Engine.CollisionManager.Add(invader);
					Engine.PhysicsManager.Add(invader);
				}
			}
		}
		/// <summary>
		/// The upward force gives the bullet a nonzero Force, which blocks further launches and
		/// stops the bullet following the ship until it is reset.
		/// </summary>
		private void LaunchBullet()
		{
			// The ship's centre is shipHeight / 2 + 8 above the bottom edge, so this puts the
			// bullet's centre half its height above the ship's top. For example, a display height
			// of 320, ship height of 16 and bullet height of 8 give y = 320 - (16 + 8 + 4) = 292.
			_bullet.Position = new PointF(_ship.Position.X, Engine.Display.Size.Height - (_ship.Size.Height + 8 + _bullet.Size.Height / 2));
			_bullet.ApplyForce(new Vector2(0, -(INT_SHIP_BULLET_SPEED)));
			_bulletLaunch.Play();
			Engine.Vibrate(20);
		}
		/// <summary>
		/// Puts the bullet back above the ship and zeroes its force, which marks it ready to launch
		/// again.
		/// </summary>
		private void ResetBullet()
		{
			_bullet.Position = new PointF(_ship.Position.X, Engine.Display.Size.Height - (_ship.Size.Height + 8 + _bullet.Size.Height / 2));
			_bullet.Force = Vector2.Zero;
		}
		private void LoadShip()
		{
			// Load Ship
			_ship = Engine.ContentManager.LoadImage("Ship.png");
			// Category2 makes the ship a target for enemy bullets.
			_ship.CollisionCategory = CollisionCategory.Category2;

			// Position slightly above bottom of screen.
			_ship.Position = new PointF(Engine.Display.Size.Width / 2, Engine.Display.Size.Height - (_ship.Size.Height / 2 + 8));
			Engine.CollisionManager.Add(_ship);

			_bullet = Engine.ContentManager.LoadImage("Bullet.png");
			_bullet.Position = new PointF(_ship.Position.X, Engine.Display.Size.Height - (_ship.Size.Height + 8 + _bullet.Size.Height / 2));
			_bullet.Collision += shipBulletCollide;
			// Limiting the bullet to Category1 means it reacts only to invaders.
			_bullet.CanCollidesWithList.Add(CollisionCategory.Category1);
			Engine.CollisionManager.Add(_bullet);
			Engine.PhysicsManager.Add(_bullet);
		}

		/// <summary>
		/// Loads Content required for Invaders From Space
		/// </summary>
		public void LoadContent()
		{
			_splashImage = Engine.ContentManager.LoadImage("Splash.png");
			_splashImage.Position = new PointF(120, 160);

			// The ship is loaded before the enemy bullets and invaders, and its position is used
			// to place the bullet.
			LoadShip();

			LoadEnemyBullets();

			LoadInvaders();

			_bulletLaunch = Engine.ContentManager.LoadAudio("blip.wav");
			_explosion = Engine.ContentManager.LoadAudio("Explosion.wav");
		}

		/// <summary>
		/// A ScreenMinimumHeight event hides the bullet, which returns it to the pool. A collision,
		/// which can only be with the ship's category, ends the game and pauses the engine.
		/// </summary>
		private void enemyBulletCollide(object sender, CollisionEventArgs e)
		{
			var bullet = sender as ISprite;
			switch (e.CollisionType)
			{
				case CollisionEventArgs.CollisionTypes.ScreenMinimumHeight:
					bullet.IsVisible = false;
					break;
				case CollisionEventArgs.CollisionTypes.Collision:
					_gameState = GameStates.GameOver;
					Engine.Pause();
					break;
			}
		}


		/// <summary>
		/// When the bullet hits an invader, the bullet is reset, and the invader is hidden and
		/// stopped so Update and Draw skip it. Hitting the screen edge just readies the bullet for
		/// another launch.
		/// </summary>
		private void shipBulletCollide(object sender, CollisionEventArgs e)
		{
			switch (e.CollisionType)
			{
				// Bullet has parted
				case CollisionEventArgs.CollisionTypes.ScreenMinimumHeight:
					ResetBullet();
					_bullet.Position = new PointF(_ship.Position.X, Engine.Display.Size.Height - (_ship.Size.Height + 8 + _bullet.Size.Height / 2));
					_bullet.Force = Vector2.Zero;
					break;

				case CollisionEventArgs.CollisionTypes.Collision:
					ResetBullet();
					e.Sprite.IsVisible = false;
					e.Sprite.Force = Vector2.Zero;
					_score += 20;
					Engine.Vibrate(20);
					_explosion.Play();
					break;
			}

		}

		#endregion

		// Check For inputs depending on the state of the game.
		private void CheckForInputs()
		{
			// Input is read only for the current state, so Enter means start or resume in StartUp
			// and BetweenRounds, and fire in Active.
			switch (_gameState)
			{
				case GameStates.StartUp:
					// Starting play clears the score, lays out the grid and resumes the engine
					// paused by BeginRun.
					if (Engine.InputManager.WasPressed(_lastState, Keys.Enter) ||
						Engine.InputManager.WasScreenTouched(_lastState))
					{
						_score = 0;
						ResetEnemies();
						_gameState = GameStates.Active;
						Engine.Resume();
					}
					break;
				case GameStates.BetweenRounds:
					if (Engine.InputManager.WasPressed(_lastState, Keys.Enter) || 
						Engine.InputManager.WasScreenTouched(_lastState))
					{
						ResetEnemies();
						_gameState = GameStates.Active;
						Engine.Resume();
					}
					break;
				case GameStates.Active:

					// Escape pauses the engine and shows the menu from its reset position; the
					// state stays Active for when Continue is chosen.
					if (Engine.InputManager.WasPressed(_lastState, Keys.Esc))
					{
						Engine.Pause();
						_mainMenu.Reset();
						_mainMenu.Show();
					}
					// A held arrow moves the ship 8 pixels per repeat, and a resting bullet is
					// moved along with it so it launches from the ship's current x.
					if (Engine.InputManager.IsPressed(_lastState, Keys.Left, 20))
					{
						_ship.Move(new Vector2(-INT_SHIP_MOVEMENT, 0));
						// only move bullet if not in flight
						if (_bullet.Force == Vector2.Zero)
							_bullet.Position = new PointF(_ship.Position.X, _bullet.Position.Y);
					}
					if (Engine.InputManager.IsPressed(_lastState, Keys.Right, 20))
					{
						_ship.Move(new Vector2(INT_SHIP_MOVEMENT, 0));
						// only move bullet if not in flight
						if (_bullet.Force == Vector2.Zero)
							_bullet.Position = new PointF(_ship.Position.X, _bullet.Position.Y);
					}
					// Firing needs a fresh Enter press and a resting bullet, so only one ship shot
					// exists at a time.
					if (Engine.InputManager.WasPressed(_lastState, Keys.Enter) && _bullet.Force == Vector2.Zero)
					{
						LaunchBullet();
					}
					break;
				// These screens only wait for Escape, which brings back the main menu.
				case GameStates.GameOver:
				case GameStates.Help:
				case GameStates.Credits:
					if (Engine.InputManager.WasPressed(_lastState, Keys.Esc))
					{
						Engine.Pause();
						_mainMenu.Reset();
						_mainMenu.Show();
					}
					break;
			}

			// Saved after all checks so the next call's WasPressed compares against this frame's
			// keys.
			_lastState = Engine.InputManager.GetKeysState();
		}

		// Update the game
		#region IGame Members
		/// <summary>
		/// Invaders Update method checks for user input and current game status.
		/// </summary>
		public void Update(GameTime gameTime)
		{
			// Check For inputs depending on the state of the game.
			CheckForInputs();

			// Determine the game state and update game items.
			switch (_gameState)
			{
				case GameStates.StartUp:
					// do nothing until the player starts the game.
					break;

				case GameStates.Active:
					// Look for Next Action
					bool allDead = true;
					// Each visible invader rolls for a shot every frame; the shot takes the first
					// free bullet, and it is dropped when all pool bullets are in flight.
					foreach (var invader in _invaders)
					{
						if (invader.IsVisible)
						{
							allDead = false;
							// Determine enemy fire (1 in 10 chance)
							if (Engine.Randomizer.Next(10) == 2)
							{
								foreach (var enemyBullet in _enemyBullets)
								{
									if (!enemyBullet.IsVisible)
									{
										// Spawns the bullet just below the invader, its centre
										// offset by half of each sprite's height.
										enemyBullet.Position = new PointF(invader.Position.X, invader.Position.Y + invader.Size.Height / 2 + enemyBullet.Size.Height / 2);
										enemyBullet.Force = new Vector2(0, INT_ENEMY_BULLET_SPEED);
										enemyBullet.IsVisible = true;
										break;
									}
								}
							}
						}
					}
					// Once no invader is visible, the round number rises, the engine pauses and
					// BetweenRounds waits for Enter or a touch to re-form the grid.
					if (allDead)
					{
						_round++;
						Engine.Pause();
						_gameState = GameStates.BetweenRounds;
					}
					break;
			}
		}

		/// <summary>
		/// Invaders Draw Method
		/// </summary>
		public void Draw(GameTime gameTime)
		{
			// Determine the game state and update game items.
			switch (_gameState)
			{
				// The splash image is added each frame only while waiting for the first start.
				case GameStates.StartUp:
					Engine.Display.Add(_splashImage);
					break;
				case GameStates.Active:
					Engine.Display.DrawText(new PointF(2, 3), string.Format("Score {0}", _score), Engine.DefaultFont, Color.White);
					Engine.Display.DrawText(new PointF(120, 3), "Round " + _round, Engine.DefaultFont, Color.White);
					
					// The ship and its bullet are always drawn while active; invaders and enemy
					// bullets are drawn only while visible.
					Engine.Display.Add(_ship);
					Engine.Display.Add(_bullet);
					foreach (var invader in _invaders)
					{
						if (invader.IsVisible)
							Engine.Display.Add(invader);
					}
					foreach (var bullet in _enemyBullets)
					{
						if (bullet.IsVisible)
							Engine.Display.Add(bullet);
					}

					break;
				case GameStates.BetweenRounds:
					Engine.Display.DrawText(new PointF(30, 50), "Round " + _round, _titleFont, Color.Yellow);
					Engine.Display.DrawText(new PointF(40, 100), string.Format("Score {0}", _score), _titleFont, Color.White);
					break;
				// The score is left on screen at game over; the "Main Menu" hint refers to the
				// Escape key handled in CheckForInputs.
				case GameStates.GameOver:
					Engine.Display.DrawText(new PointF(40, 100), string.Format("Score {0}", _score), _titleFont, Color.White);
					Engine.Display.DrawText(new PointF(30, 50), "Game Over", _titleFont, Color.Yellow);
					Engine.Display.DrawText(new PointF(5, 300), "Main Menu", Engine.DefaultFont, Color.White);
					break;
				case GameStates.Help:
					// Help and Credits draw static text with the same title layout and the same
					// Escape hint as Game Over.
					Engine.Display.DrawText(new PointF(20, 3), "Invaders\r\nFrom Space", _titleFont, Color.Yellow);
					string help = "\r\nUser the left and right buttons\r\nof your thumb pad to move your\r\nship.\r\n\r\nUse the center button to \r\ndestroy the enemy.\r\n";
					Engine.Display.DrawText(new PointF(20, 110), help, Engine.DefaultFont, Color.White);
					Engine.Display.DrawText(new PointF(5, 300), "Main Menu", Engine.DefaultFont, Color.White);
					break;
				case GameStates.Credits:
					Engine.Display.DrawText(new PointF(10, 3), "Invaders\r\nFrom Space", _titleFont, Color.Yellow);
					string credits = "\r\nCreated By: Example Works\r\n   http://www.example-works.example\r\nProgramming: Jane Doe\r\n       aka @SampleDev\r\n\r\nBuilt with MelvoTra Game Engine\r\n";
					Engine.Display.DrawText(new PointF(20, 110), credits, Engine.DefaultFont, Color.White);
					Engine.Display.DrawText(new PointF(5, 300), "Main Menu", Engine.DefaultFont, Color.White);
					break;
			}
		}
		#endregion

		/// <summary>
		/// Returns true of if the game is ok to exist.
		/// </summary>
		/// <returns>Bool (True or False)</returns>
		public bool CanExit()
		{
			// Asks the engine to exit and always reports that exiting is allowed.
			Engine.Exit();
			return true;
		}

	}
}
