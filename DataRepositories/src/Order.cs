/*
 * Carries one order as eighteen read-write properties that store and return values unchanged, with
 * no validation and no links between them. idPagamento (long) and idTipoPagamento (int) share
 * names and types with Payment, but nothing here looks those up or keeps them in step.
 */
using System; 

namespace Data.Repositories 
{ 
    public class Order 
    { 
        private long _idFotoPedido;
        public long idFotoPedido
        {
            get { return _idFotoPedido; }
            set { _idFotoPedido = value; }
        }

        /// <summary>
        /// Kept alongside idFotoPedido as a separate value; setting one never changes the other.
        /// </summary>
        private long _idFotoPedidoLocal;
        public long idFotoPedidoLocal
        {
            get { return _idFotoPedidoLocal; }
            set { _idFotoPedidoLocal = value; }
        }

        private long _idEmpresa;
        public long idEmpresa
        {
            get { return _idEmpresa; }
            set { _idEmpresa = value; }
        }

        private long _idLocalRevelacao;
        public long idLocalRevelacao
        {
            get { return _idLocalRevelacao; }
            set { _idLocalRevelacao = value; }
        }

        private long _idCliente;
        public long idCliente
        {
            get { return _idCliente; }
            set { _idCliente = value; }
        }

        private long _idEntrega;
        public long idEntrega
        {
            get { return _idEntrega; }
            set { _idEntrega = value; }
        }

        private long _idPagamento;
        public long idPagamento
        {
            get { return _idPagamento; }
            set { _idPagamento = value; }
        }

        private int _idTipoPagamento;
        public int idTipoPagamento
        {
            get { return _idTipoPagamento; }
            set { _idTipoPagamento = value; }
        }

        private long _numero;
        public long numero
        {
            get { return _numero; }
            set { _numero = value; }
        }

        private int _fotos;
        public int fotos
        {
            get { return _fotos; }
            set { _fotos = value; }
        }

        /// <summary>
        /// A bare int with no enum or range behind it, so any number is accepted.
        /// </summary>
        private int _status;
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Left at default(DateTime) until assigned, so an unset order reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        private DateTime _date;
        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        private double _valorPagamento;
        public double valorPagamento
        {
            get { return _valorPagamento; }
            set { _valorPagamento = value; }
        }

        private double _valorEntrega;
        public double valorEntrega
        {
            get { return _valorEntrega; }
            set { _valorEntrega = value; }
        }

        /// <summary>
        /// Stored on its own and never computed from valorPagamento or valorEntrega: with those set
        /// to 10.0 and 5.0, valorTotal still reads 0 until it is assigned.
        /// </summary>
        private double _valorTotal;
        public double valorTotal
        {
            get { return _valorTotal; }
            set { _valorTotal = value; }
        }

        private String _observacao;
        public String observacao
        {
            get { return _observacao; }
            set { _observacao = value; }
        }

        /// <summary>
        /// A String, unlike the bool isProfissional on Company; no conversion between the two
        /// happens here.
        /// </summary>
        private String _versaoProfissional;
        public String versaoProfissional
        {
            get { return _versaoProfissional; }
            set { _versaoProfissional = value; }
        }

        private int _prazoSedex;
        public int prazoSedex
        {
            get { return _prazoSedex; }
            set { _prazoSedex = value; }
        }
    } 
} 
