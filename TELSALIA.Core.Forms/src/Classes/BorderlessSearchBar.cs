/*
 * A Xamarin.Forms SearchBar subtype that adds no members of its own.
 */
using Xamarin.Forms;

namespace TELSALIA.Core.Forms.Classes
{
    public class BorderlessSearchBar : SearchBar
    {
        public BorderlessSearchBar()
        {
        }
    }
}
