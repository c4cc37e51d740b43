/*
 * Draws real playing fields into bitmaps and checks both the grid, through GetPiece and the row
 * queries, and the pixels that pieces paint as they are added, moved, turned and cut by row
 * removal.
 */
using System.Drawing;
using Eldano.Fields;
using Xunit;

namespace Eldano.Tests
{
    public class FieldsTests
    {
        static PlayingField NewField(int width, int height, out Bitmap image)
        {
            // The 15 passed here must match the bitmap's scale and the factor in ColourAt.
            PlayingField field = new PlayingField(15, 6, width, height);
            image = new Bitmap(width * 15, height * 15);
            field.GraphicsContext = Graphics.FromImage(image);
            field.Paint();
            return field;
        }

        static int ColourAt(Bitmap image, int left, int top)
        {
            // Samples a cell's centre pixel, away from the outlines drawn along a piece's edge.
            return image.GetPixel(left * 15 + 7, top * 15 + 7).ToArgb();
        }

        [Fact]
        public void PiecePaintsItsColourOnItsBlocksAndWhiteElsewhere()
        {
            Bitmap image;
            PlayingField field = NewField(3, 3, out image);
            Piece piece = new Piece(field, Color.Blue);
            piece.AddBlock(0, 0);
            piece.AddBlock(1, 0);
            piece.AddBlock(0, 1);

            Assert.Equal(Color.Blue.ToArgb(), ColourAt(image, 0, 0));
            Assert.Equal(Color.Blue.ToArgb(), ColourAt(image, 1, 0));
            Assert.Equal(Color.Blue.ToArgb(), ColourAt(image, 0, 1));
            Assert.Equal(Color.White.ToArgb(), ColourAt(image, 1, 1));
            // The outline along the edge is a darker shade, not the colour itself.
            Color edge = image.GetPixel(0, 7);
            // Pixel column 0 is Paint's outline level 0. There each component is scaled by
            // shadingSize over twice shadingSize, so blue's 255 becomes 127.
            Assert.True(edge.B > 0 && edge.B < 255);
            // No outline runs between two blocks of the piece.
            Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(15, 7).ToArgb());

            // Place releases every block before taking the new cells, so (0,0) turns white while
            // (1,0) stays blue.
            Assert.True(piece.Move(Direction.Right));
            Assert.Equal(Color.White.ToArgb(), ColourAt(image, 0, 0));
            Assert.Equal(Color.Blue.ToArgb(), ColourAt(image, 2, 0));
        }

        [Fact]
        public void MovesAndTurnsStopAtTheEdgesAndAtOtherPieces()
        {
            Bitmap image;
            PlayingField field = NewField(3, 4, out image);
            Piece wall = new Piece(field, Color.Red);
            wall.AddBlock(2, 0);
            Piece bar = new Piece(field, Color.Blue);
            bar.AddBlock(0, 1);
            bar.AddBlock(1, 1);

            Assert.False(bar.Move(Direction.Left));
            Assert.True(bar.Move(Direction.Right));
            // After one step the bar fills (1,1) and (2,1), and another step right would leave the
            // three-column field.
            Assert.False(bar.Move(Direction.Right));
            Assert.False(bar.MoveMaximal(Direction.Right));

            // Downward is toward row 0, where the wall blocks column 2.
            Assert.False(bar.Move(Direction.Downward));
            Assert.True(bar.MoveMaximal(Direction.Up));
            Assert.Same(bar, field.GetPiece(1, 3));

            // Turning a lying bar at the top row would leave the field.
            bar.Rotate();
            Assert.Same(bar, field.GetPiece(2, 3));
            Assert.True(bar.Move(Direction.Downward));
            // At row 2 the box has minLeft 1 and minTop = maxTop = 2, so (1,2) and (2,2) map to
            // (1+2-2, 2+1-1) = (1,2) and (1,3). Before the move, the same turn would have reached
            // row 4.
            bar.Rotate();
            Assert.Same(bar, field.GetPiece(1, 2));
            Assert.Same(bar, field.GetPiece(1, 3));
            Assert.Null(field.GetPiece(2, 2));

            // A quarter turn, not a mirror image.
            Piece corner = new Piece(field, Color.Yellow);
            corner.AddBlock(0, 0);
            corner.AddBlock(1, 0);
            corner.AddBlock(0, 1);
            // The cells (0,0), (1,0) and (0,1) map to (1,0), (1,1) and (0,0), while swapping rows
            // and columns would leave them unchanged.
            corner.Rotate();
            Assert.Same(corner, field.GetPiece(1, 1));
            Assert.Null(field.GetPiece(0, 1));
        }

        [Fact]
        public void RemovingRowsSplitsAPieceAndDropsEmptyPieces()
        {
            Bitmap image;
            PlayingField field = NewField(2, 3, out image);
            Piece column = new Piece(field, Color.Yellow);
            column.AddBlock(0, 0);
            column.AddBlock(0, 1);
            column.AddBlock(0, 2);
            Piece single = new Piece(field, Color.Red);
            single.AddBlock(1, 1);
            Assert.True(field.IsRowFull(1));

            // Row 1 is listed twice. The column still holds rows 0 and 2 afterwards, so nothing
            // shifts, and the emptied single piece leaves the field.
            field.RemoveRows(new int[] { 1, 1 });

            Assert.True(field.IsRowEmpty(1));
            Assert.Same(column, Assert.Single(field.Pieces));
            Assert.Same(column, field.GetPiece(0, 0));
            Assert.Same(column, field.GetPiece(0, 2));
            Assert.Equal(Color.White.ToArgb(), ColourAt(image, 0, 1));
            Assert.Equal(Color.White.ToArgb(), ColourAt(image, 1, 1));
            // The remaining part of the column is repainted after its middle block is released.
            Assert.Equal(Color.Yellow.ToArgb(), ColourAt(image, 0, 2));
        }
    }
}
