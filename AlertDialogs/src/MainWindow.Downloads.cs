namespace AlertDialogs {
    using System;
    using System.IO;
    using System.Windows.Input;
    using PelveVik.Dominio.Entidades;

    public partial class MainWindow {

        /// <summary>
        /// Nome com que o arquivo é salvo: o mesmo que IniciarProcessoProfissional e
        /// IniciarProcessoFotolivro procuram.
        /// </summary>
        private static string NomeLocal(string nome) {
            string[] trocas = { "idempresa", "idEmpresa", "IdEmpresa", "idEmpresa", "BMP", "bmp", "Bmp", "bmp",
                "JPG", "jpg", "Jpg", "jpg", "600X600", "600x600", "600 x 600", "600x600" };
            for (int i = 0; i < trocas.Length; i += 2)
                nome = nome.Replace(trocas[i], trocas[i + 1]);
            return nome;
        }

        /// <summary>
        /// Baixa do web service os arquivos de _lArquivosBaixar para a pasta do módulo e, na
        /// thread da interface, conclui ou informa a falha.
        /// </summary>
        private void DownloadArquivos() {
            try {
                foreach (Arquivo oArquivo in _lArquivosBaixar) {
                    string relativo = oArquivo.diretorio != null ? oArquivo.diretorio + "/" + oArquivo.nome : oArquivo.nome;
                    FileDownloader downloader = new FileDownloader();
                    downloader.DownloadProgress += this.AtualizarTela;
                    downloader.DownloadCompleted += this.AtualizarTela;
                    downloader.Baixar("files/" + tipoOperacao + "/" + relativo,
                        oArquivo.diretorio != null ? Path.Combine(pasta, oArquivo.diretorio) : pasta, NomeLocal(oArquivo.nome));
                }
                this.Dispatcher.Invoke(new Action(this.ConcluirDownload));
            }
            catch (Exception ex) {
                Log.EscreverLog(new object[] { "Erro ao baixar os arquivos: ", ex });
                this.Dispatcher.Invoke(new Action(this.FalhaDownload));
            }
        }

        /// <summary>
        /// F12 abre as opções.
        /// </summary>
        private void This_KeyUp(object sender, KeyEventArgs e) {
            if (e.Key == Key.F12)
                new SettingsOverlay().ShowOver(this);
        }
    }
}
