/*
 * Detail view model for calendar items; SaveCommand starts null and must be assigned by the
 * caller.
 */
using System.Windows.Input;
using TELSALIA.Data.Prideren.Models;

namespace TELSALIA.Prideren.Application.ViewModels
{
    public class CalendarDetailViewModel : DetailViewModel<CalendarItem>
    {
        public CalendarDetailViewModel ()
        {
        }

        public ICommand SaveCommand { get; set; }
    }
}
