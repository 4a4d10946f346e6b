using System;
using System.IO;
using System.Windows;

namespace SyleLix.Support
{
    /// <summary>
    /// Appends a dated line to SyleLix.log, beside the program.
    /// </summary>
    class LogSSO
    {
        private static readonly string arquivo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SyleLix.log");

        /// <summary>
        /// Logs the whole exception; with mostrar true, its message is also shown to the user.
        /// </summary>
        public static void LogRegister(Exception ex, bool mostrar)
        {
            LogMonitoring(ex.ToString());
            if (mostrar)
                MessageBox.Show(ex.Message);
        }

        public static void LogMonitoring(string mensagem)
        {
            lock (arquivo)
                File.AppendAllText(arquivo, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {mensagem}{Environment.NewLine}");
        }
    }
}
