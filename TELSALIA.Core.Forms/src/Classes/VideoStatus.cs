/*
 * Playback states a video can report: not ready, playing or paused.
 */
namespace TELSALIA.Core.Forms.Classes
{
    public enum VideoStatus
    {
        NotReady,
        Playing,
        Paused
    }
}
