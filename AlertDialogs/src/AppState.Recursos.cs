namespace AlertDialogs {
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using Data.Repositories;
    using PelveVik.Dominio.Entidades;

    /// <summary>
    /// App: the state that the splash loads and the login fills.
    /// </summary>
    public static partial class AppState {

        private static Company _empresa;

        private static Client _cliente;

        private static List<RevelationLocation> _locaisRevelacao;

        private static RevelationLocation _localRevelacao;

        private static GradeKind _modulo;

        /// <summary>
        /// The module that the requests to the web service are made for.
        /// </summary>
        internal static GradeKind modulo {
            get {
                return _modulo;
            }
        }

        public static void DefinirModulo(GradeKind modulo) {
            _modulo = modulo;
        }

        /// <summary>
        /// Key of the saved login: the same on every call on one machine and user.
        /// </summary>
        public static string GetPasswordDefault(GradeKind tipo) {
            return string.Concat(ExtraKey1, tipo, Environment.MachineName, Environment.UserName, ExtraKey2);
        }

        /// <summary>
        /// True while no client has logged in.
        /// </summary>
        public static bool UsuarioNaoLogado() {
            return cliente == null;
        }

        /// <summary>
        /// Reads the version of the program, the company of this client (appSettings idEmpresa)
        /// and the animation option.
        /// </summary>
        public static void CarregarConfiguracao() {
            versao = Assembly.GetExecutingAssembly().GetName().Version;
            idEmpresa = int.Parse(ConfigurationManager.AppSettings["idEmpresa"]);
            habilitarAnimacoes = PelveVik.Properties.Settings.Default.utilizarAnimacoes;
        }

        private static T Carregar<T>(FlagKind operacao, GradeKind modulo, string mensagem, double progresso) {
            MessageRaised(mensagem);
            try {
                OperationResult<T> resultado = JsonHelper<OperationResult<T>>.Deserialize(CertificateValidation.Requisitar(operacao, modulo, new Dictionary<string, string>(), 0));
                if (!resultado.status) {
                    throw new RetryableException(mensagem, new Exception(resultado.exception), false);
                }
                ProgressChanged(progresso);
                return resultado.objetoRetorno;
            }
            catch (WebException e) {
                throw RetryableException.FromWebException(mensagem, e);
            }
        }

        /// <summary>
        /// Asks the web service for the company, its revelation locations, the file lists of the
        /// professional and photo-book modules and the company's logo.
        /// </summary>
        public static void CarregarRecursos() {
            empresa = Carregar<Company>(FlagKind.Empresa, GradeKind.Recursos, "Carregando a empresa...", 20);
            locaisRevelacao = Carregar<List<RevelationLocation>>(FlagKind.LocaisRevelacao, GradeKind.Recursos, "Carregando os locais de revelação...", 40);
            lArquivosProfissional = Carregar<List<Arquivo>>(FlagKind.Arquivos, GradeKind.SERVICO, "Carregando os arquivos do profissional...", 60);
            lArquivosFotolivro = Carregar<List<Arquivo>>(FlagKind.Arquivos, GradeKind.PLP, "Carregando os arquivos do fotolivro...", 80);
            MessageRaised("Carregando o logotipo...");
            string pasta = Path.Combine(AppDataFolder, "AlertDialogs");
            string arquivo = "logo" + idEmpresa + ".png";
            try {
                new FileDownloader().Baixar("files/Recursos/" + arquivo, pasta, arquivo);
            }
            catch (Exception) {
                // Without a logo, the login shows the company's name.
            }
            caminhoLogo = Path.Combine(pasta, arquivo);
            ProgressChanged(90);
        }
    }
}
