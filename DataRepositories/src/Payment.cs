/*
 * Holds one payment option: an id and type, a descricao used as its text form, a valor, and
 * optional minimum and maximum limits, each paired with a flag. All nine properties store values
 * as given.
 */
using System; 
using RepositorioBase; 

namespace Data.Repositories 
{ 
    public class Payment 
    { 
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

        private String _descricao;
        public String descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }

        private double _valor;
        public double valor
        {
            get { return _valor; }
            set { _valor = value; }
        }

        /// <summary>
        /// The flags and the limits are independent fields; nothing here compares valor with
        /// valorMinimo or valorMaximo, or checks that the minimum is below the maximum.
        /// </summary>
        private bool _isValorMinimo;
        public bool isValorMinimo
        {
            get { return _isValorMinimo; }
            set { _isValorMinimo = value; }
        }

        private bool _isValorMaximo;
        public bool isValorMaximo
        {
            get { return _isValorMaximo; }
            set { _isValorMaximo = value; }
        }

        private double _valorMinimo;
        public double valorMinimo
        {
            get { return _valorMinimo; }
            set { _valorMinimo = value; }
        }

        private double _valorMaximo;
        public double valorMaximo
        {
            get { return _valorMaximo; }
            set { _valorMaximo = value; }
        }

        private String _observacao;
        public String observacao
        {
            get { return _observacao; }
            set { _observacao = value; }
        }

        /// <summary>
        /// Returns descricao as is, so the text form is null when descricao was never set.
        /// </summary>
        public override string ToString()
        {
            return descricao;
        }
    } 
} 
