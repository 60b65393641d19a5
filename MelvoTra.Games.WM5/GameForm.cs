/*
 * Form that raises GameFormResize with null event arguments before its base resize handling, and
 * never paints its own background, leaving the screen to the game's rendering.
 */
using System;
using System.Windows.Forms;

namespace MelvoTra.Games.WM5
{
    internal class GameForm : Form
    {
        public event EventHandler GameFormResize;

        protected override void OnResize(EventArgs e)
        {
            if (GameFormResize != null)
                GameFormResize(this, null);

            base.OnResize(e);
        }
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            
        }
    }
}
