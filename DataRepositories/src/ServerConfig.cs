/*
 * Groups one server's connection settings as six long and string properties: idServidor,
 * ipServidor, usuario, senha, urlServidor and urlWebService. Values are stored and returned
 * unchanged, and no address or URL is parsed or validated here.
 */
using System; 

namespace Data.Repositories 
{ 
    public class ServerConfig 
    { 
        private long _idServidor;
        public long idServidor
        {
            get { return _idServidor; }
            set { _idServidor = value; }
        }

        /// <summary>
        /// Kept as a String rather than an IPAddress, so any text is accepted until a caller parses
        /// it.
        /// </summary>
        private String _ipServidor;
        public String ipServidor
        {
            get { return _ipServidor; }
            set { _ipServidor = value; }
        }

        private String _usuario;
        public String usuario
        {
            get { return _usuario; }
            set { _usuario = value; }
        }

        private String _senha;
        public String senha
        {
            get { return _senha; }
            set { _senha = value; }
        }

        private String _urlServidor;
        public String urlServidor
        {
            get { return _urlServidor; }
            set { _urlServidor = value; }
        }

        private String _urlWebService;
        public String urlWebService
        {
            get { return _urlWebService; }
            set { _urlWebService = value; }
        }
    } 
} 
