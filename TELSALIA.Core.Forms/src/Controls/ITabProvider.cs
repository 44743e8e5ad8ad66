/*
 * Contract for tab items that expose a readable and writable image source string.
 */
namespace TELSALIA.Core.Forms.Controls
{
    public interface ITabProvider
    {
        string ImageSource { get; set; }
    }
}
