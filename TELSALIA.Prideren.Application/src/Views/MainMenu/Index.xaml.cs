/*
 * Page code-behind that runs the command of the tapped menu item in its list, then clears the
 * selection.
 */
namespace TELSALIA.Prideren.Application.Views.MainMenu {
    
    
    public partial class Index : global::Xamarin.Forms.ContentPage {
        
        public Index() {
            this.InitializeComponent();
        }
        
        private void listView_ItemSelected(object sender, global::Xamarin.Forms.SelectedItemChangedEventArgs e) {
            // Clearing the selection below raises this event again with null, which must return
            // here.
            if (e.SelectedItem == null) {
                return;
            }
            (e.SelectedItem as global::TELSALIA.Prideren.Application.ViewModels.MenuItem).Command.Execute(null);
	        listView.SelectedItem = null;
        }
    }
}
