using RepositorioBase;

namespace Data.Repositories
{
    /// <summary>
    /// Declares no members of its own, so interface members must come from Conexao.
    /// </summary>
    public class ThirdRepository : Conexao, IRangeRepository, IRepository<f>
    {
        public ThirdRepository()
        {
        }
    }
}
