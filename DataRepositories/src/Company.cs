/*
 * Holds one company record as six read-write properties, each a plain pass-through to its own
 * private field with no checks, so any value is stored exactly as given, including null strings or
 * negative numbers. Nothing is computed here, and fields keep their defaults (0, false, null)
 * until set.
 */
using System; 
using RepositorioBase; 

namespace Data.Repositories 
{ 
    public class Company 
    { 
        private long _idEmpresaLocalRevelacao;
        public long idEmpresaLocalRevelacao
        {
            get { return _idEmpresaLocalRevelacao; }
            set { _idEmpresaLocalRevelacao = value; }
        }

        private String _descricao;
        public String descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }

        private String _postalCode;
        public String PostalCode
        {
            get { return _postalCode; }
            set { _postalCode = value; }
        }

        private bool _isFotoLivro;
        public bool isFotoLivro
        {
            get { return _isFotoLivro; }
            set { _isFotoLivro = value; }
        }

        private bool _isProfissional;
        public bool isProfissional
        {
            get { return _isProfissional; }
            set { _isProfissional = value; }
        }

        /// <summary>
        /// A plain int with no range check; it stays 0 when never set.
        /// </summary>
        private int _dpiRevelacao;
        public int dpiRevelacao
        {
            get { return _dpiRevelacao; }
            set { _dpiRevelacao = value; }
        }
    } 
} 
