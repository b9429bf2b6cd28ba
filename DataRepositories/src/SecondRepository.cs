/*
 * Uses the same forwarding shape for type b: each IRepository method calls the matching generic
 * helper inherited from Conexao, with b as the type argument.
 */
using System.Collections.Generic;
using RepositorioBase;

namespace Data.Repositories
{
    /// <summary>
    /// Stores its records through the helpers of Conexao.
    /// </summary>
    public class SecondRepository : Conexao, ISecondRepository, IRepository<b>
    {
        public SecondRepository()
        {
        }

        public long Insert(b registro) => Inserir(registro);

        public b GetById(long id) => ObterPorId<b>(id);

        public List<b> GetAll() => Listar<b>();

        public void DeleteById(long id) => ExcluirPorId<b>(id);

        public void DeleteAll() => ExcluirTodos<b>();
    }
}
