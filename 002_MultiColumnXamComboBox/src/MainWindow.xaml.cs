/*
 * Gives the window a new view model as its data context, and styles and sizes the Status field
 * whenever a data presenter's field layout is initialized.
 */
using Infragistics.Windows.DataPresenter.Events;
using System.Windows;
using System.Windows.Controls;

namespace MultiColumnXamComboBox
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            DataContext = new MainViewModel();
        }

        void DataPresenterBase_OnFieldLayoutInitialized(object sender, FieldLayoutInitializedEventArgs e)
        {
            // The `as` cast leaves EditorStyle null if the resource is not a Style.
            e.FieldLayout.Fields["Status"].Settings.EditorStyle = this.Resources["VGStatusCodesStyle"] as Style;
            e.FieldLayout.Fields["Status"].Width = new Infragistics.Windows.DataPresenter.FieldLength(60);
        }
    }
}
