using System.Collections.Generic;
using RepositorioBase;

namespace Data.Repositories
{
    /// <summary>
    /// Stores its records through the helpers of Conexao.
    /// </summary>
    public class FirstRepository : Conexao, IFirstRepository, IRepository<ServerConfig>
    {
        public FirstRepository()
        {
        }

        public long Insert(ServerConfig p0) => Inserir(p0);

        public ServerConfig GetById(long p0) => ObterPorId<ServerConfig>(p0);

        public List<ServerConfig> GetAll() => Listar<ServerConfig>();

        public void DeleteById(long p0) => ExcluirPorId<ServerConfig>(p0);

        public void DeleteAll() => ExcluirTodos<ServerConfig>();
    }
}
