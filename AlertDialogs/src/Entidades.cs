namespace AlertDialogs
{
    /// <summary>
    /// The company whose client this is, as the web service describes it.
    /// </summary>
    public class Company
    {
        public string nome { get; set; }
        public int idEmpresa { get; set; }
        public bool isFotoLivro { get; set; }
        public bool isProfissional { get; set; }
        public bool isFotoEncadernacao { get; set; }
        public bool isOnline { get; set; }
        public long idFotografo { get; set; }
    }

    /// <summary>
    /// The logged-in client.
    /// </summary>
    public class Client
    {
        public long idCliente { get; set; }
        public string nome { get; set; }
        public string cep { get; set; }
        public string uf { get; set; }
        public string pasta { get; set; }
        public double desconto { get; set; }
        public long idFotoTabelaPrecos { get; set; }
        public bool limitarPagamentosPorValor { get; set; }
        public bool isAtualizarCadastro { get; set; }
    }

    /// <summary>
    /// Progress of one file's download.
    /// </summary>
    public class DownloadProgress
    {
        public string filename { get; set; }
        public int porcentagem { get; set; }
        public string velocidade { get; set; }
        public string tamanhoArquivo { get; set; }
    }
}

namespace PelveVik.Dominio.Entidades
{
    /// <summary>
    /// A file of a module: its name and the folder it goes in (null for the module's own folder).
    /// </summary>
    public class Arquivo
    {
        public string nome { get; set; }
        public string diretorio { get; set; }
    }
}

namespace PelveVik.Dominio.Constantes
{
    public class Constantes
    {
        private static readonly Constantes instancia = new Constantes();

        public static Constantes Instance()
        {
            return instancia;
        }

        /// <summary>
        /// Identifies this machine; it names the folder of the modules.
        /// </summary>
        public string idDispositivo
        {
            get { return System.Environment.MachineName; }
        }
    }
}

namespace PelveVik.Componentes.Utilitarios.Geral
{
    public static class GeralUtil
    {
        /// <summary>
        /// Timeout of a request to the web service, in seconds.
        /// </summary>
        public static int paramTimeOutRequisicaoAPICliente()
        {
            return 30;
        }
    }
}

namespace AlertDialogs
{
    public static class SingletonHolder119
    {
        /// <summary>
        /// Speed ratio of the busy dots' animation.
        /// </summary>
        public static double velocidadeAnimacao()
        {
            return 1.0;
        }
    }
}
