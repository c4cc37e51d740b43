/*
 * Lists four movement directions: up, downward, left and right.
 */
using System.Drawing.Drawing2D;

namespace Eldano.Fields
{
    public enum Direction
    {
        Up, Downward, Left, Right
    }
}
