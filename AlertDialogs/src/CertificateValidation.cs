using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Data.Repositories;
using Newtonsoft.Json;

namespace AlertDialogs
{
    /// <summary>
    /// Requests to the photo lab's web service.
    /// </summary>
    public static class CertificateValidation
    {
        /// <summary>
        /// Environment variable that points the client at another host of the web service.
        /// </summary>
        public const string VariavelHost = "ALERTDIALOGS_WS_HOST";

        internal static string Host
        {
            get { return Environment.GetEnvironmentVariable(VariavelHost) ?? AppState.WebServiceUrl; }
        }

        /// <summary>
        /// Asks the web service for one operation of a module and returns the body of the answer.
        /// The headers go escaped; a timeout of 0 takes AppState.RequestTimeoutSeconds.
        /// </summary>
        public static string Requisitar(FlagKind operacao, GradeKind modulo, Dictionary<string, string> cabecalhos, int tempoLimite)
        {
            HttpWebRequest requisicao = (HttpWebRequest)WebRequest.Create(new Uri(new Uri(Host), modulo + "/" + operacao));
            requisicao.Timeout = (int)((tempoLimite > 0 ? tempoLimite : AppState.RequestTimeoutSeconds) * 1000);
            requisicao.Headers["idEmpresa"] = AppState.idEmpresa.ToString();
            requisicao.Headers["modulo"] = AppState.modulo.ToString();
            foreach (KeyValuePair<string, string> cabecalho in cabecalhos)
                requisicao.Headers[cabecalho.Key] = Uri.EscapeDataString(cabecalho.Value ?? "");
            using (WebResponse resposta = requisicao.GetResponse())
            using (StreamReader leitor = new StreamReader(resposta.GetResponseStream(), Encoding.UTF8))
                return leitor.ReadToEnd();
        }
    }

    public static class JsonHelper<T>
    {
        public static T Deserialize(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }

    /// <summary>
    /// A failure of the splash's work; PodeTentarNovamente tells whether trying again may help.
    /// </summary>
    public class RetryableException : Exception
    {
        public RetryableException(string message, Exception inner, bool podeTentarNovamente = true)
            : base(message, inner)
        {
            PodeTentarNovamente = podeTentarNovamente;
        }

        public bool PodeTentarNovamente { get; private set; }

        /// <summary>
        /// A network failure may pass, and so may an error of the server (5xx); an answer that
        /// refuses the request (4xx) will not change.
        /// </summary>
        public static RetryableException FromWebException(string message, WebException e)
        {
            HttpWebResponse resposta = e.Response as HttpWebResponse;
            return new RetryableException(message, e, e.Status != WebExceptionStatus.ProtocolError
                || (resposta != null && (int)resposta.StatusCode >= 500));
        }
    }

    /// <summary>
    /// Result of a request made from the login window: for Client, the login (user, password),
    /// which on success sets AppState.cliente and AppState.token; for string, the password
    /// recovery (value, "email" or "cpf"). Retorno holds the message to show.
    /// </summary>
    public class Resultado<T>
    {
        public bool Acesso { get; private set; }

        public string Retorno { get; private set; }

        public Resultado(string valor, string tipo)
        {
            try
            {
                if (typeof(T) == typeof(Client))
                    Entrar(valor, tipo);
                else
                    Recuperar(valor, tipo);
            }
            catch (Exception e)
            {
                Acesso = false;
                Retorno = "Não foi possível acessar o servidor: " + e.Message;
            }
        }

        private static OperationResult<R> Pedir<R>(FlagKind operacao, Dictionary<string, string> cabecalhos)
        {
            return JsonHelper<OperationResult<R>>.Deserialize(CertificateValidation.Requisitar(operacao, GradeKind.Acesso, cabecalhos, 0));
        }

        private void Entrar(string usuario, string senha)
        {
            OperationResult<string> login = Pedir<string>(FlagKind.Login, new Dictionary<string, string> { { "usuario", usuario }, { "senha", senha } });
            Retorno = login.exception;
            if (!login.status)
                return;
            OperationResult<Client> cliente = Pedir<Client>(FlagKind.Cliente, new Dictionary<string, string> { { "token", login.objetoRetorno } });
            Retorno = cliente.status ? cliente.objetoRetorno.nome : cliente.exception;
            if (!cliente.status)
                return;
            AppState.token = login.objetoRetorno;
            AppState.cliente = cliente.objetoRetorno;
            Acesso = true;
        }

        private void Recuperar(string valor, string tipo)
        {
            OperationResult<string> recuperacao = Pedir<string>(FlagKind.RecuperarSenha, new Dictionary<string, string> { { tipo, valor } });
            Acesso = recuperacao.status;
            Retorno = recuperacao.status ? recuperacao.objetoRetorno : recuperacao.exception;
        }
    }
}
