/*
 * Two values that tell a top field from a bottom field.
 */
namespace Eldano.Core
{
    public enum FieldTypes { TopField, BottomField }
}
