using RepositorioBase;

namespace Data.Repositories
{
    /// <summary>
    /// Declares no members of its own, so interface members must come from Conexao.
    /// </summary>
    public class FirstRepository : Conexao, IFirstRepository, IRepository<a>
    {
        public FirstRepository()
        {
        }
    }
}
