namespace AlertDialogs {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using System.Threading;
    using System.Windows.Markup;
    
    /// <summary>
    /// App
    /// </summary>
    public static partial class AppState {

        /// <summary>
        /// EXTRA_KEY1
        /// </summary>
        private const string ExtraKey1 = "EXTRA_KEY_PLACEHOLDER";

        /// <summary>
        /// EXTRA_KEY2
        /// </summary>
        private const string ExtraKey2 = "EXTRA_KEY_PLACEHOLDER";

        /// <summary>
        /// EXTRA_KEY_FOTOLIVRO1
        /// </summary>
        private const string ExtraKeyFotolivro1 = "EXTRA_KEY_FOTOLIVRO_PLACEHOLDER";

        /// <summary>
        /// _paramInfoProfissional
        /// </summary>
        private const string ParamInfoProfissional = "fotolivro";

        /// <summary>
        /// _paramInfoFotoLivro
        /// </summary>
        private const string ParamInfoFotoLivro = "fotolivro";

        /// <summary>
        /// Handler de mensagens
        /// </summary>
        public delegate void MessageHandler(string mensagem);

        /// <summary>
        /// EVENTO_ALTEROU_PROGRESSO
        /// </summary>
        public delegate void ProgressHandler(double percentual);

        /// <summary>
        /// versao
        /// </summary>
        private static System.Version _versao;

        /// <summary>
        /// _idEmpresa
        /// </summary>
        private static int _idEmpresa;

        /// <summary>
        /// wsHost
        /// </summary>
        private const string WsHost = "https://wsservidor01.example/";

        /// <summary>
        /// caminhoLogo
        /// </summary>
        private static string _caminhoLogo;

        /// <summary>
        /// habilitarAnimacoes
        /// </summary>
        private static bool _habilitarAnimacoes;

        /// <summary>
        /// displayName
        /// </summary>
        private static string _displayName;

        /// <summary>
        /// Mensagem reportada
        /// </summary>
        public static event MessageHandler MessageRaised = delegate { };

        /// <summary>
        /// AlteradouProgresso
        /// </summary>
        public static event ProgressHandler ProgressChanged = delegate { };

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        public static System.Version versao {
            get {
                return _versao;
            }
            // Only code inside AppState, across its partial files, can assign this.
            private set {
                _versao = value;
            }
        }

        /// <summary>
        /// Gets the device identifier, escaped for use in URLs.
        /// </summary>
        public static string MachineFingerprint {
            get {
                // The value is decrypted and escaped again on every read. For example, "a b/c"
                // becomes "a%20b%2Fc".
                return System.Uri.EscapeDataString(AssemblyLoader.Decrypt(PelveVik.Dominio.Constantes.Constantes.Instance().idDispositivo));
            }
        }

        /// <summary>
        /// Gets the Caminho String the local application data directory.
        /// </summary>
        public static string AppDataFolder {
            get {
                // This is the per-user, non-roaming folder, and it is looked up again on each
                // read.
                return (System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData));
            }
        }

        /// <summary>
        /// Gets or sets the idEmpresa.
        /// </summary>
        public static int idEmpresa {
            get {
                return _idEmpresa;
            }
            private set {
                _idEmpresa = value;
            }
        }

        /// <summary>
        /// Gets or sets the empresa.
        /// </summary>
        public static Company empresa {
            get {
                return _empresa;
            }
            private set {
                _empresa = value;
            }
        }

        /// <summary>
        /// Gets Caminho url SignalR.
        /// </summary>
        public static string SignalRPath {
            get {
                // This is a URL path for SignalR, not a file-system folder.
                return ("/signalr");
            }
        }

        /// <summary>
        /// Gets Caminho wsHost os web services.
        /// </summary>
        public static string WebServiceUrl {
            get {
                return WsHost;
            }
        }

        /// <summary>
        /// Gets or sets the caminhoLogo.
        /// </summary>
        public static string caminhoLogo {
            get {
                return _caminhoLogo;
            }
            private set {
                _caminhoLogo = value;
            }
        }

        /// <summary>
        /// Gets Timeout da requisição da Api em segundos.
        /// </summary>
        public static double RequestTimeoutSeconds {
            get {
                // The parameter is read again on every access and converted to double. Nothing is
                // cached in this class.
                return PelveVik.Componentes.Utilitarios.Geral.GeralUtil.paramTimeOutRequisicaoAPICliente();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Se animacoes devem ser habilitadas.
        /// </summary>
        public static bool habilitarAnimacoes {
            get {
                return _habilitarAnimacoes;
            }
            // AlertWindow2 reads this at the start of both AnimateIn and AnimateOut. Changing it
            // while a dialog is open can mix the animated and the instant paths.
            set {
                _habilitarAnimacoes = value;
            }
        }

        /// <summary>
        /// Gets or sets the cliente.
        /// </summary>
        public static Client cliente {
            get {
                return _cliente;
            }
            set {
                _cliente = value;
            }
        }

        /// <summary>
        /// Gets or sets the locaisRevelacao.
        /// </summary>
        public static System.Collections.Generic.List<RevelationLocation> locaisRevelacao {
            get {
                return _locaisRevelacao;
            }
            // The location dialog filters this list with LINQ. It must be non-null before the
            // dialog opens, or Where throws ArgumentNullException.
            set {
                _locaisRevelacao = value;
            }
        }

        /// <summary>
        /// Gets or sets the localRevelacao.
        /// </summary>
        public static RevelationLocation localRevelacao {
            get {
                return _localRevelacao;
            }
            // The dialog's radio buttons set this to the last checked option. It keeps that value
            // even when the user cancels.
            set {
                _localRevelacao = value;
            }
        }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        public static string DisplayName {
            get {
                return _displayName;
            }
            set {
                _displayName = value;
            }
        }

        /// <summary>
        /// Gets or sets the System.Collections.Generic.List`1[PelveVik.Dominio.Entidades.Arquivo].
        /// </summary>
        public static System.Collections.Generic.List<PelveVik.Dominio.Entidades.Arquivo> lArquivosProfissional {
            // This stays null until assigned. No empty list is created here.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the System.Collections.Generic.List`1[PelveVik.Dominio.Entidades.Arquivo].
        /// </summary>
        public static System.Collections.Generic.List<PelveVik.Dominio.Entidades.Arquivo> lArquivosFotolivro {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the token.
        /// </summary>
        public static string token {
            get;
            set;
        }
    }
}
