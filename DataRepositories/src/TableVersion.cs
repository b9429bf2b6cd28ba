/*
 * Pairs a table id with a version number as two long properties.
 */
using RepositorioBase; 

namespace Data.Repositories 
{ 
    public class TableVersion 
    { 
        private long _idTabela;
        /// <summary>
        /// Declared virtual, so a subclass may override it and bypass _idTabela; versao is not
        /// virtual.
        /// </summary>
        public virtual long idTabela
        {
            get { return _idTabela; }
            set { _idTabela = value; }
        }

        private long _versao;
        public long versao
        {
            get { return _versao; }
            set { _versao = value; }
        }

    } 
} 
