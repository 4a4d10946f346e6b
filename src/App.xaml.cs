using System.Windows;

namespace SyleLix
{
    /// <summary>
    /// Interação lógica para App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
