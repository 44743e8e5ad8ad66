/*
 * Service contract that exposes a Url and reads an asset file's text by its file name.
 */
namespace TELSALIA.Core.Forms.Services
{
    public interface IBaseService
    {
        string Url { get; }
        string ReadAllTextFromAsset(string filename);
    }
}
