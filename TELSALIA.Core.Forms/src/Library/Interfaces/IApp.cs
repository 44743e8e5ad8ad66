/*
 * Exposes the application's kernel; NavigationService reads it from Application.Current.
 */
namespace TELSALIA.Library.Interfaces
{
	public interface IApp
	{
		IKernel Kernel { get; }
	}
}
