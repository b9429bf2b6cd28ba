/*
 * Exposes ServerConfig storage through IRepository by forwarding each call to a generic helper
 * inherited from Conexao, with ServerConfig as the type argument. No state is kept in this class.
 */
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

        /// <summary>
        /// Returns whatever long the inherited Inserir yields.
        /// </summary>
        public long Insert(ServerConfig registro) => Inserir(registro);

        public ServerConfig GetById(long id) => ObterPorId<ServerConfig>(id);

        public List<ServerConfig> GetAll() => Listar<ServerConfig>();

        public void DeleteById(long id) => ExcluirPorId<ServerConfig>(id);

        public void DeleteAll() => ExcluirTodos<ServerConfig>();
    }
}
