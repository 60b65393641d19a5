/*
 * Rate-limits a repeated key by remembering when it was last accepted. Ticks are milliseconds
 * since AbsoluteStart, a static set once for the type and shared by every instance. Debounce
 * accepts a press only when at least ms milliseconds have passed since Start, and restarts Start
 * when it does.
 */
using System;

namespace MelvoTra.Games.Inputs
{
    public class KeyPressInfo
    {
        public static DateTime AbsoluteStart = DateTime.Now;
        
        public uint GetTickCount()
        {
            return (uint)(DateTime.Now - AbsoluteStart).TotalMilliseconds;
        }        

        uint _start;
        Keys _key;

        public KeyPressInfo(Keys key)
        {
            Key = key;
            Start = 0;

        }

        public KeyPressInfo(Keys key, uint start)
        {
            Key = key;
            Start = start;
        }

        public KeyPressInfo Clone()
        {
            return new KeyPressInfo(Key, Start);
        }


        public Keys Key
        {
            get { return _key; }
            private set { _key = value;}

        }
        
        public uint Start
        {
            get { return _start; }
            set { _start = value; }
        }


        public bool Debounce(int ms)
        {
            uint now = GetTickCount();
            uint elapsed = now - Start;

            // Example: Start 1000 and ms 250 reject at tick 1200 and accept at 1300. If Start is
            // later than now, the unsigned subtraction wraps to a huge value and the press is
            // accepted.
            if (elapsed < ms)
                return false;


            Start = GetTickCount();

            return true;
        }
    }
}
