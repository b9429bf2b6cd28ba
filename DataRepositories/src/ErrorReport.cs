/*
 * Holds one error record as a plain mutable object. Each public property reads and writes its own
 * private backing field with no checks, conversion or side effects, so a later read returns
 * exactly what a caller assigned. The parameterless constructor leaves every field at its default
 * until it is set.
 */
using System;

namespace Data.Repositories
{
    public class ErrorReport
    {
        /// <summary>
        /// The numeric identifiers start at 0 when never assigned, so 0 cannot be told apart from
        /// an unset value.
        /// </summary>
        private long _idErro;
        private long _idEmpresa;
        private long _idCliente;
        /// <summary>
        /// This is kept as text rather than as an Exception object. It and the other string fields
        /// stay null until assigned.
        /// </summary>
        private string _exception;
        private string _mensagem;
        /// <summary>
        /// This defaults to DateTime.MinValue if never set. Its Kind is whatever the assigned
        /// DateTime carries.
        /// </summary>
        private DateTime _data;
        private string _operatingSystem;
        private string _framework;
        /// <summary>
        /// This is held as a string, so any units or format come from whoever assigns it.
        /// </summary>
        private string _memoria;
        private string _linguagemSO;
        private string _versao;

        public ErrorReport()
        {
        }

        public long idErro
        {
            get
            {
                return _idErro;
            }
            set
            {
                _idErro = value;
            }
        }

        public long idEmpresa
        {
            get
            {
                return _idEmpresa;
            }
            set
            {
                _idEmpresa = value;
            }
        }

        public long idCliente
        {
            get
            {
                return _idCliente;
            }
            set
            {
                _idCliente = value;
            }
        }

        public string exception
        {
            get
            {
                return _exception;
            }
            set
            {
                _exception = value;
            }
        }

        public string mensagem
        {
            get
            {
                return _mensagem;
            }
            set
            {
                _mensagem = value;
            }
        }

        public DateTime data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
            }
        }

        public string OperatingSystem
        {
            get
            {
                return _operatingSystem;
            }
            set
            {
                _operatingSystem = value;
            }
        }

        public string framework
        {
            get
            {
                return _framework;
            }
            set
            {
                _framework = value;
            }
        }

        public string memoria
        {
            get
            {
                return _memoria;
            }
            set
            {
                _memoria = value;
            }
        }

        public string linguagemSO
        {
            get
            {
                return _linguagemSO;
            }
            set
            {
                _linguagemSO = value;
            }
        }

        public string versao
        {
            get
            {
                return _versao;
            }
            set
            {
                _versao = value;
            }
        }
    }
}
