using SyleLix.Mapping;
using System.Windows;

namespace SyleLix
{
    /// <summary>
    /// Lógica interna para MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow(Acess acess)
        {
            InitializeComponent();
        }
    }
}
