/*
 * Runs the launcher's main screen. On load it adapts the service buttons to the flags in
 * AppState.empresa, and each button either opens a site page in the browser or starts a local
 * program. For the professional and photobook flows, a list of required files is checked under a
 * folder in AppState.MachineFingerprint. If any file is missing, a progress alert opens, the
 * download fields are filled and a background thread starts; ConcluirDownload copies shell.exe and
 * launches, while FalhaDownload closes the alert and reports the error. Launching picks a
 * development location, saves it to settings, starts shell.exe with the client's data as quoted
 * positional arguments and closes the window. Meanwhile, a thread started by the constructor
 * fetches an update description and replaces shell.exe only when the downloaded file's MD5 matches
 * the published one.
 */
#pragma warning disable 1591

namespace AlertDialogs {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Xml;
    using PelveVik;
    using PelveVik.Dominio.Entidades;
    
    
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : System.Windows.Window {
        
        #pragma warning disable 169
        /// <summary>
        /// Progress alert opened when a download starts; AtualizarTela writes progress text into
        /// it, ConcluirDownload hides it and FalhaDownload closes it.
        /// </summary>
        private AlertWindow _alerta;
        
        /// <summary>
        /// Set to true only by the single-argument AtualizarTela overload; nothing in this class
        /// resets it.
        /// </summary>
        private bool _downloadArquivoConcluido = false;
        
        /// <summary>
        /// Number of entries in the list being downloaded, taken from the chosen AppState list when
        /// the download starts.
        /// </summary>
        private int _totalArquivos = 0;
        
        /// <summary>
        /// New list holding the entries of AppState.lArquivosProfissional or
        /// AppState.lArquivosFotolivro, filled before the download thread is started.
        /// </summary>
        private List<Arquivo> _lArquivosBaixar;
        
        /// <summary>
        /// Destination folder of the current download, either the Servicos or the Fotolivro folder
        /// under AppState.MachineFingerprint.
        /// </summary>
        private string pasta;
        
        /// <summary>
        /// Selects the finish path in ConcluirDownload: GradeKind.SERVICO leads to the professional
        /// launch, any other value to the photobook launch.
        /// </summary>
        private GradeKind tipoOperacao;
        
        /// <summary>
        /// Order kind sent as the last argument to the photobook program: the photobook button sets
        /// 0, the binding button sets 1; only IniciarAplicativoFotoLivro reads it.
        /// </summary>
        private int idTipoPedido;
        #pragma warning restore 169
        
        public MainWindow() {
            this.InitializeComponent();

            // Fant scaling gives higher-quality resampling of the header and footer images when
            // the window is resized.
            RenderOptions.SetBitmapScalingMode(this.HeaderImageBrush, BitmapScalingMode.Fant);
            RenderOptions.SetBitmapScalingMode(this.FooterImageBrush, BitmapScalingMode.Fant);

            // The update check runs on its own thread, so the constructor does not wait for the
            // network.
            this.ChecarNovaVersao();
            this.CompanyNameText.Text = AppState.empresa.nome;

            try
            {
                // Reading the setting is wrapped so that a failure in the settings store leaves
                // the window state unchanged instead of stopping construction.
                if (!PelveVik.Properties.Settings.Default.abrirEmTelaCheia)
                    this.WindowState = WindowState.Normal;
            }
            catch
            { 
                
            } 
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            //animação de entrada dos botões
            if (AppState.habilitarAnimacoes)
                AnimationHelper.animarLoad(this.LoadingPanel, 1, 0.26, null);
            // Freezing makes the brush read-only, which lets WPF skip change tracking for it;
            // after this it can no longer be modified.
            FooterImageBrush.Freeze();

            //se a empresa não tem cadastro de fotos de encadernação, desativar o botão, e liberar espaço para os demais botões
            if (!AppState.empresa.isFotoEncadernacao)
            {
                // The same steps repeat for the three services: drop the fill, zero the thickness,
                // detach the click handler, reset cursor and tooltip, and show a flat background
                // image, so the button looks and acts inert.
                BindingButton.Fill = null;
                BindingButton.ToThickness = new Thickness(0);

                // Removing a new delegate instance works because delegate equality compares target
                // and method, so any handler attached with this method is detached.
                BindingButton.MouseLeftButtonUp -= new MouseButtonEventHandler(btnEncadernacao_MouseLeftButtonUp);
                BindingButton.Cursor = Cursors.Arrow;
                BindingButton.ToolTip = null;
                BindingButton.Background = new ImageBrush(new BitmapImage(new Uri("imagens/aparencia/BG-encadernacao-sagital2.png", UriKind.Relative)));
            }

            //se a empresa não tem cadastro de fotos de fotolivro, desativar o botão, e liberar espaço para os demais botões
            if (!AppState.empresa.isFotoLivro)
            {
                // Same disabling steps as the binding button, for the photobook button and its own
                // background image.
                PhotoBookButton.Fill = null;
                PhotoBookButton.ToThickness = new Thickness(0);

                PhotoBookButton.MouseLeftButtonUp -= new MouseButtonEventHandler(btnFotolivro_MouseLeftButtonUp);
                PhotoBookButton.Cursor = Cursors.Arrow;
                PhotoBookButton.ToolTip = null;
                PhotoBookButton.Background = new ImageBrush(new BitmapImage(new Uri("imagens/aparencia/BG-fotolivro-sagital.png", UriKind.Relative)));
            }

            //se a empresa não tem tabela de preços, desativar o botão de profissional
            if (!AppState.empresa.isProfissional)
            {
                // Same disabling steps, for the professional button when the company has no price
                // table.
                ProfessionalButton.Fill = null;
                ProfessionalButton.ToThickness = new Thickness(0);
                
                ProfessionalButton.MouseLeftButtonUp -= new MouseButtonEventHandler(btnProfissional_MouseLeftButtonUp);
                ProfessionalButton.Cursor = Cursors.Arrow;
                ProfessionalButton.ToolTip = null;
                ProfessionalButton.Background = new ImageBrush(new BitmapImage(new Uri("imagens/aparencia/BG-profissional-sagital.png", UriKind.Relative)));
                
            }

            //se a empresa não for online, remover o botao de online
            if (!AppState.empresa.isOnline)
                OnlineButton.Visibility = System.Windows.Visibility.Hidden;

            //se a empresa não tem fotografo, esconder o botão de fotografo
            if (AppState.empresa.idFotografo <= 0)
                PhotographerButton.Visibility = System.Windows.Visibility.Hidden;
            else
            { 
                //deixar o botão de pedidos com espaço para o de fotografo
                OrdersButton.ToThickness = new Thickness(20, 0, 20, 0);
                // With a photographer present, the orders button gets side margins and the
                // photographer card is shown next to it.
                PhotographerCard.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // Handler cleanup and the forced collection happen in FecharLab.
            this.FecharLab();
        }

        #region [ Botoes ]

        private void btnPedidos_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            #region [ Abrir link Meus Pedidos Online ]
            // The prefix ends in "TabId=", so the encrypted query built below becomes its value;
            // TelaDestino is 3 here and 1 in btnMeusDados.
            StringBuilder sb = new StringBuilder("http://www.fotolab.example/DesktopModules/DORSANO/Default.aspx?TelaDestino=3&TabId=");
            StringBuilder pgUrl = new StringBuilder();
            pgUrl.Append("UserID=");
            // For example, idCliente 42 gives "UserID=42&OutDomain=1_1&Origem=N" before
            // encryption.
            pgUrl.Append(AppState.cliente.idCliente.ToString());
            pgUrl.Append("&OutDomain=1_1&Origem=");
            pgUrl.Append("N");

            // The whole query goes through Rijndael.Criptografar and the result is appended after
            // TabId=.
            sb.Append(Rijndael.Criptografar(pgUrl.ToString()));

            try
            {
                // Process.Start is handed a URL and relies on the shell to open it; any exception
                // it throws is turned into an alert.
                Process.Start(sb.ToString());
            }
            catch
            {
                AlertWindow.ShowAlert(this, "Não foi possível acessar o endereço da página: ", "Erro", ItemKind.Erro, StatusKind.Ok, true);
            }

            pgUrl.Clear();
            #endregion

        }

        private void btnMeusDados_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            #region [ Abrir link Meus Dados Online ]
            // Same construction as btnPedidos, with TelaDestino=1.
            StringBuilder sb = new StringBuilder("http://www.fotolab.example/DesktopModules/DORSANO/Default.aspx?TelaDestino=1&TabId=");
            StringBuilder pgUrl = new StringBuilder();
            pgUrl.Append("UserID=");
            pgUrl.Append(AppState.cliente.idCliente.ToString());
            pgUrl.Append("&OutDomain=1_1&Origem=");
            pgUrl.Append("N");

            sb.Append(Rijndael.Criptografar(pgUrl.ToString()));

            try
            {
                Process.Start(sb.ToString());
            }
            catch
            {
                AlertWindow.ShowAlert(this, "Não foi possível acessar o endereço da página: ", "Erro", ItemKind.Erro, StatusKind.Ok, true);
            }
            
            sb.Clear();
            #endregion
        }

        private void btnProfissional_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.IniciarProcessoProfissional();
        }

        private void btnFotolivro_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // 0 marks a photobook order in the last argument passed to the launched program.
            this.idTipoPedido = 0;
            this.IniciarProcessoFotolivro();
        }

        private void btnEncadernacao_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // 1 marks a binding order; both buttons share the same file check and the Fotolivro
            // folder.
            this.idTipoPedido = 1;
            this.IniciarProcessoFotolivro();
        }

        private void btnOnline_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // TabId carries the company id encoded by FrmLoginCripto, whose random parts make the
            // value differ on each call.
            Process.Start(string.Format("http://www.fotolab.example/DesktopModules/DORSANO/Default.aspx?TabId={0}", this.FrmLoginCripto(AppState.empresa.idEmpresa)));
        }

        private void btnFotografo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The photographer id goes into the URL as plain digits.
            Process.Start(string.Format("http://www.fotolab.example/DesktopModules/DORSANO/Default.aspx?TabId={0}", AppState.empresa.idFotografo));
        }

        #endregion

        private void IniciarProcessoProfissional()
        {
            // Required files for the professional service live in a Servicos folder under
            // AppState.MachineFingerprint.
            string pastaPai = Path.Combine(AppState.MachineFingerprint, "Servicos");
            // Stays false when the folder is absent, which forces a download.
            bool arquivosValidos = false;

            if (Directory.Exists(pastaPai))
            {
                // Assumed valid until a required file is found missing.
                arquivosValidos = true;
                //verificar se todos os arquivos estão nos diretorios
                foreach (Arquivo oArquivo in AppState.lArquivosProfissional)
                {
                    // Names are normalized before the check, so "Foto_IdEmpresa_600 x 600.JPG"
                    // becomes "Foto_idEmpresa_600x600.jpg". Only these exact variants are
                    // rewritten; "IDEMPRESA" or "Jpeg" pass through unchanged.
                    string arq = oArquivo.nome.Replace("idempresa", "idEmpresa");
                    arq = arq.Replace("IdEmpresa", "idEmpresa");

                    arq = arq.Replace("BMP", "bmp");
                    arq = arq.Replace("Bmp", "bmp");
                    arq = arq.Replace("JPG", "jpg");
                    arq = arq.Replace("Jpg", "jpg");
                    arq = arq.Replace("600X600", "600x600");
                    arq = arq.Replace("600 x 600", "600x600");

                    // A file with a directory is looked up in that subfolder, otherwise directly
                    // in pastaPai; the first missing file ends the loop.
                    if (oArquivo.diretorio != null) {
                        if (!File.Exists(Path.Combine(pastaPai, oArquivo.diretorio, arq) ))
                        {    
                            arquivosValidos = false;
                            break;
                        }
                    }
                    else
                        if (!File.Exists(Path.Combine(pastaPai, arq)))
                        {
                            arquivosValidos = false;
                            break;
                        }
                }
            }
            // Any missing file triggers a full download: the Servicos folder is deleted first,
            // with errors such as a missing folder ignored.
            if (!arquivosValidos)
            {
                //baixar arquivos do site
                try { Directory.Delete(pastaPai, true); }
                catch { }

                // The alert stays open while the background thread runs, until ConcluirDownload or
                // FalhaDownload ends it.
                _alerta = AlertWindow.ShowAlertWindow(this, "", "Aguarde baixando arquivos...", StatusKind.Nenhum, true);
                _totalArquivos = AppState.lArquivosProfissional.Count;
                _lArquivosBaixar = new List<Arquivo>();
                // A separate list is filled, so changes to it leave AppState.lArquivosProfissional
                // untouched.
                _lArquivosBaixar.AddRange(AppState.lArquivosProfissional);
                pasta = pastaPai;
                tipoOperacao = GradeKind.SERVICO;

                // The thread is started only after all download fields are set.
                new Thread(new ThreadStart(this.DownloadArquivosServico)).Start();
            }
            else //já está pronto, iniciar aplicativo
                this.IniciarAplicativo();
        }

        private void IniciarProcessoFotolivro()
        {
            // Photobook and binding files live in a Fotolivro folder under
            // AppState.MachineFingerprint.
            string pastaPai = Path.Combine(AppState.MachineFingerprint, "Fotolivro");
            bool arquivosValidos = false;

            if (Directory.Exists(pastaPai))
            {
                arquivosValidos = true;
                //verificar se todos os arquivos estão nos diretorios
                foreach (Arquivo oArquivo in AppState.lArquivosFotolivro)
                {
                    string arq = oArquivo.nome.Replace("idempresa", "idEmpresa");
                    arq = arq.Replace("IdEmpresa", "idEmpresa");

                    arq = arq.Replace("BMP", "bmp");
                    arq = arq.Replace("Bmp", "bmp");
                    arq = arq.Replace("JPG", "jpg");
                    arq = arq.Replace("Jpg", "jpg");
                    arq = arq.Replace("600X600", "600x600");
                    arq = arq.Replace("600 x 600", "600x600");

                    if (oArquivo.diretorio != null)
                    {
                        if (!File.Exists(Path.Combine(pastaPai, oArquivo.diretorio, arq)) )
                        {
                            arquivosValidos = false;
                            break;
                        }
                    }
                    else
                        if (!File.Exists(Path.Combine(pastaPai, arq)) )
                        {
                            arquivosValidos = false;
                            break;
                        }
                    
                }
            }
            // Unlike the professional flow, the existing Fotolivro folder is not deleted before
            // downloading, so files already there stay in place.
            if (!arquivosValidos)
            {
                //baixar arquivos do site
                _alerta = AlertWindow.ShowAlertWindow(this, "", "Aguarde baixando arquivos...", StatusKind.Nenhum, true);
                _totalArquivos = AppState.lArquivosFotolivro.Count;
                _lArquivosBaixar = new List<Arquivo>();
                _lArquivosBaixar.AddRange(AppState.lArquivosFotolivro);
                pasta = pastaPai;
                // GradeKind.PLP sends ConcluirDownload to the photobook launch.
                tipoOperacao = GradeKind.PLP;

                new Thread(new ThreadStart(this.DownloadArquivosFotolivro)).Start();
            }
            else //já está pronto, iniciar aplicativo
                this.IniciarAplicativoFotoLivro();
        }

        private void DownloadArquivosServico()
        {
            // Both thread entry points run the same DownloadArquivos; the finish path in
            // ConcluirDownload then depends on tipoOperacao.
            this.DownloadArquivos();
        }

        private void DownloadArquivosFotolivro()
        {
            this.DownloadArquivos();
        }

        private void ConcluirDownload()
        {
            // The alert is hidden with SaveAndHide before shell.exe is copied and the program
            // started.
            _alerta.SaveAndHide();
            if (tipoOperacao == GradeKind.SERVICO)
            {
                // The current shell.exe from the base folder overwrites the copy in Servicos, so
                // it carries any version installed by GetNewVersion.
                File.Copy(Path.Combine(AppState.MachineFingerprint, "shell.exe"), Path.Combine(AppState.MachineFingerprint, "Servicos", "shell.exe"), true);
                this.IniciarAplicativo();
                return;
            }
            // Any tipoOperacao other than SERVICO falls through to the Fotolivro copy and the
            // photobook launch.
            File.Copy(Path.Combine(AppState.MachineFingerprint, "shell.exe"), Path.Combine(AppState.MachineFingerprint, "Fotolivro", "shell.exe"), true);
            this.IniciarAplicativoFotoLivro();
        }

        private void FalhaDownload()
        {
            // The alert is closed, not hidden, before the error message is shown.
            _alerta.Close();
            AlertWindow.ShowAlert(this, "Não foi possível baixar os arquivos necessários.", "Atenção", ItemKind.Erro, StatusKind.Ok, true);
        }

        private void IniciarAplicativo()
        {
            // Counts the development locations flagged isProfissional.
            int quantidadeLocais = Enumerable.Count(Enumerable.Where(AppState.locaisRevelacao, e => e.isProfissional));
            if (quantidadeLocais > 1)
            {
                // With more than one candidate, AlertWindow2 is shown for "Servicos"; a cancel
                // result stops the launch, otherwise the code goes on to read
                // AppState.localRevelacao.
                if (AlertWindow2.Show(this, "Servicos") == LevelKind.AlertaResultado_Cancelar)
                    return;
            }
            else
            {
                // A single candidate is taken directly; with none, an error is shown and nothing
                // is launched.
                if (quantidadeLocais == 0)
                {
                    AlertWindow.ShowAlert(this, "Local de revelação não encontrado", "Erro", ItemKind.Erro, StatusKind.Ok, true);
                    return;
                }
                AppState.localRevelacao = Enumerable.First(Enumerable.Where(AppState.locaisRevelacao, e => e.isProfissional));
            }
           
            // The chosen location is stored in user settings and saved at once.
            PelveVik.Properties.Settings.Default.idEmpresaLocalRevelacao = AppState.localRevelacao.idEmpresaLocalRevelacao;
            PelveVik.Properties.Settings.Default.Save();

            // shell.exe is copied again before each launch, overwriting the copy inside Servicos.
            File.Copy(Path.Combine(AppState.MachineFingerprint, "shell.exe"), Path.Combine(AppState.MachineFingerprint, "Servicos", "shell.exe"), true);
            
            // Arguments are positional, each wrapped in double quotes: cep, desconto, idCliente,
            // idFotoTabelaPrecos, limitarPagamentosPorValor, nome, pasta, uf, location id,
            // PostalCode. Text values pass through EscaparArgumento; reordering changes which
            // value lands in each slot.
            Process.Start(Path.Combine(AppState.MachineFingerprint, "Servicos", "shell.exe"),
                string.Concat(new object[] {
                "\"", EscaparArgumento(AppState.cliente.cep),
                "\" \"", AppState.cliente.desconto,
                "\" \"", AppState.cliente.idCliente,
                "\" \"", AppState.cliente.idFotoTabelaPrecos,
                "\" \"", AppState.cliente.limitarPagamentosPorValor.ToString(),
                "\" \"", EscaparArgumento(AppState.cliente.nome),
                "\" \"", EscaparArgumento(AppState.cliente.pasta),
                "\" \"", EscaparArgumento(AppState.cliente.uf),
                "\" \"", AppState.localRevelacao.idEmpresaLocalRevelacao,
                "\" \"", EscaparArgumento(AppState.localRevelacao.PostalCode),
                "\"" })
                );

            //fechar tela
            this.Close();
        }

        private void IniciarAplicativoFotoLivro()
        {
            // Same location selection as IniciarAplicativo, filtered by isFotoLivro and using
            // "Fotolivro" for the chooser.
            int quantidadeLocais = Enumerable.Count(Enumerable.Where(AppState.locaisRevelacao, e => e.isFotoLivro));
            if (quantidadeLocais > 1)
            {
                if (AlertWindow2.Show(this, "Fotolivro") == LevelKind.AlertaResultado_Cancelar)
                    return;
            }
            else
            {
                if (quantidadeLocais == 0)
                {
                    AlertWindow.ShowAlert(this, "Local de revelação não encontrado", "Erro", ItemKind.Erro, StatusKind.Ok, true);
                    return;
                }
                AppState.localRevelacao = Enumerable.First(Enumerable.Where(AppState.locaisRevelacao, e => e.isFotoLivro));
            }

            PelveVik.Properties.Settings.Default.idEmpresaLocalRevelacao = AppState.localRevelacao.idEmpresaLocalRevelacao;
            PelveVik.Properties.Settings.Default.Save();
            
            // Same argument list as the service launch plus idTipoPedido as the eleventh; here no
            // copy is made first, since ConcluirDownload copies shell.exe after a download.
            Process.Start(Path.Combine(AppState.MachineFingerprint, "Fotolivro", "shell.exe"), 
                string.Concat(new object[] {
                "\"", EscaparArgumento(AppState.cliente.cep),
                "\" \"", AppState.cliente.desconto,
                "\" \"", AppState.cliente.idCliente,
                "\" \"", AppState.cliente.idFotoTabelaPrecos,
                "\" \"", AppState.cliente.limitarPagamentosPorValor.ToString(),
                "\" \"", EscaparArgumento(AppState.cliente.nome),
                "\" \"", EscaparArgumento(AppState.cliente.pasta),
                "\" \"", EscaparArgumento(AppState.cliente.uf),
                "\" \"", AppState.localRevelacao.idEmpresaLocalRevelacao,
                "\" \"", EscaparArgumento(AppState.localRevelacao.PostalCode),
                "\" \"", this.idTipoPedido,
                "\"" })
                );

            //fechar tela
            this.Close();
        }

        /// <summary>
        /// Protege aspas e barras de um valor passado entre aspas na linha de comando.
        /// </summary>
        private static string EscaparArgumento(object valor)
        {
            // Convert.ToString turns a null object into an empty string, so null and empty input
            // both return early.
            string texto = Convert.ToString(valor);
            if (string.IsNullOrEmpty(texto))
                return texto;
            // Matches a run of backslashes right before a double quote or the end of the text; the
            // run is doubled and a quote becomes \", following the Windows argument-parsing rules.
            // So a"b becomes a\"b, C:\x\ becomes C:\x\\ and the closing quote added by the caller
            // stays unescaped, while C:\x\y is unchanged.
            return Regex.Replace(texto, "(\\\\*)(\"|$)", m => m.Groups[1].Value + m.Groups[1].Value + (m.Groups[2].Value.Length > 0 ? "\\\"" : ""));
        }

        /// <summary>
        /// Atualiza a barra de progresso, a velocidade de download e a porcentagem de download. 
        /// </summary>        
        private void AtualizarTela(string idArquivo, int porcentagem, String velocidade, string tamanhoArquivo)
        {
            // The values are packed into a DownloadProgress so that the update goes through the
            // overload that marshals to the UI thread.
            var Barra = new DownloadProgress
            {
                filename = idArquivo,
                porcentagem = porcentagem,
                velocidade = velocidade,
                tamanhoArquivo = tamanhoArquivo
            };
            this.AtualizarTela(Barra);
        }

        private void AtualizarTela(string idArquivo)
        {
            // Only marks completion; the screen is not touched.
            _downloadArquivoConcluido = true;
        }

        private void AtualizarTela(DownloadProgress Barra)
        {
            // BeginInvoke posts the update to the UI thread without blocking the caller, which a
            // download thread needs; Render priority runs it ahead of lower-priority work.
            this.Dispatcher.BeginInvoke(
             System.Windows.Threading.DispatcherPriority.Render,
             new System.Action(() =>
             {
                 // The null check covers updates that arrive when no alert is set. The text reads
                 // like "capa.jpg: 40% - 1 MB/s de 5 MB".
                 if (_alerta != null)
                     _alerta.messageText.Text = string.Format("{0}: {1}% - {2} de {3}", Barra.filename, Barra.porcentagem, Barra.velocidade, Barra.tamanhoArquivo);
             }
             ));            
        }

        private void FecharLab()
        {
            try
            {
                // Detaches the window's own handlers and the button handlers, including those that
                // This_Loaded leaves attached.
                Loaded -= new RoutedEventHandler(This_Loaded);
                Closed -= new EventHandler(This_Closed);
                ProfessionalButton.MouseLeftButtonUp -= new MouseButtonEventHandler(btnProfissional_MouseLeftButtonUp);
                MyDataButton.MouseLeftButtonUp -= new MouseButtonEventHandler(btnMeusDados_MouseLeftButtonUp);
                OrdersButton.MouseLeftButtonUp -= new MouseButtonEventHandler(btnPedidos_MouseLeftButtonUp);

                // The animation is removed only under the same flag that started it in
                // This_Loaded.
                if (AppState.habilitarAnimacoes)
                    AnimationHelper.removerAnimacaoLoad(this.LoadingPanel);

                // Collect, wait for finalizers, collect again: objects released by finalizers
                // after the first pass are reclaimed in the second.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
            catch (Exception ex)
            {
                // Any failure during cleanup is logged and not rethrown, so the close goes on.
                Log.EscreverLog(new object[] { "Erro ao fechar a tela: ", ex });
            }
        }

        /// <summary>
        /// Retorna o codigo da empresa criptografado para o link do site
        /// </summary>
        /// <param name="idRedirecionarEmpresa"></param>
        /// <returns></returns>
        private string FrmLoginCripto(long idRedirecionarEmpresa)
        {
            // A new Random is made on each call; QuantCaracteres is 4 to 11, since the upper bound
            // is exclusive, and picks one of three digit-substitution tables: below 8, above 8 or
            // exactly 8.
            Random rnd = new Random();
            int QuantCaracteres = rnd.Next(4, 12);
            string StringC = "";
            if (QuantCaracteres < 8)
            {
                // Each digit is replaced by one character from the chosen table; a character
                // outside 0-9, such as the minus sign of a negative id, adds nothing.
                string strCript = idRedirecionarEmpresa.ToString();
                for (int i = 0; i < strCript.Length; i++)
                {
                    if (strCript[i] == '1')
                        StringC += ("O");
                    if (strCript[i] == '2')
                        StringC += ("V");
                    if (strCript[i] == '3')
                        StringC += ("X");
                    if (strCript[i] == '4')
                        StringC += ("D");
                    if (strCript[i] == '5')
                        StringC += ("R");
                    if (strCript[i] == '6')
                        StringC += ("N");
                    if (strCript[i] == '7')
                        StringC += ("E");
                    if (strCript[i] == '8')
                        StringC += ("9");
                    if (strCript[i] == '9')
                        StringC += ("b");
                    if (strCript[i] == '0')
                        StringC += ("U");
                }
            }
            else if (QuantCaracteres > 8)
            {
                string strCript = idRedirecionarEmpresa.ToString();
                for (int i = 0; i < strCript.Length; i++)
                {
                    if (strCript[i] == '1')
                        StringC += ("O");
                    if (strCript[i] == '2')
                        StringC += ("9");
                    if (strCript[i] == '3')
                        StringC += ("N");
                    if (strCript[i] == '4')
                        StringC += ("V");
                    if (strCript[i] == '5')
                        StringC += ("U");
                    if (strCript[i] == '6')
                        StringC += ("X");
                    if (strCript[i] == '7')
                        StringC += ("b");
                    if (strCript[i] == '8')
                        StringC += ("E");
                    if (strCript[i] == '9')
                        StringC += ("D");
                    if (strCript[i] == '0')
                        StringC += ("R");
                }
            }
            else
            {
                string strCript = idRedirecionarEmpresa.ToString();
                for (int i = 0; i < strCript.Length; i++)
                {
                    if (strCript[i] == '1')
                        StringC += ("O");
                    if (strCript[i] == '2')
                        StringC += ("R");
                    if (strCript[i] == '3')
                        StringC += ("b");
                    if (strCript[i] == '4')
                        StringC += ("U");
                    if (strCript[i] == '5')
                        StringC += ("9");
                    if (strCript[i] == '6')
                        StringC += ("V");
                    if (strCript[i] == '7')
                        StringC += ("X");
                    if (strCript[i] == '8')
                        StringC += ("N");
                    if (strCript[i] == '9')
                        StringC += ("E");
                    if (strCript[i] == '0')
                        StringC += ("D");
                }
            }
            // The count is appended, random digits are inserted and the count is also prepended.
            // For id 12 with count 5, the first table gives "OV", StrCripto is "OV5", random 37 at
            // position 2 gives "OV375", random 4 at position 4 gives "OV3745", and the result is
            // "5OV3745".
            string StrCripto = StringC + QuantCaracteres;
            string prefixo = QuantCaracteres.ToString();
            // Inserting one place before the end splits a two-digit count: with count 10, the
            // random digits land between the 1 and the 0.
            int posicao = StrCripto.Length - 1;
            // rnd.Next(0, 99) yields 0 to 98, so one or two digits; the later rnd.Next(0, 9)
            // yields 0 to 8.
            int aleatorio = rnd.Next(0, 99);
            string comAleatorio = StrCripto.Insert(posicao, aleatorio.ToString());
            // posicaoFinal is counted from StrCripto, not comAleatorio: after a one-digit first
            // value it is the end of the string, after a two-digit value it is one place before
            // the end.
            int posicaoFinal = StrCripto.Length + 1;
            aleatorio = rnd.Next(0, 9);
            return prefixo + comAleatorio.Insert(posicaoFinal, aleatorio.ToString());
        }

        #region [ Verificacao de nova versao ]
        /// <summary>
        /// Procura nova versão do aplicativo em segundo plano
        /// </summary>
        void ChecarNovaVersao()
        {
            try
            {
                // The update thread uses an STA apartment; errors while creating or starting it
                // are ignored.
                Thread t = new Thread(new ThreadStart(this.GetNewVersion));
                t.SetApartmentState(ApartmentState.STA);
                t.Start();
            }
            catch
            {
                //sem problemas
            }
        }

        void GetNewVersion()
        {
            try
            {
                using WebClient downloadClient = new WebClient();
                downloadClient.Encoding = Encoding.UTF8;

                // The update description is a small XML document fetched as a UTF-8 string.
                string versionXml = downloadClient.DownloadString(new Uri("http://www.fotolab.example/pelvevik/pelvevik.xml"));

                // XML do ultimo release
                var xmlDocumentXml = new XmlDocument();
                // With no resolver set, external DTDs or entities referenced by the XML are not
                // fetched.
                xmlDocumentXml.XmlResolver = null;
                xmlDocumentXml.LoadXml(versionXml);

                // item/update holds a path relative to the update folder; if the node is missing,
                // SelectSingleNode returns null, the InnerText access throws and the outer catch
                // ends the check.
                var updateUrl = "http://www.fotolab.example/pelvevik/" + xmlDocumentXml.SelectSingleNode("item/update").InnerText;
                var shellUri = new Uri(updateUrl);

                // Expected MD5 of the new shell.exe as hexadecimal text.
                var md5Publicado = xmlDocumentXml.SelectSingleNode("item/controllerMD5Hash").InnerText;

                FileDownloader downloader = new FileDownloader();
                // The file is downloaded to shell.exe.novo, so a failed or mismatched download
                // leaves shell.exe as it was.
                downloader.Baixar(updateUrl, AppState.MachineFingerprint, "shell.exe.novo");

                // Só substitui o shell.exe quando o arquivo baixado tem o MD5 publicado no XML.
                string novo = Path.Combine(AppState.MachineFingerprint, "shell.exe.novo");
                string md5Baixado;
                using (var md5 = System.Security.Cryptography.MD5.Create())
                using (var arquivo = File.OpenRead(novo))
                    md5Baixado = BitConverter.ToString(md5.ComputeHash(arquivo)).Replace("-", "");
                if (string.Equals(md5Baixado, md5Publicado.Trim(), StringComparison.OrdinalIgnoreCase))
                    File.Copy(novo, Path.Combine(AppState.MachineFingerprint, "shell.exe"), true);
                // The temporary file is deleted whether or not the hashes matched.
                File.Delete(novo);

                this.Dispatcher.Invoke(new System.Action(() =>
                {
                }), new object[0]);
            }
            catch
            {
                //Erro ao pegar a atualização ou erro de rede, não faz nada, evita exibição de exceptions
            }
        }

        #endregion
    }
}
