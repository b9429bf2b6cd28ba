using System.Collections.Generic;
using RepositorioBase;

namespace Data.Repositories
{
    /// <summary>
    /// Stores its records through the helpers of Conexao.
    /// </summary>
    public class ThirdRepository : Conexao, IRangeRepository, IRepository<Payment>
    {
        public ThirdRepository()
        {
        }

        public long Insert(Payment p0) => Inserir(p0);

        public Payment GetById(long p0) => ObterPorId<Payment>(p0);

        public List<Payment> GetAll() => Listar<Payment>();

        public void DeleteById(long p0) => ExcluirPorId<Payment>(p0);

        public void DeleteAll() => ExcluirTodos<Payment>();

        public List<Payment> GetBetween(long p0, long p1) => ListarEntre<Payment>(p0, p1);
    }
}
