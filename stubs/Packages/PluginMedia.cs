// Stand-in for the package Plugin.Media, which is not served: the phone's camera, a device that
// can't be had here. Taking a photo writes a blank placeholder picture.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Plugin.Media.Abstractions
{
	public class StoreCameraMediaOptions
	{
		public string Directory { get; set; }
		public string Name { get; set; }
	}

	public class MediaFile
	{
		public MediaFile(string path)
		{
			Path = path;
		}

		public string Path { get; }
	}
}

namespace Plugin.Media
{
	using Plugin.Media.Abstractions;

	public static class CrossMedia
	{
		public static Camera Current { get; } = new Camera();
	}

	public class Camera
	{
		/// <summary>
		/// The phone's pictures folder.
		/// </summary>
		public string Folder { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TELSALIA.Phone", "Pictures");

		public bool IsCameraAvailable { get; set; } = true;

		public bool IsTakePhotoSupported { get; set; } = true;

		public Task<bool> Initialize()
		{
			return Task.FromResult(true);
		}

		public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
		{
			var path = Path.Combine(Folder, options.Directory ?? "", options.Name ?? "photo.jpg");
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, Convert.FromBase64String("/9j/4AAQSkZJRgABAQEASABIAAD/2wBDAP//////////////////////////////////////////////////////////////////////////////////////wgALCAABAAEBAREA/8QAFBABAAAAAAAAAAAAAAAAAAAAAP/aAAgBAQABPxA="));
			return Task.FromResult(new MediaFile(path));
		}
	}
}
