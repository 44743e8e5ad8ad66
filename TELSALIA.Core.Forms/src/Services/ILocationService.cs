/*
 * Contract for obtaining geographic coordinates asynchronously as a GeoCoords value.
 */
using System.Threading.Tasks;
using TELSALIA.Core.Forms.Models;

namespace TELSALIA.Core.Forms.Services
{
    public interface ILocationService
    {
        Task<GeoCoords> GetCoordinatesAsync ();
    }
}
