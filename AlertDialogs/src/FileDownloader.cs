using System;
using System.IO;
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

        #region Métodos
        /// <summary>
        /// Baixa o arquivo do endereço (relativo ao web service, ou absoluto) para pasta\arquivo,
        /// informando o progresso. Em caso de falha, avisa por DownloadFailed e lança a exceção.
        /// </summary>
        public void Baixar(string url, string pasta, string arquivo)
        {
            arquivoBaixar = Path.Combine(pasta, arquivo);
            arquivoAtual = arquivo;
            velocidadeEStempo = Stopwatch.StartNew();
            try
            {
                Directory.CreateDirectory(pasta);
                using (meuWebClient = new WebClient())
                using (Stream origem = meuWebClient.OpenRead(new Uri(new Uri(CertificateValidation.Host), url)))
                using (Stream destino = File.Create(arquivoBaixar))
                {
                    long tamanho;
                    long.TryParse(meuWebClient.ResponseHeaders[HttpResponseHeader.ContentLength], out tamanho);
                    byte[] buffer = new byte[8192];
                    long recebidos = 0;
                    int lidos;
                    while ((lidos = origem.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        destino.Write(buffer, 0, lidos);
                        recebidos += lidos;
                        double segundos = Math.Max(velocidadeEStempo.Elapsed.TotalSeconds, 0.001);
                        DownloadProgress?.Invoke(arquivoAtual, tamanho > 0 ? (int)(recebidos * 100 / tamanho) : 0,
                            string.Format("{0:0.0} kb/s", recebidos / 1024d / segundos), string.Format("{0:0.00} MB", tamanho / 1048576d));
                    }
                }
            }
            catch (Exception e)
            {
                if (File.Exists(arquivoBaixar))
                    File.Delete(arquivoBaixar);
                DownloadFailed?.Invoke(arquivoAtual, e);
                throw;
            }
            DownloadCompleted?.Invoke(arquivoAtual);
        }
        #endregion
    }
}
