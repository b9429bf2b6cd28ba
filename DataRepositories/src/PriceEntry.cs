/*
 * Holds one price row: three long keys whose names match Role.idPapel, PhotoSize.idTamanho and
 * Company.idEmpresaLocalRevelacao, its own idFotoTabelaPreco, and a valor. The class does no
 * lookup on those keys.
 */
namespace Data.Repositories 
{ 
    public class PriceEntry 
    { 
        private long _idPapel;
        public long idPapel
        {
            get { return _idPapel; }
            set { _idPapel = value; }
        }

        private long _idTamanho;
        public long idTamanho
        {
            get { return _idTamanho; }
            set { _idTamanho = value; }
        }

        private long _idEmpresaLocalRevelacao;
        public long idEmpresaLocalRevelacao
        {
            get { return _idEmpresaLocalRevelacao; }
            set { _idEmpresaLocalRevelacao = value; }
        }

        private long _idFotoTabelaPreco;
        public long idFotoTabelaPreco
        {
            get { return _idFotoTabelaPreco; }
            set { _idFotoTabelaPreco = value; }
        }

        /// <summary>
        /// A float, whereas Payment and Order use double for their amounts; a float keeps only
        /// about seven significant digits.
        /// </summary>
        private float _valor;
        public float valor
        {
            get { return _valor; }
            set { _valor = value; }
        }
    } 
} 
