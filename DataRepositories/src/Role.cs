/*
 * Holds one role record with idPapel, descricao and a posicao int; ToString returns descricao, or
 * null if it was never set.
 */
using System; 

namespace Data.Repositories 
{ 
    public class Role 
    { 
        private long _idPapel;
        public long idPapel
        {
            get{ return _idPapel;}
            set{ _idPapel = value;}
        }
 
        private String _descricao;
        public String descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }

        /// <summary>
        /// Only stored; nothing in this class sorts by it.
        /// </summary>
        private int _posicao;
        public int posicao
        {
            get { return _posicao; }
            set { _posicao = value; }
        }

        public override string ToString() 
        { 
            return descricao; 
        } 
    } 
} 
