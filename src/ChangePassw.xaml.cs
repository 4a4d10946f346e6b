/*
 * Lets the signed-in user set a new password. The button handler checks the length and the
 * confirmation, and only then does Sucesso encrypt the password with Cryptography and send it
 * through AcessDAO.UpdatePassw for the ID held in Variaveis.UserInfos. Erro and Sucesso drive the
 * same label and the two key icons, each holding its state for three seconds.
 */
using SyleLix;
using System;
using System.Windows;
using System.Windows.Media;
using System.Threading.Tasks;
using SyleLix.Support;
using SyleLix.DAO;
using SyleLix.Mapping;

namespace SyleLix
{
    /// <summary>
    /// Lógica interna para ChangePassw.xaml
    /// </summary>
    public partial class ChangePassw : Window
    {
        public ChangePassw()
        {
            InitializeComponent();
        }

        private void btnAlterar_Click(object sender, RoutedEventArgs e)
        {
            // Both bounds are inclusive: 8 and 15 characters pass, while 7 or 16 fail.
            if (pwdSenha1.Password.Length < 8 || pwdSenha1.Password.Length > 15)
            {
                lblMensagem.Content = "A senha necessita ter entre 8 e 15 caracteres";
                // Erro is started without being awaited, so the handler returns at once while the
                // red state clears itself after three seconds.
                Erro();
                return;
            }
            if (pwdSenha1.Password != pwdSenha2.Password)
            {
                lblMensagem.Content = "As senhas fornecidas não são iguais";
                Erro();
                return;
            }
            else
            {
                Sucesso(pwdSenha1.Password);
                return;
            }
        }

        private async Task Erro()
        {
            lblMensagem.Visibility = Visibility.Visible;
            mdKey1.Foreground = Brushes.DarkRed;
            mdKey2.Foreground = Brushes.DarkRed;

            await Task.Delay(3000);

            // After the delay the icons return to the blue #FF3580BF, and the label is hidden
            // again.
            mdKey1.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF3580BF");
            mdKey2.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF3580BF");
            lblMensagem.Visibility = Visibility.Hidden;
        }

        private async Task Sucesso(string passw)
        {
            bool resposta = false;
            // Any exception from the encryption or the update is logged and leaves resposta false,
            // so it falls through to the failure message below.
            try
            {
                resposta = await new AcessDAO().UpdatePassw(new Acess() { Passw = Cryptography.Encrypt(passw), ID = Variaveis.UserInfos.ID });
            }
            catch (Exception ex)
            {
                LogSSO.LogRegister(ex, false);
            }
            if (!resposta)
            {
                lblMensagem.Content = "Não foi possível alterar a senha";
                Erro();
                return;
            }

            lblMensagem.Content = "Sucesso ao alterar senha";
            lblMensagem.Foreground = Brushes.DarkGreen;
            lblMensagem.Visibility = Visibility.Visible;
            mdKey1.Foreground = Brushes.DarkGreen;
            mdKey2.Foreground = Brushes.DarkGreen;

            // The green state is never reset because the window closes after this same delay.
            await Task.Delay(3000);
            this.Close();
        }


    }
}
