using System.Collections.Generic;
using System.Drawing;

namespace Eldano.Fields
{
    ///<summary>
    ///Represents a coloured set of blocks that can paint itself.
    ///</summary>
    public class BasePiece<T> where T : BaseBlock
    {

#region Fields

        ///<summary>
        ///The blocks of this piece.
        ///</summary>
        protected List<T> blocks = new List<T>();
        ///<summary>
        ///The colour of this piece.
        ///</summary>
        private Color color;
        ///<summary>
        ///The size of the drawing of one block.
        ///</summary>
        private int blockSize;
        ///<summary>
        ///The number of shading outlines drawn inside the edge of the piece.
        ///</summary>
        private int shadingSize;

#endregion Fields

#region Properties

        ///<summary>
        ///Gets the blocks of this piece.
        ///</summary>
        internal List<T> Blocks
        {
            get
            {
                return this.blocks;
            }
        }

        ///<summary>
        ///Gets or sets the colour of this piece.
        ///</summary>
        public Color Color
        {
            get
            {
                return this.color;
            }
            set
            {
                this.color = value;
            }
        }

#endregion Properties

#region Constructors

        ///<summary>
        ///Creates an empty piece of the given colour.
        ///</summary>
        public BasePiece(Color color)
        {
            this.color = color;
        }

#endregion Constructors

#region Methods

        ///<summary>
        ///Sets the size of the drawing of one block and of the shading.
        ///</summary>
        public void SetPaintingSizes(int blockSize, int shadingSize)
        {
            this.blockSize = blockSize;
            this.shadingSize = shadingSize;
        }

        ///<summary>
        ///Paints the blocks of this piece in its colour, then its outlines level by level, from
        ///a darker shade at the edge toward the colour itself inside.
        ///</summary>
        public void Paint(Graphics g)
        {
            using (Brush brush = new SolidBrush(this.color))
                foreach (T block in this.blocks)
                    g.FillRectangle(brush, block.Left * this.blockSize, block.Top * this.blockSize,
                        this.blockSize, this.blockSize);

            List<Point[][]> outlines = new Border<T>().ProcessPiece(this, this.blockSize, this.shadingSize);
            for (int level = 0; level < this.shadingSize; ++level)
            {
                // Level 0 takes half of each colour component; the innermost level comes close to
                // the colour itself.
                int share = this.shadingSize + level, whole = 2 * this.shadingSize;
                Color shade = Color.FromArgb(this.color.R * share / whole,
                    this.color.G * share / whole, this.color.B * share / whole);
                using (Pen pen = new Pen(shade))
                    foreach (Point[][] outline in outlines)
                        g.DrawPolygon(pen, outline[level]);
            }
        }

#endregion Methods

    }
}
