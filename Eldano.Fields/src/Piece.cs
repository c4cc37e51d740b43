using System.Collections.Generic;
using System.Drawing;

namespace Eldano.Fields
{
    ///<summary>
    ///Represents a piece lying on a playing field. Every change it makes to the field is painted
    ///with the field's graphics context before the call returns.
    ///</summary>
    public class Piece : BasePiece<Block>
    {

#region Fields

        ///<summary>
        ///The playing field this piece lies on.
        ///</summary>
        private PlayingField field;
        ///<summary>
        ///A scratch value for the field's own use.
        ///</summary>
        private int tag;

#endregion Fields

#region Properties

        ///<summary>
        ///Gets or sets a scratch value for the field's own use.
        ///</summary>
        public int Tag
        {
            get
            {
                return this.tag;
            }
            set
            {
                this.tag = value;
            }
        }

#endregion Properties

#region Constructors

        ///<summary>
        ///Creates an empty piece of the given colour and adds it to the given field.
        ///</summary>
        public Piece(PlayingField field, Color color) : base(color)
        {
            this.field = field;
            field.Pieces.AddLast(this);
            SetPaintingSizes(field.BlockSize, field.ShadingSize);
        }

#endregion Constructors

#region Methods

        ///<summary>
        ///Adds a block to this piece in the given cell of the field.
        ///</summary>
        public void AddBlock(int left, int top)
        {
            Block block = new Block(this, left, top);
            this.blocks.Add(block);
            Take(block);
            Paint(this.field.GraphicsContext);
        }

        ///<summary>
        ///Moves this piece one cell in the given direction, if every cell it moves to is inside
        ///the field and free. Downward goes toward row 0.
        ///</summary>
        ///<return>True if the piece moved, false if not.</return>
        public bool Move(Direction direction)
        {
            int leftStep = 0, topStep = 0;
            switch (direction)
            {
                case Direction.Up:
                    topStep = 1;
                    break;
                case Direction.Downward:
                    topStep = -1;
                    break;
                case Direction.Left:
                    leftStep = -1;
                    break;
                case Direction.Right:
                    leftStep = 1;
                    break;
            }
            Point[] cells = new Point[this.blocks.Count];
            for (int i = 0; i < cells.Length; ++i)
                cells[i] = new Point(this.blocks[i].Left + leftStep, this.blocks[i].Top + topStep);
            return Place(cells);
        }

        ///<summary>
        ///Moves this piece in the given direction as far as it can go.
        ///</summary>
        ///<return>True if the piece moved at all, false if not.</return>
        public bool MoveMaximal(Direction direction)
        {
            bool moved = false;
            while (Move(direction))
                moved = true;
            return moved;
        }

        ///<summary>
        ///Turns this piece a quarter within its bounding box, if every cell it turns to is inside
        ///the field and free.
        ///</summary>
        public void Rotate()
        {
            int minLeft = int.MaxValue, minTop = int.MaxValue, maxTop = int.MinValue;
            foreach (Block block in this.blocks)
            {
                minLeft = System.Math.Min(minLeft, block.Left);
                minTop = System.Math.Min(minTop, block.Top);
                maxTop = System.Math.Max(maxTop, block.Top);
            }
            // The last row of the bounding box becomes its first column.
            Point[] cells = new Point[this.blocks.Count];
            for (int i = 0; i < cells.Length; ++i)
                cells[i] = new Point(minLeft + maxTop - this.blocks[i].Top, minTop + this.blocks[i].Left - minLeft);
            Place(cells);
        }

        ///<summary>
        ///Removes the given blocks from this piece and from the field. A piece left with no
        ///blocks leaves the field.
        ///</summary>
        public void RemoveBlocks(List<Block> removed)
        {
            foreach (Block block in removed)
                if (this.blocks.Remove(block))
                    Release(block);
            if (this.blocks.Count == 0)
                this.field.Pieces.Remove(this);
            else
                Paint(this.field.GraphicsContext);
        }

        ///<summary>
        ///Moves the blocks to the given cells, the block of each index to the cell of the same
        ///index, if all of them are inside the field and empty or this piece's own.
        ///</summary>
        private bool Place(Point[] cells)
        {
            foreach (Point cell in cells)
            {
                if (cell.X < 0 || cell.X >= this.field.Width || cell.Y < 0 || cell.Y >= this.field.Height)
                    return false;
                Block occupant = this.field.Grid[cell.X, cell.Y];
                if (occupant != null && occupant.Piece != this)
                    return false;
            }
            foreach (Block block in this.blocks)
                Release(block);
            for (int i = 0; i < cells.Length; ++i)
            {
                this.blocks[i].Left = cells[i].X;
                this.blocks[i].Top = cells[i].Y;
                Take(this.blocks[i]);
            }
            Paint(this.field.GraphicsContext);
            return true;
        }

        ///<summary>
        ///Puts the block in its cell of the field's grid and counts it in its row.
        ///</summary>
        private void Take(Block block)
        {
            this.field.Grid[block.Left, block.Top] = block;
            ++this.field.RowItemCount[block.Top];
        }

        ///<summary>
        ///Takes the block out of its cell of the field's grid and its row count, and paints the
        ///cell white.
        ///</summary>
        private void Release(Block block)
        {
            int size = this.field.BlockSize;
            this.field.Grid[block.Left, block.Top] = null;
            --this.field.RowItemCount[block.Top];
            this.field.GraphicsContext.FillRectangle(Brushes.White, block.Left * size, block.Top * size, size, size);
        }

#endregion Methods

    }
}
