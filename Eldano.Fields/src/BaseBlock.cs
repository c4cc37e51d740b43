namespace Eldano.Fields
{
    ///<summary>
    ///Represents one block of a piece, by its column and row.
    ///</summary>
    public class BaseBlock
    {

#region Fields

        ///<summary>
        ///The column of this block.
        ///</summary>
        private int left;
        ///<summary>
        ///The row of this block.
        ///</summary>
        private int top;

#endregion Fields

#region Properties

        ///<summary>
        ///Gets or sets the column of this block.
        ///</summary>
        public int Left
        {
            get
            {
                return this.left;
            }
            set
            {
                this.left = value;
            }
        }

        ///<summary>
        ///Gets or sets the row of this block.
        ///</summary>
        public int Top
        {
            get
            {
                return this.top;
            }
            set
            {
                this.top = value;
            }
        }

#endregion Properties

#region Constructors

        ///<summary>
        ///Creates a block in the given column and row.
        ///</summary>
        public BaseBlock(int left, int top)
        {
            this.left = left;
            this.top = top;
        }

#endregion Constructors

#region Methods

        ///<summary>
        ///Determines whether the given side of this block is part of the outline of the piece,
        ///that is whether no other block of the piece sits next to it on that side.
        ///</summary>
        internal bool IsBorder<T>(BasePiece<T> piece, Sides side) where T : BaseBlock
        {
            int left = this.left, top = this.top;
            switch (side)
            {
                case Sides.Top:
                    --top;
                    break;
                case Sides.Bottom:
                    ++top;
                    break;
                case Sides.Left:
                    --left;
                    break;
                case Sides.Right:
                    ++left;
                    break;
            }
            foreach (T block in piece.Blocks)
                if (block.Left == left && block.Top == top)
                    return false;
            return true;
        }

#endregion Methods

    }
}
