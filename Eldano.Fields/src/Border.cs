/*
 * Traces the outline of a piece made of square blocks and returns it as GDI point arrays, along
 * with copies shrunk inward pixel by pixel. ProcessPiece runs the steps in a fixed order.
 * ExtractOuterLines turns each exposed block side into a pixel-space edge, and ExtractPoints sorts
 * all edge endpoints. SortLinesAll walks connected edges into closed loops, merging collinear
 * runs, and ComputeGDILines turns each loop into vertices. For deeper levels, ShrinkBorder moves a
 * loop's segments one pixel inward in place before the next conversion. Edges, points and block
 * size live in fields, so ProcessPiece clears them at the start of every call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Eldano.Fields
{
    /// <summary>
    /// Names the side of a block an edge lies on; ShrinkBorder and ComputeGDILines use it to decide
    /// which way to offset a segment.
    /// </summary>
    enum Sides
    {
        Top, Bottom, Left, Right
    }

    class Border<T> where T : BaseBlock
    {
        /// <summary>
        /// Every exposed block side as a pixel-space edge, each tied to the block it came from.
        /// </summary>
        List<Line> lines = new List<Line>();
        /// <summary>
        /// Orders vectors by X, then Y, so equal coordinates end up adjacent after sorting and
        /// binary search can find them.
        /// </summary>
        private IComparer<Vector> comparer = new VectorComparer();
        /// <summary>
        /// Both endpoints of every edge in comparer order; each entry still points back to its
        /// edge.
        /// </summary>
        Vector[] points;

        /// <summary>
        /// The loop currently being built by SortLines or shrunk by ShrinkBorder.
        /// </summary>
        List<Line> linesSorted = new List<Line>();
        /// <summary>
        /// One list per closed outline, so a piece with a hole gives separate loops.
        /// </summary>
        List<List<Line>> linesSortedAll = new List<List<Line>>();

        /// <summary>
        /// Block edge length in pixels; block grid positions are multiplied by it.
        /// </summary>
        int size;

        /// <summary>
        /// A segment from p1 to p2; Processed marks raw edges already consumed by the walk in
        /// SortLines.
        /// </summary>
        class Line
        {
            internal Vector p1, p2;
            internal Sides Orientation;
            /// <summary>
            /// Set for raw edges only; the merged segments built by SortLines carry null here.
            /// </summary>
            internal BaseBlock Block;
            internal bool Processed = false;

            private Line() { }

            internal static Line GetLine(int x1, int y1, int x2, int y2, Sides Orientation, BaseBlock block)
            {
                Line line = new Line();
                line.p1.X = x1;
                line.p1.Y = y1;
                line.p1.line = line;
                line.p2.X = x2;
                line.p2.Y = y2;
                line.p2.line = line;
                line.Block = block;
                line.Orientation = Orientation;
                return line;
            }
        }

        /// <summary>
        /// A coordinate plus a back reference to its line, so a point found in the sorted array
        /// leads back to its edge. As a struct it is copied, so entries in points are separate from
        /// a line's own p1 and p2.
        /// </summary>
        struct Vector
        {
            internal int X, Y;
            internal Line line;

            internal Point GetPoint()
            {
                return new Point(X, Y);
            }

            /// <summary>
            /// Compares coordinates only, whereas the default Equals also compares the line
            /// reference.
            /// </summary>
            internal static bool IsEqual(Vector v1, Vector v2)
            {
                return v1.X == v2.X && v1.Y == v2.Y;
            }

            public override string ToString()
            {
                return "{" + X + ", " + Y + "}";
            }
        }

        class VectorComparer : IComparer<Vector>
        {
            #region IComparer<Vector> Members

            /// <summary>
            /// For example, (0,5) sorts before (1,0) because X is compared first, and (1,0) before
            /// (1,3).
            /// </summary>
            int IComparer<Vector>.Compare(Vector p1, Vector p2)
            {
                if (p1.X < p2.X)
                    return -1;
                if (p1.X > p2.X)
                    return 1;
                if (p1.Y < p2.Y)
                    return -1;
                if (p1.Y > p2.Y)
                    return 1;
                return 0;
            }

            #endregion
        }

        internal Border() { }

        /// <summary>
        /// Returns one entry per outline loop, each holding depth point arrays. Slot 0 is the
        /// outline itself and slot d is shrunk by d pixels, so depth must be at least one.
        /// </summary>
        internal List<Point[][]> ProcessPiece(BasePiece<T> piece, int blockSize, int depth)
        {
            this.size = blockSize;
            lines.Clear();
            linesSorted.Clear();
            linesSortedAll.Clear();
            ExtractOuterLines(piece);
            ExtractPoints();
            SortLinesAll();
            List<Point[][]> arrList = new List<Point[][]>();
            for (int i = 0; i < linesSortedAll.Count; i++)
            {
                linesSorted = (linesSortedAll[i]);
                arrList.Add(new Point[depth][]);
                arrList[i][0] = ComputeGDILines(linesSorted);
                for (int d = 1; d < depth; d++)
                {
                    // Shrinking changes the loop's segments in place, so each level is one pixel
                    // inside the previous one.
                    ShrinkBorder(linesSorted);
                    arrList[i][d] = ComputeGDILines(linesSorted);
                }
            }
            return arrList;
        }


        /// <summary>
        /// Moves every segment one pixel toward the block that owns it (Top down, Bottom up, Left
        /// right, Right left). Segments must be in walk order, each ending where the next begins.
        /// </summary>
        private void ShrinkBorder(List<Line> lines)
        {
            int count = lines.Count;
            for (int i = 0; i < count; i++)
            {
                if (lines[i].Orientation == Sides.Top)
                {
                    lines[i].p1.Y += 1;
                    lines[i].p2.Y += 1;
                }
                if (lines[i].Orientation == Sides.Right)
                {
                    lines[i].p1.X -= 1;
                    lines[i].p2.X -= 1;
                }
                if (lines[i].Orientation == Sides.Bottom)
                {
                    lines[i].p1.Y -= 1;
                    lines[i].p2.Y -= 1;
                }
                if (lines[i].Orientation == Sides.Left)
                {
                    lines[i].p1.X += 1;
                    lines[i].p2.X += 1;
                }
                int prev;
                int next;
                if (i == 0)
                    prev = count - 1;
                else
                    prev = i - 1;
                if (i == count - 1)
                    next = 0;
                else
                    next = i + 1;
                // Copies the moved ends into the neighbours so corners stay shared. For a square,
                // top (0,0)-(20,0) moves to y=1 and sets the right segment's start to (20,1). The
                // right segment then moves to x=19, and the corner becomes (19,1).
                lines[prev].p2 = lines[i].p1;
                lines[next].p1 = lines[i].p2;
            }
        }

        /// <summary>
        /// Produces one vertex per segment, its start, adjusted so edge coordinates land on the
        /// last pixel inside the block rather than one past it.
        /// </summary>
        private Point[] ComputeGDILines(List<Line> lines)
        {
            Point[] points = new Point[lines.Count];
            Line line = null;
            Point p2 = new Point();
            Point p1 = new Point();
            Point p0 = new Point();
            for (int i = 0; i < lines.Count; i++)
            {
                line = lines[i];
                p1 = line.p1.GetPoint();
                p0 = line.p2.GetPoint();
                if ((line.Orientation == Sides.Top) || (line.Orientation == Sides.Bottom))
                {
                    // Pulls back the larger-X end by one. For example, a Bottom segment
                    // (10,10)-(0,10) becomes start (9,9), end (0,9).
                    if (line.p1.X > line.p2.X)
                        p1.X -= 1;
                    else
                        p0.X -= 1;
                    if (line.Orientation == Sides.Bottom)
                    {
                        p1.Y -= 1;
                        p0.Y -= 1;
                    }
                    // Snaps this start to the previous segment's adjusted end, so adjacent
                    // vertices stay aligned after the per-side offsets.
                    if (i > 0)
                    {
                        if (p2 != p1)
                            p1.X = p2.X;
                    }
                }
                else
                {
                    if (line.p1.Y > line.p2.Y)
                        p1.Y -= 1;
                    else
                        p0.Y -= 1;
                    if (line.Orientation == Sides.Right)
                    {
                        p1.X -= 1;
                        p0.X -= 1;
                    }
                    if (i > 0)
                    {
                        if (p2 != p1)
                            p1.Y = p2.Y;
                    }
                }
                p2 = p0;
                points[i] = p1;
            }
            // The first vertex had no predecessor to align with, so it takes the last segment's
            // row or column.
            if ((line.Orientation == Sides.Top) || (line.Orientation == Sides.Bottom))
                points[0].Y = p1.Y;
            else
                points[0].X = p1.X;
            return points;
        }

        /// <summary>
        /// Merges a segment into the previous one when both lie on the same row or column; for
        /// example, (0,0)-(10,0) followed by (10,0)-(20,0) becomes (0,0)-(20,0). A merged segment
        /// keeps the first one's orientation.
        /// </summary>
        void AddToFinal(Line line)
        {
            int index;
            // the linesSorted list was empty, so just add the line
            if (linesSorted.Count == 0)
            {
                linesSorted.Add(line); return;
            }
            index = this.linesSorted.Count - 1;
            // if last line was in a line with the new line
            if (((linesSorted[index].p1.X == linesSorted[index].p2.X) && (linesSorted[index].p2.X == line.p2.X)) ||
                ((linesSorted[index].p1.Y == linesSorted[index].p2.Y) && (linesSorted[index].p2.Y == line.p2.Y)))
            {
                linesSorted[index].p2 = line.p2; // expand the last line
            }
            else linesSorted.Add(line); // if the line was not continued, add it
        }

        /// <summary>
        /// Starts a new loop at the first unprocessed edge and walks it closed, repeating until
        /// every edge is processed.
        /// </summary>
        private void SortLinesAll()
        {
            Line start = null;
            while (true)
            {
                int index;
                for (index = 0; index < this.lines.Count; index++)
                {
                    // start processing from here
                    if (this.lines[index].Processed == false)
                    {
                        start = this.lines[index];
                        linesSorted = new List<Line>();
                        linesSortedAll.Add(linesSorted);
                        break;
                    }
                }
                if (index == this.lines.Count) // there are no lines that need processing
                    return;
                SortLines(start.p1);
            }
        }

        /// <summary>
        /// Finds another edge that touches v1's coordinate, scanning backward from the
        /// binary-search hit, then forward. Among candidates, an edge of the same block as v1's
        /// edge wins; otherwise the first one found is kept. Returns -1 if no other edge touches
        /// the point.
        /// </summary>
        int FindVector(Vector v1)
        {
            int ind = Array.BinarySearch(points, v1, comparer);
            int last = -1;
            int first = ind;
            Line prev = v1.line;
            Line next;
            bool rev = true;
            while (true)
            {
                if (Vector.IsEqual(points[ind], v1) == true)
                {
                    next = points[ind].line; // next line we will process
                    if (next != prev)
                    {
                        if (prev.Block == next.Block)// if this is another line in the other direction from the previously processed line
                            last = ind; // store this point
                        else if (last == -1)
                            last = ind;
                    }
                }
                else
                    if (rev == false) // if we are searching in forward direction
                        break;
                    else
                    {
                        rev = false;
                        ind = first;
                    }
                // The start of the array was reached going backward, so the scan switches to
                // forward from the original hit.
                if ((ind == 0) && (rev == true))
                {
                    rev = false;
                    ind = first;
                }
                if ((ind == points.Length - 1) && (rev == false))
                    break;
                if (rev == true)
                    ind--;
                else
                    ind++;
            }
            return last;
        }

        /// <summary>
        /// Follows edges from start, each time stepping to the far end of the next connecting edge.
        /// It ends when the edge found is already processed, meaning the loop has closed.
        /// </summary>
        void SortLines(Vector start)
        {
            int ind;
            Line last = null;
            Vector current, next;
            current = start;
            while (true)
            {
                ind = FindVector(current);
                // No other edge at this point means the outline is not closed.
                if (ind < 0)
                    throw new Exception();
                next = points[ind];
                last = points[ind].line;
                if (last.Processed == true)
                    return;
                if (next.Equals(last.p1))
                    current = last.p2;
                else
                    current = last.p1;
                // The new segment runs in the walking direction from next to current, so
                // consecutive segments share endpoints.
                AddToFinal(Line.GetLine(next.X, next.Y, current.X, current.Y, last.Orientation, null));
                last.Processed = true;
            }
        }

        /// <summary>
        /// Collects two entries per edge and sorts them so FindVector can binary-search by
        /// coordinate.
        /// </summary>
        private void ExtractPoints()
        {
            int index = 0;
            points = new Vector[lines.Count * 2];
            for (int i = 0; i < lines.Count; i++)
            {
                points[index] = lines[i].p1;
                points[index + 1] = lines[i].p2;
                index += 2;
            }
            Array.Sort(points, comparer);
        }

        /// <summary>
        /// Turns each side that IsBorder reports into an edge. For example, with Left=2, Top=1 and
        /// size 10, the top edge is (20,10)-(30,10).
        /// </summary>
        private void ExtractOuterLines(BasePiece<T> piece)
        {
            for (int b = 0; b < piece.Blocks.Count; b++)
            {
                T block = piece.Blocks[b];
                if (block.IsBorder(piece, Sides.Top))
                    lines.Add(Line.GetLine(block.Left * size, block.Top * size, block.Left * size + size, block.Top * size, Sides.Top, block));
                if (block.IsBorder(piece, Sides.Right))
                    lines.Add(Line.GetLine(block.Left * size + size, block.Top * size, block.Left * size + size, (block.Top * size) + size, Sides.Right, block));
                if (block.IsBorder(piece, Sides.Bottom))
                    lines.Add(Line.GetLine(block.Left * size, block.Top * size + size, block.Left * size + size, (block.Top * size) + size, Sides.Bottom, block));
                if (block.IsBorder(piece, Sides.Left))
                    lines.Add(Line.GetLine(block.Left * size, block.Top * size, block.Left * size, block.Top * size + size, Sides.Left, block));
            }
        }
    }
}
