using System;
using System.Windows;
using System.Windows.Controls;
using System.Net;
using System.Diagnostics;
using System.Windows.Media.Animation;
using System.Timers;
using System.Xml.Xsl;
using System.Windows.Interop;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters;

namespace AlertDialogs
{
    /// <summary>
    /// The delegate types are nested, so code outside this class names them as
    /// FileDownloader.DownloadProgressHandler and so on. An event with no subscribers is null, so
    /// raising one needs a null check. Progress is reported as an int percentage, while speed and
    /// file size arrive as already formatted strings.
    /// </summary>
    public class FileDownloader
    {
        #region Campos
        private String arquivoAtual;
        private String arquivoBaixar;
        private System.Diagnostics.Stopwatch velocidadeEStempo;
        private System.Net.WebClient meuWebClient;
        #endregion

        #region Eventos
        /// <summary>
        /// Evento utilizado no download de um arquivo por meio da classe FileDownloader, algo ocorreu no download.
        /// </summary>
        public event DownloadProgressHandler DownloadProgress;
        /// <summary>
        /// Evento utilizado no download de um arquivo por meio da classe FileDownloader, um erro ocorreu durante o download.
        /// </summary>
        public event DownloadFailedHandler DownloadFailed;
        /// <summary>
        /// Evento utilizado no download de um arquivo por meio da classe FileDownloader, o download do arquivo foi concluído.
        /// </summary>
        public event DownloadCompletedHandler DownloadCompleted;
        #endregion

        #region Delegates
        /// <summary>
        /// Delegate utilizado no evento DownloadProgress.
        /// </summary>
        public delegate void DownloadProgressHandler(string filename, int porcentagem, string velocidade, string tamanhoArquivo);
        /// <summary>
        /// Delegate utilizado no evento DownloadFailed.
        /// </summary>
        public delegate void DownloadFailedHandler(string filename, Exception exception);
        /// <summary>
        /// Delegate utilizado no evento DownloadCompleted.
        /// </summary>
        public delegate void DownloadCompletedHandler(string filename);
        #endregion
    }
}
