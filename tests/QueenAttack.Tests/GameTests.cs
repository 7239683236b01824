/*
 * Tests drive the real game only through MouseTouch.Touch and judge it only by pixel colours.
 * Start runs a first frame so a back buffer is captured, Tap spreads a press and a release over
 * frames, and each assertion samples a square centre or the reset point.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

namespace QueenAttack.Tests
{
    // The real Game1, joined to the touch stand-in as Program joins it; the screen is read back after each Draw.
    public class GameTests
    {
        // The placeholder art's colours (src/Content).
        static readonly Color Light = new Color(240, 217, 181), Dark = new Color(120, 72, 40),
            Safe = new Color(0, 160, 0), Attacked = new Color(200, 0, 0), ResetButton = new Color(0, 0, 220);
        /// <summary>
        /// Sampled for the reset button: black while fewer than eight queens stand, ResetButton
        /// once eight do.
        /// </summary>
        static readonly Point ResetCentre = new Point(148, 313);

        /// <summary>
        /// Copies the back buffer after every Draw, so At reads what the latest frame showed.
        /// </summary>
        class Screen : Game1
        {
            public Color[] Pixels;

            protected override void Draw(GameTime gameTime)
            {
                base.Draw(gameTime);
                Pixels = new Color[GraphicsDevice.PresentationParameters.BackBufferWidth *
                                   GraphicsDevice.PresentationParameters.BackBufferHeight];
                GraphicsDevice.GetBackBufferData(Pixels);
            }

            /// <summary>
            /// Row-major index: with back-buffer width W, Square(2, 1) = (18, 55) reads Pixels[55 *
            /// W + 18].
            /// </summary>
            public Color At(Point p) => Pixels[p.Y * GraphicsDevice.PresentationParameters.BackBufferWidth + p.X];
        }

        static Screen Start()
        {
            var game = new Screen();
            game.Components.Add(new MouseTouch(game));
            // This frame's Draw fills Pixels before any At is called.
            game.RunOneFrame();
            return game;
        }

        // The centre of square (r, c), both counted from 1 as Game1 does; squares are 37 px.
        static Point Square(int r, int c) => new Point(37 * (c - 1) + 18, 37 * (r - 1) + 18);

        static void Tap(Screen game, Point p)
        {
            // Press and release land in separate frames so Update sees two touch states; the third
            // frame's Draw supplies the pixels read next.
            MouseTouch.Touch(TouchLocationState.Pressed, p.ToVector2());
            game.RunOneFrame();
            MouseTouch.Touch(TouchLocationState.Released, p.ToVector2());
            game.RunOneFrame();
            game.RunOneFrame();
        }

        static void TapAll(Screen game, params (int r, int c)[] squares)
        {
            // For example (4, 1) becomes a tap at pixel (18, 129).
            foreach (var (r, c) in squares)
                Tap(game, Square(r, c));
        }

        /// <summary>
        /// All on row 1, so they attack one another, yet they still count as eight placements.
        /// </summary>
        static readonly (int, int)[] EightQueens = { (1, 1), (1, 2), (1, 3), (1, 4), (1, 5), (1, 6), (1, 7), (1, 8) };

        [Fact]
        public void StartShowsTheBoardWithALightTopLeftSquare()
        {
            using var game = Start();
            Assert.Equal(Light, game.At(Square(1, 1)));
            Assert.Equal(Dark, game.At(Square(1, 2)));
            Assert.Equal(Dark, game.At(Square(2, 1)));
            Assert.Equal(Light, game.At(Square(8, 8)));
            Assert.Equal(Color.Black, game.At(ResetCentre));
        }

        [Fact]
        public void AQueenAttackedByAnEarlierOneAlongARowColumnOrDiagonalIsSad()
        {
            using var game = Start();
            // Order matters: each later queen but the last shares a line with (4, 4); (3, 8)
            // shares none with any of the five before it.
            TapAll(game, (4, 4), (4, 1), (8, 4), (7, 7), (2, 6), (3, 8));
            Assert.Equal(Safe, game.At(Square(4, 4)));      // first, and attacked only by later queens
            Assert.Equal(Attacked, game.At(Square(4, 1)));  // row
            Assert.Equal(Attacked, game.At(Square(8, 4)));  // column
            Assert.Equal(Attacked, game.At(Square(7, 7)));  // diagonal
            Assert.Equal(Attacked, game.At(Square(2, 6)));  // other diagonal
            Assert.Equal(Safe, game.At(Square(3, 8)));      // attacked by none
        }

        [Fact]
        public void ATapOnAnOccupiedSquareOrANinthTapPlacesNothing()
        {
            using var game = Start();
            // The repeated (1, 1) is refused, so eight taps place seven queens.
            TapAll(game, (1, 1), (1, 1), (1, 2), (1, 3), (1, 4), (1, 5), (1, 6), (1, 7));
            Assert.Equal(Color.Black, game.At(ResetCentre)); // seven queens stand, not eight
            // (1, 8) is the eighth queen; (8, 8) is a ninth tap and stays empty.
            TapAll(game, (1, 8), (8, 8));
            Assert.Equal(ResetButton, game.At(ResetCentre));
            Assert.Equal(Light, game.At(Square(8, 8)));
        }

        [Fact]
        public void ResetButtonShowsAfterEightAndATapOnItClearsTheBoard()
        {
            using var game = Start();
            TapAll(game, EightQueens);
            Assert.Equal(ResetButton, game.At(ResetCentre));
            Tap(game, ResetCentre);
            Assert.Equal(Color.Black, game.At(ResetCentre));
            Assert.Equal(Light, game.At(Square(1, 1)));
            Assert.Equal(Dark, game.At(Square(1, 8)));
            // A lone queen on row 1 is safe again, so the reset also removed the queens that
            // attacked that row.
            TapAll(game, (1, 8));
            Assert.Equal(Safe, game.At(Square(1, 8)));
        }
    }
}
