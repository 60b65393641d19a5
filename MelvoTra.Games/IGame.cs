using MelvoTra.Games.Audio;

namespace MelvoTra.Games
{
    /// <summary>
    /// This interface defines the methods for a game object.
    /// </summary>
    /// <seealso cref="IGameEngine"/>
    public interface IGame
    {
        /// <summary>
        /// Called when the game is being initialized. 
        /// </summary>
        void Initialize();


        /// <summary>
        /// Called before the game loop starts running.
        /// </summary>
        void BeginRun();
        /// <summary>
        /// Called to allow creation of a games menus.
        /// </summary>
        void CreateMenus();


        /// <summary>
        /// Called when the game should load its content. 
        /// </summary>
        void LoadContent();



        /// <summary>
        /// Called when the game state should be updated.
        /// </summary>
        /// <param name="gameTime">An instance of the GameTime class containing timing information.</param>
        /// <seealso cref="IGameEngine"/>
        /// <seealso cref="GameTime"/>
        void Update(GameTime gameTime);

        /// <summary>
        /// Called when the game display should be updated.
        /// </summary>
        /// <param name="gameTime">An instance of a GameTime object containing timing information.</param>
        /// <seealso cref="IGameEngine"/>
        /// <seealso cref="GameTime"/>
        void Draw(GameTime gameTime);


        /// <summary>
        /// Called when the game is asked whether it may exit.
        /// </summary>
        /// <returns>
        /// If true is returned the game will exit, if false is returned the game will remain running.
        /// </returns>
        /// <seealso cref="IGameEngine"/>
        bool CanExit();

        /// <summary>
        /// Gets or sets the IGameEngine instance responsible for managing the game.
        /// </summary>
        /// <value>An instance of a class that implements IGameEngine</value>
        /// <seealso cref="IGameEngine"/>
        IGameEngine Engine { get; set; }
    }
}
