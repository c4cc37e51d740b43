/*
 * Describes a piece shape as a list of block offsets with a color; Game clones a template and
 * places the clone's blocks on a field. ValidatePiece shifts the offsets so the smallest left and
 * top are 0, records the bounding width and height, and accepts the shape only if every block
 * joins one edge-connected group. Width and Height stay 0 until ValidatePiece runs, and AddBlock
 * does not update them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Eldano.Fields;

namespace Eldano.Core
{
    public class PieceTemplate : BasePiece<BlockTemplate>
    {
        /// <summary>
        /// Bounding box values written by CalculateDimensions.
        /// </summary>
        private int width = 0, height = 0, minLeft = 0, maxLeft = 0, minTop = 0, maxTop = 0;
        
        /// <summary>
        /// Starts red; Game replaces the color on each clone it draws.
        /// </summary>
        internal PieceTemplate() : base(Color.Red) { }

        public PieceTemplate Clone()
        {
            // MemberwiseClone carries over color, width and height, and the new list gives the
            // copy blocks of its own, so edits to the copy leave this template unchanged.
            PieceTemplate p = (PieceTemplate)this.MemberwiseClone();
            p.blocks = new List<BlockTemplate>();
            foreach (BlockTemplate b in this.blocks)
                p.AddBlock(b.Left, b.Top);
            return p;
        }

        public int Width
        {
            get { return width; }
        }

        public int Height
        {
            get { return height; }
        }

        internal List<BlockTemplate> Blocks
        {
            get { return blocks; }
        }

        public void AddBlock(int left, int top)
        {
            this.Blocks.Add(new BlockTemplate(left, top));
        }

        /// <summary>
        /// Changes the blocks in place by shifting them to the origin. For example, blocks (0,0),
        /// (1,0) and (3,0) give width 4; the fill from (0,0) reaches 2 of the 3 blocks, so the
        /// result is false.
        /// </summary>
        internal bool ValidatePiece()
        {
            int realCount = 0;
            CalculateDimensions();
            // A template without blocks has no first block to start the fill from.
            if (blocks.Count == 0)
                return false;
            for (int i = 0; i < blocks.Count; i++)
            {
                blocks[i].Left -= minLeft;
                blocks[i].Top -= minTop;
            }
            // After the shift every block lies within 0..width-1 and 0..height-1, so the matrix
            // indexes are in range.
            bool[,] matrix = new bool[width, height];
            for (int i = 0; i < blocks.Count; i++)
                matrix[blocks[i].Left, blocks[i].Top] = true;
            CountPart(ref matrix, blocks[0].Left, blocks[0].Top, ref realCount);
            // Two blocks at the same position mark one cell, so the count falls short and the
            // shape fails.
            return (realCount == blocks.Count);
        }

        /// <summary>
        /// Lefts 2, 3 and 4 give minLeft 2, maxLeft 4 and width 3; an empty list sets every value
        /// to 0.
        /// </summary>
        private void CalculateDimensions()
        {
            if (blocks.Count == 0)
            {
                minLeft = 0; minTop = 0; maxTop = 0; maxLeft = 0; width = 0; height = 0;
                return;
            }
            minLeft = blocks[0].Left;
            minTop = blocks[0].Top;
            maxLeft = minLeft; maxTop = minTop;
            for (int i = 1; i < blocks.Count; i++)
            {
                if (blocks[i].Left < minLeft) minLeft = blocks[i].Left;
                if (blocks[i].Left > maxLeft) maxLeft = blocks[i].Left;
                if (blocks[i].Top < minTop) minTop = blocks[i].Top;
                if (blocks[i].Top > maxTop) maxTop = blocks[i].Top;
            }
            width = maxLeft - minLeft + 1;
            height = maxTop - minTop + 1;
        }

        /// <summary>
        /// Recursive flood fill over the four edge neighbours; each cell is cleared when visited,
        /// so it is counted once and never revisited.
        /// </summary>
        private void CountPart(ref bool[,] matrix, int left, int top, ref int count)
        {
            matrix[left, top] = false;
            count++;
            if (left > 0)
                if (matrix[left - 1, top])
                    CountPart(ref matrix, left - 1, top, ref count);
            if (left + 1 < width)
                if (matrix[left + 1, top])
                    CountPart(ref matrix, left + 1, top, ref count);
            if (top > 0)
                if (matrix[left, top - 1])
                    CountPart(ref matrix, left, top - 1, ref count);
            if (top + 1 < height)
                if (matrix[left, top + 1])
                    CountPart(ref matrix, left, top + 1, ref count);
        }
    }
}
