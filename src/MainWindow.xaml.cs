/*
 * Sets up the main window for a signed-in account. It first stores the account in
 * Variaveis.UserInfos. It then starts loading the shared lists without waiting for them, and asks
 * for a password change once the window first renders if ResetPassw is set. A 30-second timer
 * checks idleness against Variaveis.Utilizacao, the last-use time that Utilizado moves forward.
 * When the user has been idle too long, VerificaOcioso hides the window behind a Login dialog.
 * Afterwards it either resumes or closes, depending on whether the application's main window
 * changed.
 */
using SyleLix.DAO;
using SyleLix.Mapping;
using SyleLix.Support;
using SyleLix.Utilitarios;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace SyleLix
{
    /// <summary>
    /// Lógica interna para MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The idle check runs only on ticks, so locking can lag TempoOcioso by up to 30 seconds:
        /// with 5 minutes set, it comes between 5:00 and 5:30 after the last input.
        /// </summary>
        private readonly DispatcherTimer timerOcioso = new DispatcherTimer { Interval = TimeSpan.FromSeconds(30) };

        public MainWindow(Acess acess)
        {
            InitializeComponent();
            Variaveis.UserInfos = acess;
            // CarregaListas is async void, so the constructor returns before the lists arrive, and
            // its failures are logged rather than thrown here.
            CarregaListas(acess.ID);

            if (acess.ResetPassw)
                ContentRendered += AlteracaoSenhaObrigatoria;

            // Sets the idle baseline, so idleness counts from opening rather than from an older
            // value.
            Variaveis.Utilizacao = DateTime.Now;
            timerOcioso.Tick += VerificaOcioso;
            timerOcioso.Start();
        }

        private void AlteracaoSenhaObrigatoria(object sender, EventArgs e)
        {
            ContentRendered -= AlteracaoSenhaObrigatoria;
            new ChangePassw { Owner = this }.ShowDialog();
        }

        /// <summary>
        /// Fills the shared lists of Variaveis for the signed-in user.
        /// </summary>
        private async void CarregaListas(int idAcess)
        {
            try
            {
                // The loads run one after another. A failure in any of them skips the ones after
                // it and leaves those lists as they were.
                Variaveis.ListSystems = await new SystemsDAO().SelectSystems(idAcess);
                Variaveis.ListWebSites = await new WebSitesDAO().SelectWebSites(idAcess);
                Variaveis.ListDesktopApps = await new DesktopAppsDAO().SelectDesktopApps(idAcess);
                Variaveis.ListMateriais = await new MateriaisDAO().List(idAcess);
                Variaveis.ListDesktopAppsTitles = await new DesktopAppsTitlesDAO().SelectDesktopAppsTitles();
                Variaveis.ListDesktopAppsElements = await new DesktopAppsElementsDAO().SelectDesktopAppsElements();
                // Request parameters are chosen by the IDs of the loaded systems, so this must
                // follow ListSystems: systems 1 and 2 give the list [1, 2].
                if (Variaveis.ListSystems != null)
                    Variaveis.ListRequestsParams = await new RequestsParamsDAO().ListRequestsParams(Variaveis.ListSystems.Select(s => s.ID).ToList());
            }
            catch (Exception ex)
            {
                // False means logged only, with no message shown to the user.
                LogSSO.LogRegister(ex, false);
            }
        }

        private void Utilizado(object sender, InputEventArgs e)
        {
            Variaveis.Utilizacao = DateTime.Now;
        }

        /// <summary>
        /// After TempoOcioso minutes without input, hides this window behind the sign-in screen. If
        /// that screen signed in anew, the new main window takes over and this one closes.
        /// </summary>
        private void VerificaOcioso(object sender, EventArgs e)
        {
            // With TempoOcioso 10 and the last input 9 minutes ago, the difference is under 10
            // minutes, so nothing happens.
            if (DateTime.Now - Variaveis.Utilizacao < TimeSpan.FromMinutes(Properties.Settings.Default.TempoOcioso))
                return;

            // ShowDialog keeps pumping messages, so the timer is stopped to keep later ticks from
            // opening a second Login while this one is open.
            timerOcioso.Stop();
            Hide();
            new Login(true).ShowDialog();

            // The decision rests on the application's main window, not on the dialog's result. If
            // it is no longer this window, this one closes instead of resuming.
            if (Application.Current.MainWindow != this)
            {
                Close();
                return;
            }
            Show();
            // Resetting the time before restarting matters: otherwise the next tick would still
            // see the old time and lock again at once.
            Variaveis.Utilizacao = DateTime.Now;
            timerOcioso.Start();
        }

        private void btnAnotacoes_Click(object sender, RoutedEventArgs e)
        {
            FramePagina.Navigate(new PageAnotacoes());
        }

        private void btnCalculadora_Click(object sender, RoutedEventArgs e)
        {
            FramePagina.Navigate(new PageCalculadora());
        }

        private void btnPaint_Click(object sender, RoutedEventArgs e)
        {
            FramePagina.Navigate(new PagePaint());
        }
    }
}
