/*
 * Runs the startup sequence in a loading window. The constructor ends the process when another
 * process with the same name is running, and IniciarProcessamento runs ProcessAll on a background
 * task. ProcessAll sets network defaults, loads configuration and resources through AppState and
 * shows the version. While atualizacaoForcada is true, it also asks the server for the latest
 * version, and when that version is newer it downloads the update, launches the updater and exits.
 * Status text and progress reach the UI thread through small context objects and a synchronous
 * Dispatcher.Invoke. On completion, LoginWindow opens and this window closes; a fault goes to
 * UpdateContext.TratarFalha together with the retry count.
 */
using System;  
using System.Diagnostics;  
using System.Net;  
using System.IO;  
using System.IO.Compression;  
using System.Windows;  
using System.Windows.Controls;  
using System.Threading;  
using System.Threading.Tasks;  
using System.Collections.Generic;  
using System.Security.Principal;  
using System.Linq;  
using System.Windows.Threading;  

  
namespace AlertDialogs  
{  
    public partial class MainWindow2 : Window  
    {  
        private double contadorProgresso;  
        private bool atualizacaoForcada;  
          
        /// <summary>  
        /// Construtor da janela MainWindow2.  
        /// </summary>  
        public MainWindow2()  
        {  
            InitializeComponent();  
            contadorProgresso = 0;  
            // This starts as true so that the first ProcessAll run checks for updates.
            // VerificarAtualizacao clears it once the server reports no newer version, so a later
            // ProcessAll run skips the check.
            atualizacaoForcada = true;  
            // This runs after InitializeComponent and can end the process before the window is
            // ever shown.
            VerificarInstanciaDuplicada();  
        }  

        /// <summary>  
        /// Informa o progresso atual na janela.  
        /// </summary>  
        private void InformarProgresso(double progresso)  
        {  
            OutputProgress(progresso);  
        }  

        /// <summary>  
        /// Informa uma mensagem de status na janela.  
        /// </summary>  
        private void InformarStatus(string mensagem)  
        {  
            OutputInfo(mensagem);  
        }  

        /// <summary>  
        /// Configura as conexões de rede.  
        /// </summary>  
        private void ConfigurarRede()  
        {  
            // Both are process-wide ServicePointManager settings, so they apply to every later
            // connection managed through ServicePointManager, not only to the version check.
            ServicePointManager.Expect100Continue = true;  
            ServicePointManager.DefaultConnectionLimit = 10;  
        }  

        /// <summary>  
        /// Executa todos os processos em uma nova tarefa e trata a conclusão ou a falha.  
        /// </summary>  
        /// <param name="tentativas">Número de tentativas já realizadas.</param>  
        private void IniciarProcessamento(int tentativas = 0)  
        {  
            // A new UpdateContext is created for each call so the attempt count and the owner
            // reach the fault handler, because the continuation delegate receives only the task.
            UpdateContext contexto = new UpdateContext();  
            contexto.Owner = this;  
            contexto.RetryCount = tentativas;  
            Task tarefa = Task.Factory.StartNew(new Action(ProcessAll));  
            // TaskScheduler.FromCurrentSynchronizationContext requires a synchronization context,
            // so this method must be called on the UI thread, and both continuations then run
            // there. Only one of them fires: OnlyOnRanToCompletion on success, and OnlyOnFaulted
            // when an exception escapes ProcessAll.
            tarefa.ContinueWith(new Action<Task>(ConcluirCarregamento), CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext());  
            tarefa.ContinueWith(new Action<Task>(contexto.TratarFalha), CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());  
        }  

        /// <summary>  
        /// Mostra uma mensagem de status pela thread da interface.  
        /// </summary>  
        private void OutputInfo(string mensagem)  
        {  
            StatusContext contexto = new StatusContext();  
            contexto.Owner = this;  
            contexto.Message = mensagem;  
            // Dispatcher.Invoke is synchronous, so the background caller waits until the UI thread
            // has run Exibir with this message.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(contexto.Exibir));  
        }  

        /// <summary>  
        /// Mostra o progresso pela thread da interface.  
        /// </summary>  
        private void OutputProgress(double progresso)  
        {  
            ProgressContext contexto = new ProgressContext();  
            contexto.Owner = this;  
            contexto.Progress = progresso;  
            // This uses the same synchronous hand-off as OutputInfo, with ProgressContext carrying
            // the progress value.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(contexto.Exibir));  
        }  
          
        /// <summary>  
        /// Verifica se já existe outra instância dos arquivos!.  
        /// </summary>  
        private void VerificarInstanciaDuplicada()  
        {  
            try  
            {  
                Process processoAtual = Process.GetCurrentProcess();  
                // Processes are matched by name only, so any other process with the same name ends
                // this one.
                Process[] outrosProcessos = Process.GetProcessesByName(processoAtual.ProcessName);  
                foreach (Process outroProcesso in outrosProcessos)  
                {  
                    if (outroProcesso.Id != processoAtual.Id)  
                    {  
                        // Environment.Exit ends this new instance immediately and leaves the one
                        // already running. Any exception during the lookup is swallowed and
                        // startup continues.
                        Environment.Exit(0);  
                        break;  
                    }  
                }  
                processoAtual.Dispose();  
            }  
            catch (Exception)  
            {  
            }  
        }  
  
        /// <summary>  
        /// Verifica se há uma nova versão e, se houver, baixa a atualização e inicia o atualizador.  
        /// </summary>  
        private void VerificarAtualizacao(int _NaoUtilizado = 0)  
        {  
            try  
            {  
                OutputInfo(Textos.TextLoading);  
  
                // Verificar versão.  
                Version versaoAtual = Application.ResourceAssembly.GetName().Version;  
                Dictionary<string, string> headerRequest = new Dictionary<string, string>();  
                headerRequest.Add(Textos.HeaderCOD, Textos.HeaderCOD_V);  
                // The header carries the running assembly's version string with every occurrence
                // of Textos.PontoVersao removed.
                headerRequest.Add(Textos.HeaderVersion, versaoAtual.ToString().Replace(Textos.PontoVersao, string.Empty));  
                AppState.DefinirModulo(GradeKind.Atualizacao);  
                // The AppState module is set before the request. The JSON reply is then
                // deserialized into an OperationResult whose objetoRetorno holds the latest
                // version as an int.
                Data.Repositories.OperationResult<int> NovaVersao = JsonHelper<Data.Repositories.OperationResult<int>>.Deserialize(CertificateValidation.Requisitar(FlagKind.VerificarVersao, GradeKind.Atualizacao, headerRequest, 0));  
                if (NovaVersao.status)  
                {  
                    string VersaoNormalizada = NovaVersao.objetoRetorno.ToString();  
                    Version versaoProcessada = new Version((int)char.GetNumericValue(VersaoNormalizada[0]), (int)char.GetNumericValue(VersaoNormalizada[1]), (int)char.GetNumericValue(VersaoNormalizada[2]), (int)char.GetNumericValue(VersaoNormalizada[3]));  
                    if (versaoProcessada > versaoAtual)  
                    {  
                        DownloadUpdates(versaoProcessada);  
                        string caminhoAtualizador = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName) + Textos.Updater;  
                        // The updater is started from the executable's folder with one argument
                        // built from Textos.Aspas, the number 1, Textos.SeparadorArgumentos and
                        // the new version, and then this process exits.
                        Process.Start(caminhoAtualizador, string.Concat(new object[] { Textos.Aspas, 1, Textos.SeparadorArgumentos, versaoProcessada.ToString(), Textos.Aspas }));  
                        Environment.Exit(0);  
                    }  
                    // Execution reaches this line only when the server version is not newer,
                    // because the branch above exits the process.
                    atualizacaoForcada = false;  
                }  
                else  
                {  
                    throw new RetryableException(Textos.VerificarVersao, new Exception(NovaVersao.exception), false);  
                }  
            }  
            catch (System.Net.WebException e)  
            {  
                // WebException is caught ahead of the general handler so that
                // RetryableException.FromWebException can build the exception from the network
                // failure. Every other exception is wrapped with false as the third argument.
                throw RetryableException.FromWebException(Textos.VerificarVersao, e);  
            }  
            catch (Exception e)  
            {  
                throw new RetryableException(Textos.VerificarVersao, e, false);  
            }  
        }  
  
  
        /// <summary>  
        /// Baixa o arquivo da atualização correspondente à VersaoRecebida.  
        /// </summary>  
        /// <param name="VersaoRecebida">Versão a ser baixada.</param>  
        /// <returns>Local do arquivo baixado.</returns>  
        /// <exception cref="RetryableException"></exception>  
        private string DownloadUpdates(Version VersaoRecebida)  
        {  
            string local = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName) + Textos.PastaAtualizacao;  
            if (!Directory.Exists(local))  
            {  
                Directory.CreateDirectory(local);  
            }  
            // There are at most three attempts. Failures move tentativas to 1, then 2, then 3, and
            // the third failure throws a RetryableException naming the version. A success on any
            // attempt breaks out of the loop.
            int tentativas = 0;  
            while (tentativas <= 2)  
            {  
                try  
                {  
                    // A new FileDownloader is created for each attempt.
                    FileDownloader downloader = new FileDownloader();  
                    downloader.Baixar(Textos.ArquivoUpdate, local, Textos.ArquivoDestino);  
                    break;  
                }  
                catch (Exception e)  
                {  
                    tentativas++;  
                    if (tentativas >= 3)  
                    {  
                        throw new RetryableException(Textos.BaixarAtualizacao + VersaoRecebida.ToString(), e);  
                    }  
                    continue;  
                }  
            }  
            // The returned path joins the folder path and the target file name by plain
            // concatenation.
            return local + Textos.ArquivoDestino;  
        }  

        /// <summary>  
        /// Processar todos os eventos possíveis de forma assíncrona.  
        /// </summary>  
        private void ProcessAll()  
        {  
            ConfigurarRede();  
            AppState.CarregarConfiguracao();  
            // VersionLabel belongs to the UI thread while ProcessAll runs on a pool thread, so the
            // version is written through a synchronous dispatcher call, after CarregarConfiguracao
            // and before CarregarRecursos.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(ShowVersion));  
            AppState.CarregarRecursos();  
            if (atualizacaoForcada)  
            {  
                VerificarAtualizacao(0);  
            }  
            // These lines are reached only if every step above returned without throwing. Any
            // exception skips them and faults the task.
            OutputProgress(100);  
            OutputInfo(Textos.TextDones);  
        }  
          
        /// <summary>  
        /// Mostrar a versão no campo VersionLabel.  
        /// </summary>  
        private void ShowVersion()  
        {  
            this.VersionLabel.Text = AppState.versao.ToString();  
        }  
          
        /// <summary>  
        /// Função a ser processada após a thread de processamento de eventos.  
        /// </summary>  
        /// <param name="tarefa">Tarefa em execução.</param>  
        private void ConcluirCarregamento(Task tarefa)  
        {  
            // The login window is shown before this one closes. Under WPF's default
            // OnLastWindowClose shutdown mode, closing this window first would leave no open
            // window and end the application.
            new LoginWindow().Show();  
            this.Close();  
        }  

        private sealed partial class UpdateContext  
        {  
            /// <summary>
            /// RetryCount holds the value passed as tentativas for the run this context belongs to.
            /// </summary>
            public int RetryCount;  
            public MainWindow2 Owner;  
        }  

        private sealed partial class StatusContext  
        {  
            public string Message;  
            public MainWindow2 Owner;  
        }  

        private sealed partial class ProgressContext  
        {  
            public double Progress;  
            public MainWindow2 Owner;  
        }  
    }  
}
