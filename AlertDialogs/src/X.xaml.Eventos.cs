/*
 * Connects the splash window to AppState's static message and progress events only while the
 * window is open, and decides what happens when the loading task fails. On load it subscribes
 * InformarStatus and InformarProgresso, starts the panel's animations and begins processing; on
 * close it undoes each of these. The nested contexts carry one failure, message or progress value
 * back to the window.
 */
using System;
using System.Threading.Tasks;
using System.Windows;

namespace AlertDialogs
{
    public partial class MainWindow2
    {
        /// <summary>
        /// Liga as mensagens e o progresso do AppState à janela e inicia o carregamento.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            AppState.MessageRaised += InformarStatus;
            AppState.ProgressChanged += InformarProgresso;
            MainPanel.StartAnimations();
            IniciarProcessamento();
        }

        /// <summary>
        /// Unsubscribing matters because the events are static: without it the closed window stays
        /// referenced and keeps receiving updates.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            AppState.MessageRaised -= InformarStatus;
            AppState.ProgressChanged -= InformarProgresso;
            MainPanel.StopAnimations();
        }

        private sealed partial class UpdateContext
        {
            /// <summary>
            /// Tenta de novo uma falha que o permite, até três tentativas; senão mostra o erro e encerra.
            /// </summary>
            public void TratarFalha(Task tarefa)
            {
                // A faulted task wraps what was thrown in an AggregateException; InnerException is
                // the first wrapped exception.
                Exception erro = tarefa.Exception.InnerException;
                RetryableException falha = erro as RetryableException;
                // RetryCount counts earlier retries: at 0 and 1 it retries, which gives three
                // attempts in all; at 2, or for a failure that says retrying will not help, the
                // error is shown.
                if (falha != null && falha.PodeTentarNovamente && RetryCount < 2)
                {
                    Owner.IniciarProcessamento(RetryCount + 1);
                    return;
                }
                // The dialog's detail is the inner cause when there is one, such as the server's
                // exception text wrapped by RetryableException.
                Methods.mensagem_erro(erro.Message, erro.InnerException ?? erro);
                Owner.Close();
            }
        }

        private sealed partial class StatusContext
        {
            public void Exibir()
            {
                Owner.StatusLabel.Text = Message;
            }
        }

        private sealed partial class ProgressContext
        {
            public void Exibir()
            {
                // The "0" format drops decimals, so 37.6 shows as 38%.
                Owner.ProgressLabel.Text = Progress.ToString("0") + "%";
            }
        }
    }
}
