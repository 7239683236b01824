/*
 * Runs the game with the mouse-to-touch component added, so desktop clicks reach TouchPanel as
 * touches.
 */
using System;

namespace QueenAttack
{
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            using (var game = new Game1())
            {
                game.Components.Add(new MouseTouch(game));
                game.Run();
            }
        }
    }
}
