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

        public long Insert(b p0) => Inserir(p0);

        public b GetById(long p0) => ObterPorId<b>(p0);

        public List<b> GetAll() => Listar<b>();

        public void DeleteById(long p0) => ExcluirPorId<b>(p0);

        public void DeleteAll() => ExcluirTodos<b>();
    }
}
