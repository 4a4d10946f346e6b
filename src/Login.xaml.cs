/*
 * Runs the login window, which either checks typed credentials or takes them from the LockId
 * integration. The parameterless constructor tries to install a global low-level keyboard hook. If
 * the command-line arguments carry a pipe-quoted JSON user, it registers that user with
 * AcessDAO.IntegracaoAcesso and logs in through Acesso with the LockID flag. The bool constructor,
 * when Variaveis.LockId is set, launches LockID.exe and waits on a pipe before closing or exiting.
 * After a successful lookup, CarregaMainWindow removes the hook and opens MainWindow. The hook
 * handle is a static field shared by all instances.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using SyleLix.DAO;
using SyleLix.Support;
using System.Web.Script.Serialization;
using System.Reflection;
using System.Linq;
using System.Windows.Markup;
using System.Xml;
using System.IO;
using System.Runtime.InteropServices.Expando;
using SyleLix.Mapping;
using SyleLix.Mapping.LockId;
using MaterialDesignThemes.Wpf;
using System.Diagnostics.Eventing.Reader;

namespace SyleLix
{
    public partial class Login : Window
    {
        /// <summary>
        /// Expects parametro to be JSON whose name, cpf, userName and password fields map onto
        /// UserModel. The password goes to Acesso unchanged with lockid true, so it is not passed
        /// through Cryptography.Encrypt on this path.
        /// </summary>
        private async Task LoginLockId(string parametro)
        {
            try
            {
                UserModel resultado = new JavaScriptSerializer().Deserialize<UserModel>(parametro);

                bool insert = await new AcessDAO().IntegracaoAcesso(new Acess()
                {
                    Name = resultado.name,
                    CPF = resultado.cpf,
                    UserName = resultado.userName,
                    Passw = resultado.password
                });

                await Acesso(resultado.userName, resultado.password, true);
            }
            catch (Exception ex)
            {
                // A failure in parsing, registration or login hides the loading overlay so the
                // manual form can be used, and is logged with the flag set to true.
                GridLoad.Visibility = Visibility.Hidden;
                LogSSO.LogRegister(ex, true);
            }
        }

        /// <summary>
        /// Shared setup for both constructors. It must run first because every later step touches
        /// controls created by InitializeComponent.
        /// </summary>
        public void LoginComum()
        {
            InitializeComponent();
            lblVersao.Content = "Versão: " + Assembly.GetExecutingAssembly().GetName().Version?.ToString();
            this.Topmost = false;
        }

        public Login()
        {
            LoginComum();
            // The keyboard hook goes on before any argument parsing, so it is active in the LockId
            // path as well.
            Block();

            string[] msg = Environment.GetCommandLineArgs();
            Support.Config config = new Support.Config("00000000-0000-0000-0000-000000000000");
            string valorTeste = Cryptography.Encrypt("Data Source=mssql-prd.example,1433;Initial Catalog=ConectHome_db;Integrated Security=SSPI");

            if (msg.Count() > 0)
            {
                string valorRecebidoLock = string.Empty;
                // Drops every argument equal to the executable path in msg[0], not just the first
                // entry. The rest are joined with no separator, so any spaces that split the JSON
                // into several arguments are lost.
                msg = msg.Where(w => w != msg[0]).ToArray();
                foreach (string item in msg)
                {
                    valorRecebidoLock += item;
                }

                // The caller writes quotes as pipes. For example, the arguments {|userName|:|u1|,
                // and |password|:|p|} join and become {"userName":"u1","password":"p"}.
                valorRecebidoLock = valorRecebidoLock.Replace(@"|", "\"");

                // With no arguments beyond the executable, the string stays empty and the window
                // simply waits for a manual login.
                if (valorRecebidoLock != string.Empty)
                {
                    Variaveis.LockId = true;
                    GridLoad.Visibility = Visibility.Visible;
                    
                    // Not awaited: the constructor returns while the lookup runs, and the loading
                    // grid stays visible until Sucesso or the catch changes it.
                    LoginLockId(valorRecebidoLock);
                    return;
                }
                
            }
        }

        /// <summary>
        /// This constructor does not call Block, but hKeyboardHook is static, so a hook installed
        /// by an earlier instance and not yet removed stays active.
        /// </summary>
        public Login(bool ocioso)
        {
            LoginComum();

            if (Variaveis.LockId)
            {
                GridLoad.Visibility = Visibility.Visible;
                // The icon is built by parsing a XAML string. The xmlns declaration lets
                // XamlReader resolve the materialDesign prefix, and @IconKind is replaced with a
                // PackIcon kind name before parsing.
                string btnIcon = @"<materialDesign:PackIcon xmlns:materialDesign=""http://materialdesigninxaml.net/winfx/xaml/themes"" Name=""icon"" Width=""80"" Height=""80"" Kind=""@IconKind"" VerticalAlignment=""Center"" Foreground=""White"" Margin=""0,0,2,0""/>";
                btnIcon = btnIcon.Replace(@"@IconKind", "AccountLock");
                StringReader stringReaderBtn = new StringReader(btnIcon);
                XmlReader xmlReaderBtn = XmlReader.Create(stringReaderBtn);

                PackIcon reBtn = XamlReader.Load(xmlReaderBtn) as PackIcon;

                ButtonLoad.Content = reBtn;
                LabelLoad.Content = $"Aguandando liberação da aplicação LockId";
                this.Topmost = true;
                // Started without await, so the constructor finishes and the window can show while
                // LockID runs.
                IntegracaoLockId();

            }

        }

        private async Task IntegracaoLockId()
        {
            DirectoryInfo diretorioAtual = new DirectoryInfo(Directory.GetCurrentDirectory());
            DirectoryInfo diretorioPai = diretorioAtual.Parent;

            // DirectoryInfo converts to its path string, so a working directory of C:\App\bin
            // yields C:\App\LockID\LockID.exe. The base is the working directory, not the
            // executable's folder.
            string caminhoLockId = diretorioPai + @"\LockID\LockID.exe";

            try
            {
                Process.Start(caminhoLockId, "ConnectHome");
            }
            catch (Exception ex)
            {
                GridLoad.Visibility = Visibility.Hidden;
                LogSSO.LogRegister(ex, true);
                return;
            }

            // A true result from the pipe closes this window; any other result ends the whole
            // process.
            Task<bool> ok = ComunicacaoPipe.ReceptorPipe();
            await ok;

            if (ok.Result)
            {
                this.Topmost = true;
                this.Close();
                return;
            }
            Environment.Exit(0);
        }

        /// <summary>
        /// Sequential layout lets Marshal.PtrToStructure copy the KBDLLHOOKSTRUCT that Windows
        /// passes in lParam, field by field in this order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class KeyBoardHookStruct
        {
            public int vkCode;
            public int scanCode;
            public int flags;
            public int time;
            public int dwExtraInfo;
        }

        public delegate int HookProc(int nCode, int wParam, IntPtr lParam);
        static int hKeyboardHook;
        /// <summary>
        /// Value 13 selects the low-level keyboard hook, which sees keystrokes for the whole
        /// desktop rather than only this thread.
        /// </summary>
        private const int WH_KEYBOARD_LL = 13;
        public const int WM_KEYDOWN = 0x100;
        public const int WM_KEYUP = 0x101;
        public const int WM_SYSKEYDOWN = 0x104;
        public const int WM_SYSKEYUP = 0x105;
        public const int VK_TAB = 0x9;
        public const int VK_MENU = 0x12;
        public const int VK_ESCAPE = 0x1B;
        public const int VK_F4 = 0x73;
        public const int VK_LWIN = 0x5B;
        public const int VK_RWIN = 0x5C;
        public const int VK_CONTROL = 0x11;
        public const int VK_LCONTROL = 0xA2;
        public const int VK_RCONTROL = 0xA3;
        // Declaração das funções para uso do hook
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true,
                        CallingConvention = CallingConvention.StdCall)]
        public static extern int SetWindowsHookEx(int idHook,
        HookProc lpfn, IntPtr hInstance, int threadId);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true,
                        CallingConvention = CallingConvention.StdCall)]
        public static extern bool UnhookWindowsHookEx(int idHook);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true,
                        CallingConvention = CallingConvention.StdCall)]
        public static extern int CallNextHookEx(int idHook, int nCode,
              int wParam, IntPtr lParam);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true,
                        CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr GetModuleHandle(string lpModuleName);

        /// <summary>
        /// Kept in a field so the delegate stays referenced while native code holds a pointer to
        /// it. If the garbage collector collected it, the hook callback would break.
        /// </summary>
        HookProc KeyboardHookProcedure;

        public void HookStart()
        {
            try
            { // Você pode colocar um MessageBox.Show para debugar o hook

                // Prevents a second hook when one is already installed. Passing thread id 0 with
                // the module handle makes the hook global.
                if (hKeyboardHook == 0)
                {
                    KeyboardHookProcedure =
                    new HookProc(KeyboardHookProc);
                    using (Process curProcess = Process.GetCurrentProcess())
                    {
                        using (ProcessModule curModule =
                          curProcess.MainModule)
                        {
                            IntPtr h =
                            GetModuleHandle(curModule.ModuleName);
                            hKeyboardHook = SetWindowsHookEx(
                            WH_KEYBOARD_LL,
                            KeyboardHookProcedure,
                            h,
                            0);
                        }
                    }

                }
                // Both HookStop and the throw end in the empty catch below, so callers are not
                // told of a failed install and hKeyboardHook stays 0.
                if (hKeyboardHook == 0)
                {
                    int errorCode = Marshal.GetLastWin32Error();
                    HookStop();
                    throw new Exception("SetWindowsHookEx() function failed. " +
                    "Error code: " + errorCode.ToString());
                }
            }
            catch (Exception)
            {
            }
        }

        public void HookStop()
        {
            try
            {
                bool retKeyboard = true;

                // The handle is zeroed even when unhooking fails, so a later HookStart will
                // install a fresh hook.
                if (hKeyboardHook != 0)
                {
                    retKeyboard = UnhookWindowsHookEx(hKeyboardHook);
                    hKeyboardHook = 0;


                }

                if (!retKeyboard)
                    throw new Exception("UnhookWindowsHookEx failed.");


            }
            catch (Exception)
            {
            }
        }

        private int KeyboardHookProc(int nCode, int wParam, IntPtr lParam)
        {
            try
            {
                KeyBoardHookStruct kbh =
                (KeyBoardHookStruct)Marshal.PtrToStructure(lParam,
                typeof(KeyBoardHookStruct));

                bool teclaBloqueada = false;

                // Only key-down messages are tested; key-up messages are always passed on.
                switch (wParam)
                {
                    case WM_KEYDOWN:
                    case WM_SYSKEYDOWN:

                        

                        // A flags value of 32 is the Alt-down bit and 1 is the extended-key bit,
                        // so this blocks Alt+Tab, Alt+Esc, Alt+F4, either Windows key and plain
                        // Escape. The comparison is exact, so a key whose flags carry other bits
                        // as well, such as an injected one, gets through.
                        teclaBloqueada = ((kbh.vkCode == VK_TAB && kbh.flags == 32) ||
                                      (kbh.vkCode == VK_ESCAPE && kbh.flags == 32) ||
                                      (kbh.vkCode == VK_F4 && kbh.flags == 32) ||
                                      (kbh.vkCode == VK_LWIN && kbh.flags == 1) || // Tecla WIN esquerda
                                      (kbh.vkCode == VK_RWIN && kbh.flags == 1) || // Tecla WIN direita
                                       (kbh.vkCode == VK_ESCAPE && kbh.flags == 0));

                        break;
                }

                // Returning a nonzero value swallows the key, so no other hook or window receives
                // it.
                if (teclaBloqueada)
                    return 1;
                else
                    // CallNextHookEx mantém os outros processos funcionando
                    return CallNextHookEx(hKeyboardHook, nCode, wParam, lParam);
            }
            catch (Exception)
            {
                // If the struct cannot be read, the key is swallowed as well.
                return 1;
            }
        }
        
        private void Block()
        {
            HookStart();
        }

        private void Unlock()
        {
            HookStop();
        }

        private async void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            GridLoad.Visibility = Visibility.Visible;
            // Not awaited. The loading grid shown above is later hidden by Erro or by the catch in
            // Acesso, or it gets the success icon.
            Acesso(tbUser.Text, passw.Password);
        }

        private async Task Sucesso(Acess acess)
        {
            string btnIcon = @"<materialDesign:PackIcon xmlns:materialDesign=""http://materialdesigninxaml.net/winfx/xaml/themes"" Name=""icon"" Width=""100"" Height=""100"" Kind=""@IconKind"" VerticalAlignment=""Center"" Foreground=""DarkGreen"" Margin=""0,0,2,0""/>";
            btnIcon = btnIcon.Replace(@"@IconKind", "CheckCircle");
            StringReader stringReaderBtn = new StringReader(btnIcon);
            XmlReader xmlReaderBtn = XmlReader.Create(stringReaderBtn);
            PackIcon reBtn = XamlReader.Load(xmlReaderBtn) as PackIcon;
            ButtonLoad.Content = reBtn;
            LabelLoad.Content = $"Acesso liberado, por favor aguarde...";
            // The short delay lets the UI draw the check icon before the main window is created.
            await Task.Delay(10);

            await CarregaMainWindow(acess);
            return;
        }

        private async Task CarregaMainWindow(Acess acess)
        {
            await Task.Delay(10);

            // The hook is removed before MainWindow opens, so the blocked keys work again in the
            // rest of the application. MainWindow becomes the application's main window before
            // this one closes.
            Unlock();
            Application.Current.MainWindow = new MainWindow(acess);
            Application.Current.MainWindow.Show();
            this.Close();
        }

        private async Task Erro()
        {
            GridLoad.Visibility = Visibility.Hidden;
            tbCredencialIncorreta.Visibility = Visibility.Visible;
            mdPassw.Foreground = Brushes.DarkRed;
            mdUserName.Foreground = Brushes.DarkRed;

            await Task.Delay(3000);
            mdPassw.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF3580BF");
            mdUserName.Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF3580BF");

            tbCredencialIncorreta.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Both paths call SelectAcess and treat a null result as a failed login. The manual path
        /// encrypts the typed password first, while the LockId path sends the password as received
        /// and sets LockID to true.
        /// </summary>
        private async Task Acesso(string usuario, string senha, bool lockid = false)
        {
            try
            {
                Acess acess;

                if (lockid)
                {
                    acess = await new AcessDAO().SelectAcess(new Acess()
                    {
                        UserName = usuario,
                        Passw = senha,
                        LockID = true
                    });
                }
                else
                {
                    acess = await new AcessDAO().SelectAcess(new Acess()
                    {
                        UserName = usuario,
                        Passw = Cryptography.Encrypt(senha),

                    });
                }
                // The password box is cleared after the lookup, whatever its outcome.
                passw.Password = "";
                if (acess != null)
                {

                    // The token is stored globally before the main window opens, so code that
                    // reads Variaveis.Token finds it set.
                    Variaveis.Token = acess.Token;
                    await Sucesso(acess);
                    return;
                }
                Erro();

            }
            catch (Exception ex)
            {
                GridLoad.Visibility = Visibility.Hidden;
                LogSSO.LogRegister(ex, true);
            }
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Ends the whole process at once rather than only this window.
            Environment.Exit(0);
        }
    }
}
