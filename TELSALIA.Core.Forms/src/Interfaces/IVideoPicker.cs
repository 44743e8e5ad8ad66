/*
 * Contract for picking a video file asynchronously, with a string result.
 */
using System.Threading.Tasks;

namespace TELSALIA.Core.Forms.Interfaces
{
	public interface IVideoPicker
	{
		Task<string> GetVideoFileAsync ();
	}
}
