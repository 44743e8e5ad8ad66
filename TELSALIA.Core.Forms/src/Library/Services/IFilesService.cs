/*
 * A service interface that declares no members.
 */
namespace TELSALIA.Library.Services
{
	public interface IFilesService
	{
	}
}
