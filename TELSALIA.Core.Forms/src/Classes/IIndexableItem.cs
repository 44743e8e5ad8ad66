/*
 * Contract for items that expose a read-only integer position.
 */
namespace TELSALIA.Core.Forms.Classes
{
    public interface IIndexableItem
    {
        int Index { get; }
    }
}
