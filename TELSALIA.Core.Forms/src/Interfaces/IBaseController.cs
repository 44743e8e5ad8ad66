/*
 * Controller contract that pairs a settable navigation service with the Page it presents.
 */
using TELSALIA.Core.Forms.Services;
using Xamarin.Forms;
namespace TELSALIA.Core.Forms.Interfaces
{
    public interface IBaseController
    {
        INavigationService Navigation { get; set; }
        Page View { get; }
    }
}
