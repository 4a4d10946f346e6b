/*
 * Asks for a file name: the button copies the text box's text to Mapping.Variaveis.PrintName and
 * closes the window, while closing any other way leaves that value as it was.
 */
using System.Windows;
using System.Windows.Controls;

namespace SyleLix.Utilitarios
{
    /// <summary>
    /// Lógica interna para ModalSalvar.xaml
    /// </summary>
    public partial class ModalSalvar : Window
    {
        public ModalSalvar()
        {
            InitializeComponent();
        }
        private void btnSaveData_Click(object sender, RoutedEventArgs e)
        {
            Mapping.Variaveis.PrintName = txtNomeArquivo.Text;
            this.Close();
        }
    }
}
