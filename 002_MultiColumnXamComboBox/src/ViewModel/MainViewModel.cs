/*
 * Declares a public view model with no members or state.
 */
using GalaSoft.MvvmLight;

namespace MultiColumnXamComboBox.ViewModel
{
    public class MainViewModel : ViewModelBase
    {
        public MainViewModel()
        {

        }
    }
}
