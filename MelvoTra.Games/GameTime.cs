using System;

namespace MelvoTra.Games
{
	/// <summary>
	/// This holds the time of the last update and the cumulative game time. TotalGameTime grows
	/// only through Update.
	/// </summary>
	public class GameTime
	{
		DateTime _start;
		DateTime _startUpdate;
		
        /// <summary>
        /// Amount of elapsed game time since the last update.
        /// </summary>
        public TimeSpan ElapsedGameTime { get; private set; }
        
        /// <summary>
        /// Amount of game time since the game started.
        /// </summary>
        public TimeSpan TotalGameTime { get; private set; }
		
		/// <summary>
		/// Construct a GameTime class
		/// </summary>
		/// <param name="elapsedGameTime">Time elapsed since last GameTime update</param>
		/// <param name="totalGameTime">Total Time that has passed in the game.</param>
		public GameTime(TimeSpan elapsedGameTime, TimeSpan totalGameTime)
		{
			this.ElapsedGameTime = elapsedGameTime;
			this.TotalGameTime = totalGameTime;
		}

		public GameTime()
		{
            // Both times start at zero, so the first Update alone sets the total.
            this.ElapsedGameTime = this.TotalGameTime = TimeSpan.Zero;
			this._start = DateTime.Now;
			this._startUpdate = DateTime.Now;
		}

		public GameTime Clone()
		{
			// The copy takes the start stamps and the elapsed and total times.
			return new GameTime(this.ElapsedGameTime, this.TotalGameTime)
			{
				_start = this._start,
				_startUpdate = this._startUpdate
			};
		}

		/// <summary>
		/// The ms value is the length of the last step in milliseconds. A 16.7 ms step sets
		/// ElapsedGameTime to that and adds it to TotalGameTime.
		/// </summary>
		public void Update(double ms)
		{
			this.ElapsedGameTime = TimeSpan.FromMilliseconds(ms);
			this.TotalGameTime += this.ElapsedGameTime;
		}
	}
}
