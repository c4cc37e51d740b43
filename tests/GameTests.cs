using System.Drawing;
using System.Windows.Forms;
using Eldano.Core;
using Eldano.Fields;
using Xunit;

namespace Eldano.Tests
{
    public class GameTests
    {
        [Fact]
        public void PieceFallsMovesTurnsClearsARowAndTheGameEnds()
        {
            Settings.LoadSettings(TestFiles.NewPath());
            // A field two wide and two high, whose only piece is an upright domino.
            ConfigurationFile config = ConfigurationFile.LoadConfigurationFile(TestFiles.Write("2\n2\n*\n*\n"));
            Bitmap topImage = new Bitmap(30, 60), bottomImage = new Bitmap(30, 60);
            int? finalScore = null;

            Game game = new Game(config, new Timer(), 1, 0, (sender, e) =>
            {
                ((Game)sender).TopField.GraphicsContext = Graphics.FromImage(topImage);
                ((Game)sender).BottomField.GraphicsContext = Graphics.FromImage(bottomImage);
            });
            game.GameOver += score => finalScore = score;
            PlayingField top = game.TopField;

            // Spawned at rows 2 and 3 above the field, it has fallen one row.
            Assert.Equal(FieldTypes.TopField, game.ActiveField);
            Piece piece = top.GetPiece(0, 1);
            Assert.NotNull(piece);
            Assert.Same(piece, top.GetPiece(0, 2));
            Assert.Null(top.GetPiece(0, 3));

            game.ProcessKey(Keys.Right);
            Assert.Same(piece, top.GetPiece(1, 1));
            Assert.Null(top.GetPiece(0, 1));
            game.ProcessKey(Keys.Left);

            game.ProcessKey(Keys.ShiftKey);
            Assert.Same(piece, top.GetPiece(0, 1));
            Assert.Same(piece, top.GetPiece(1, 1));
            Assert.True(top.IsRowFull(1));
            Assert.Equal(piece.Color.ToArgb(), topImage.GetPixel(22, 22).ToArgb());

            game.TimerTick();
            Assert.True(top.IsRowFull(0));
            Assert.True(top.IsRowEmpty(1));

            // The piece settles and its one-colour row scores 10 x level 1 x (4 - 1).
            game.TimerTick();
            Assert.True(top.IsRowEmpty(0));
            Assert.Empty(top.Pieces);
            Assert.Equal(30, game.Score);
            Assert.Equal(Color.White.ToArgb(), topImage.GetPixel(7, 7).ToArgb());

            game.TimerTick();
            Assert.Equal(FieldTypes.BottomField, game.ActiveField);
            Assert.NotNull(game.BottomField.GetPiece(0, 1));

            // Upright dominoes never fill a row, so both fields fill up to their spawn rows.
            for (int i = 0; i < 20 && finalScore == null; i++)
                game.TimerTick();
            Assert.Equal(30, finalScore);
            Assert.True(game.Paused);
        }
    }
}
