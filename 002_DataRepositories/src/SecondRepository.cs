using RepositorioBase;

namespace Data.Repositories
{
    /// <summary>
    /// Declares no members of its own, so interface members must come from Conexao.
    /// </summary>
    public class SecondRepository : Conexao, ISecondRepository, IRepository<b>
    {
        public SecondRepository()
        {
        }
    }
}
