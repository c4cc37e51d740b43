using System;
using System.Collections.Generic;
using System.Drawing;


namespace Eldano.Fields
{
    ///<summary>
    ///Represents the playing field of the game.
    ///</summary>
    public class PlayingField
    {

#region Fields

        ///<summary>
        ///A list of the playing pieces in this field.
        ///</summary>
        private LinkedList<Piece> pieces;
        ///<summary>
        ///The size of the drawing of one block in the pieces that are
        ///added to this playing field.
        ///</summary>
        private int blockSize;
        ///<summary>
        ///Shading size of the blocks of the pieces that are
        ///added to this playing field.
        ///</summary>
        private int shadingSize;
        ///<summary>
        ///Drawing surface for this field.
        ///</summary>
        private Graphics graphics;

        ///<summary>
        ///Represents the block in this playing field's grid in the
        ///given coordinates.
        ///</summary>
        private Block[,] grid;
        ///<summary>
        ///Represents a number of items in each row of this grid of
        ///corresponding indexes.
        ///</summary>
        private int[] rowItemCount;

        ///<summary>
        ///The width of this field.
        ///</summary>
        private int width;
        ///<summary>
        ///The height of this field.
        ///</summary>
        private int height;

#endregion Fields

#region Properties

        ///<summary>
        ///Gets or sets a reference to the list of pieces
        ///that are added to this playing field.
        ///</summary>
        ///<value>A reference to a linked list of Piece instances representing
        ///the list of pieces added to this field.</value>
        public LinkedList<Piece> Pieces
        {
            get
            {
                return this.pieces;
            }
            set
            {
                this.pieces = value;
            }
        }

        ///<summary>
        ///Gets or sets the size of the drawing of one block in the pieces
        ///that are added to this playing field.
        ///</summary>
        ///<value>An integer value for the block size of the pieces that
        ///are added to the field.</value>
        public int BlockSize
        {
            get
            {
                return this.blockSize;
            }
            set
            {
                // The field's size is stored before the loop so each piece gets the new block size
                // along with the current shading size.
                this.blockSize = value;
                foreach (Piece piece in pieces)
                    piece.SetPaintingSizes(this.blockSize, this.shadingSize);
                    //This adjusts the block and shading sizes in each field member already painted on this field.
            }
        }

        ///<summary>
        ///Gets or sets the size of the shading in the ones running through
        ///the drawing of a piece added to this field.
        ///</summary>
        ///<value>An integer value for the shading size of the pieces that
        ///are added to the field.</value>
        public int ShadingSize
        {
            get
            {
                return this.shadingSize;
            }
            set
            {
                // The shading size is stored before the loop for the same reason, and the list of
                // pieces must not be null here.
                this.shadingSize = value;
                foreach (Piece piece in pieces)
                    piece.SetPaintingSizes(this.blockSize, this.shadingSize);
                    //This adjusts the block and shading sizes in each field member already painted on this field.
            }
        }

        ///<summary>
        ///Gets or sets a drawing surface for this playing field.
        ///</summary>
        ///<value>A reference to a Graphics instance in to which
        ///the field should draw.</value>
        public Graphics GraphicsContext
        {
            internal get
            {
                return this.graphics;
            }
            set
            {
                this.graphics = value;
            }
        }

        ///<summary>
        ///Represents the block in this playing field's grid in the
        ///given coordinates.
        ///</summary>
        ///<value>The array of Block instances that constitute the
        ///grid of this field.</value>
        internal Block[,] Grid
        {
            get
            {
                return this.grid;
            }
            set
            {
                this.grid = value;
            }
        }
        ///<summary>
        ///Represents a number in each row of this grid of
        ///corresponding indexes.
        ///</summary>
        ///<value>The array of integers that represents the number of
        ///items stored in each row of this field's grid.</value>
        internal int[] RowItemCount
        {
            get
            {
                return this.rowItemCount;
            }
            set
            {
                this.rowItemCount = value;
            }
        }
        ///<summary>
        ///Gets the width of the field.
        ///</summary>
        ///<value>The width of this field.</value>
        internal int Width
        {
            get
            {
                return this.width;
            }
        }
        ///<summary>
        ///Gets the height of the field.
        ///</summary>
        ///<value>The height of this field.</value>
        internal int Height
        {
            get
            {
                return this.height;
            }
        }

#endregion Properties

#region Constructors

        ///<summary>
        ///Creates a playing field with the given block and shading sizes, width and height.
        ///</summary>
        public PlayingField(int blockSize, int shadingSize, int width, int height)
        {

            this.pieces = new LinkedList<Piece>();

            this.blockSize = blockSize;
            this.shadingSize = shadingSize;

            // The grid is indexed as [left, top], column first. rowItemCount is indexed by row, so
            // its length is the height.
            this.width = width;
            this.height = height;

            //Reserve memory for the grid.
            this.grid = new Block[width, height];
            for (int left = 0; left < width; ++left)
                for (int top = 0; top < height; ++top)
                    grid[left, top] = null;

            //Set the number of items in each row to zero.
            this.rowItemCount = new int[height];
            for (int i = 0; i < height; ++i)
                rowItemCount[i] = 0;

        }

#endregion Constructors

#region Methods

        ///<summary>
        ///Paints the items that are added to this playing field with its graphics context.
        ///</summary>
        public void Paint()
        {
            //Clear the drawing surface.
            Region emptyRegion = new Region();
            // An infinite region covers the whole surface whatever its size. The graphics context
            // must be set before painting, because the constructor leaves it null.
            emptyRegion.MakeInfinite();
            graphics.FillRegion(System.Drawing.Brushes.White, emptyRegion);
            emptyRegion.Dispose();

            // Pieces are painted in list order, so a later piece is drawn over an earlier one.
            foreach (Piece p in pieces)
                p.Paint(this.graphics);
        }

        ///<summary>
        ///Removes rows from this field, by calling RemoveBlocks on the present pieces, passing that each block is
        ///in the rows that are being removed.
        ///</summary>
        public void RemoveRows(int[] rows)
        {
            int affectedPieces = 0;
            // Each cell can bring in at most one new piece, so width times the row count is enough
            // slots: two rows in a field 10 wide give 20.
            Piece[] piecesBeingRemoved = new Piece[width * rows.Length]; //Array for pieces being removed.
            List<Block>[] removedBlocks = new List<Block>[width * rows.Length]; //Blocks removed from the piece at index.

            // Every cell in the listed rows must hold a block, since a null cell throws here. Each
            // touched piece is marked -1 first, so tags left over from an earlier call are never
            // taken for slot indexes.
            foreach (int i in rows)
                for (int j = 0; j < width; ++j)
                grid[j, i].Piece.Tag = -1; //Set tags.

            Piece availablePiece;

            foreach (int i in rows)
                for (int j = 0; j < width; ++j)
                {
                    // Cells with no block give null and are skipped.
                    availablePiece = GetPiece(j, i);
                    if (availablePiece == null)
                        continue;
                    // A piece still tagged -1 is met for the first time. It takes the next free
                    // slot, and its tag becomes that slot's index.
                    if (availablePiece.Tag == -1)
                    {
                        availablePiece.Tag = affectedPieces;
                        removedBlocks[affectedPieces] = new List<Block>();
                        piecesBeingRemoved[affectedPieces++] = availablePiece;
                    }
                    // The tag picks the list that gathers this piece's blocks, so blocks of one
                    // piece that lie in several rows end up together. A row listed twice adds its
                    // blocks to the list twice.
                    removedBlocks[availablePiece.Tag].Add(grid[j, i]);
                }

            // RemoveBlocks runs once per affected piece, in the order the pieces were first met,
            // and gets all of that piece's cleared blocks at once.
            for (int j = 0; j < affectedPieces; ++j)
                piecesBeingRemoved[j].RemoveBlocks(removedBlocks[j]);
        }

        ///<summary>
        ///Determines whether a row <i>i</i> on the grid is full.
        ///</summary>
        ///<param name="i">The index of the row to check if full.</param>
        ///<return>True if the row is full, false if not.</return>
        public bool IsRowFull(int i)
        {
            // A row is full when its count equals the width. The index must be from 0 to height -
            // 1, or the array access throws.
            return this.rowItemCount[i] == this.width;
        }

        ///<summary>
        ///Determines whether a row <i>i</i> on the grid is empty.
        ///</summary>
        ///<param name="i">The index of the row to check if empty.</param>
        ///<return>True if the row is empty, false if not.</return>
        public bool IsRowEmpty(int i)
        {
            // Like IsRowFull, this relies only on the counts kept in rowItemCount, not on the
            // grid.
            return this.rowItemCount[i] == 0;
        }

        ///<summary>
        ///Retrieves a reference to the piece of a certain block,
        ///or null if the block at those left and top relative coordinates is
        ///outside of the grid or contains no data.
        ///</summary>
        ///<param name="left">The relative horizontal position of the requested block.</param>
        ///<param name="top">The relative vertical position of the rwquested block.</param>
        ///<return>A reference to a piece instance, or null if there are no pieces.</return>
        public Piece GetPiece(int left, int top)
        {
            // Coordinates outside the field give null instead of an index error, so callers can
            // probe past the edges.
            if (left < 0 || left >= width)
                return null;
            if (top < 0 || top >= height)
                return null;
            if (grid[left, top] == null)
                return null;
            return grid[left, top].Piece;
        }

#endregion Methods

    }

}
