/*
 * Controller contract that holds a video's playback status and duration, both settable.
 */
using System;
using TELSALIA.Core.Forms.Classes;
namespace TELSALIA.Core.Forms.Interfaces
{
	public interface IVideoPlayerController
	{
		VideoStatus Status { get; set; }
		TimeSpan Duration { get; set; }
	}
}
