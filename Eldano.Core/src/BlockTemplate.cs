/*
 * Defines a block position that piece templates hold, and only this assembly can create it.
 */
using Eldano.Fields;

namespace Eldano.Core
{
    public class BlockTemplate : BaseBlock
    {
        internal BlockTemplate(int left, int top) : base(left, top) { }
    }
}
