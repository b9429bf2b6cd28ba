using System;
using System.IO;
using System.Linq;
using System.Windows;

namespace AlertDialogs
{
    public static class Log
    {
        private static readonly object trava = new object();

        /// <summary>
        /// Appends one line, the date and the given values, to the log file.
        /// </summary>
        public static void EscreverLog(object[] dados)
        {
            string pasta = Path.Combine(AppState.AppDataFolder, "AlertDialogs");
            lock (trava)
            {
                Directory.CreateDirectory(pasta);
                File.AppendAllText(Path.Combine(pasta, "log.txt"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " "
                    + string.Join(" ", dados.Select(d => Convert.ToString(d).Replace(Environment.NewLine, " | "))) + Environment.NewLine);
            }
        }
    }

    public static class Methods
    {
        /// <summary>
        /// Logs the error and shows it to the user.
        /// </summary>
        public static void mensagem_erro(string mensagem, Exception erro)
        {
            Log.EscreverLog(new object[] { mensagem, erro });
            MessageBox.Show(mensagem + Environment.NewLine + erro.Message, mensagem, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
