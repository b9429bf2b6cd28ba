/*
 * Describes one photo size record with an idTamanho key, a descricao used for its text form,
 * largura and altura as floats, and int fields such as entregaDias, entregaHoras, pesoAdicional
 * and posicao. Each property is a plain field wrapper with no checks and no derived values.
 */
using System; 

namespace Data.Repositories 
{ 
    public class PhotoSize 
    { 
        private long _idTamanho;
        public long idTamanho
        {
            get { return _idTamanho; }
            set { _idTamanho = value; }
        }

        private String _descricao;
        public String descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }

        /// <summary>
        /// A float with no unit or sign enforced; largura and altura are never compared or swapped
        /// here.
        /// </summary>
        private float _largura;
        public float largura
        {
            get { return _largura; }
            set { _largura = value; }
        }

        private float _altura;
        public float altura
        {
            get { return _altura; }
            set { _altura = value; }
        }

        private int _outro;
        public int outro
        {
            get { return _outro; }
            set { _outro = value; }
        }

        private int _idServicoAdicional;
        public int idServicoAdicional
        {
            get { return _idServicoAdicional; }
            set { _idServicoAdicional = value; }
        }

        private int _entregaDias;
        public int entregaDias
        {
            get { return _entregaDias; }
            set { _entregaDias = value; }
        }

        /// <summary>
        /// entregaDias, entregaHoras and entregaHoraMin are three separate ints, and none is
        /// normalised into another, so a value of 30 hours stays 30 rather than rolling into a day.
        /// </summary>
        private int _entregaHoras;
        public int entregaHoras
        {
            get { return _entregaHoras; }
            set { _entregaHoras = value; }
        }

        private int _entregaHoraMin;
        public int entregaHoraMin
        {
            get { return _entregaHoraMin; }
            set { _entregaHoraMin = value; }
        }

        private int _pesoAdicional;
        public int pesoAdicional
        {
            get { return _pesoAdicional; }
            set { _pesoAdicional = value; }
        }

        private int _posicao;
        public int posicao
        {
            get { return _posicao; }
            set { _posicao = value; }
        }

        /// <summary>
        /// Like Role and Payment, returns descricao, or null when it is unset.
        /// </summary>
        public override string ToString() 
        { 
            return descricao; 
        } 

    } 
} 
