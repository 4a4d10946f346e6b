/*
 * Note page for the current user: creating it loads the stored note and font size through
 * AnotacoesDAO, the font menu changes the size, and the save menu writes text and size back. The
 * size is a static field, so a size chosen on one page carries to the next page created.
 */
using SyleLix.Support;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SyleLix.Utilitarios
{
    /// <summary>
    /// Lógica interna para PageAnotacoes.xaml
    /// </summary>
    public partial class PageAnotacoes : Page
    {
        /// <summary>
        /// Default size, used until a stored size or a menu choice replaces it.
        /// </summary>
        internal static int _fonteSize = 14;

        public PageAnotacoes()
        {
            InitializeComponent();
            txtNota.FontSize = _fonteSize;
            // Getdados is async void and not awaited, so the constructor returns before the stored
            // note is shown.
            Getdados();
        }

        private async void mnSalvar_Click(object sender, RoutedEventArgs e)
        {
            try 
            {
                Mapping.Anotacao Anotacao = new Mapping.Anotacao {
                    UserId = Mapping.Variaveis.UserInfos.ID,
                    Texto = txtNota.Text,
                    FonteSize = _fonteSize
                };

                await new DAO.AnotacoesDAO().AtualizaAddNotas(Anotacao);
            } 
            catch (Exception ex)
            {
                LogSSO.LogRegister(ex, false);
            }
        }
        private void mnFonte_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The menu item's header must hold a whole number; otherwise the conversion
                // throws, the error is logged and the size stays as it was.
                _fonteSize = Convert.ToInt32(((MenuItem)sender).Header);
                txtNota.FontSize = _fonteSize;
            }
            catch (Exception ex)
            {
                LogSSO.LogRegister(ex, false);
            }
        }
        private async void Getdados()
        {
            try
            {
                var notas = await new DAO.AnotacoesDAO().SelectNotas(Mapping.Variaveis.UserInfos.ID);
                // A null result leaves the text and size unchanged, and a stored size of 0 falls
                // back to 16.
                if (notas != null)
                {
                    txtNota.Text = notas.Texto;
                    _fonteSize = Convert.ToInt32(notas.FonteSize) == 0 ? 16 : Convert.ToInt32(notas.FonteSize);
                    txtNota.FontSize = _fonteSize;
                }
            }
            catch (Exception ex)
            {
                LogSSO.LogRegister(ex, false);
            }
        }
    }
}
