/*
 * Resolves file names against a special system folder with Environment.GetFolderPath and
 * Path.Combine, and builds the existence checks, deletion, opening and text reading on that one
 * Path helper. Pictures are stored by id in local application data.
 */
namespace TELSALIA.Core.Forms.Services
{
	using System;
	using System.IO;

	using TELSALIA.Library.Services;

	public class FilesService : IFilesService
	{
		public string Path(Environment.SpecialFolder folder, string name)
		{
			return System.IO.Path.Combine(Environment.GetFolderPath(folder), name);
		}

		public bool FileExists(Environment.SpecialFolder folder, string name)
		{
			return File.Exists(Path(folder, name));
		}

		public bool PictureExists(long id)
		{
			// An id of 42 maps to the file name picture_42 in that folder.
			return FileExists(Environment.SpecialFolder.LocalApplicationData, "picture_" + id);
		}

		public string PicturePath(long id)
		{
			return Path(Environment.SpecialFolder.LocalApplicationData, "picture_" + id);
		}

		public void FileDelete(Environment.SpecialFolder folder, string name)
		{
			File.Delete(Path(folder, name));
		}

		public FileStream Open(Environment.SpecialFolder folder, string name)
		{
			// FileMode.Open makes File.Open throw when the file does not exist.
			return File.Open(Path(folder, name), FileMode.Open);
		}

		public string ReadAllText(Environment.SpecialFolder folder, string name)
		{
			var f = Open(folder, Path(folder, name));

			using (StreamReader sr = new StreamReader(f))
			{
				return sr.ReadToEnd();
			}
		}
	}
}
