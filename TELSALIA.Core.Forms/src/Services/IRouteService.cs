/*
 * Contract for opening an address given as a string.
 */
namespace TELSALIA.Core.Forms.Services
{
    public interface IRouteService
    {
        void Open (string address);
    }

}
