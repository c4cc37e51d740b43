namespace Eldano.Fields
{
    ///<summary>
    ///Represents a block of a piece lying on a playing field.
    ///</summary>
    public class Block : BaseBlock
    {

#region Fields

        ///<summary>
        ///The piece this block belongs to.
        ///</summary>
        private Piece piece;

#endregion Fields

#region Properties

        ///<summary>
        ///Gets the piece this block belongs to.
        ///</summary>
        public Piece Piece
        {
            get
            {
                return this.piece;
            }
        }

#endregion Properties

#region Constructors

        ///<summary>
        ///Creates a block of the given piece in the given column and row.
        ///</summary>
        internal Block(Piece piece, int left, int top) : base(left, top)
        {
            this.piece = piece;
        }

#endregion Constructors

    }
}
