/*
 * Forwards Payment storage calls to generic helpers inherited from Conexao, and adds GetBetween
 * for IRangeRepository.
 */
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

        public long Insert(Payment registro) => Inserir(registro);

        public Payment GetById(long id) => ObterPorId<Payment>(id);

        public List<Payment> GetAll() => Listar<Payment>();

        public void DeleteById(long id) => ExcluirPorId<Payment>(id);

        public void DeleteAll() => ExcluirTodos<Payment>();

        /// <summary>
        /// Passes inicio and fim straight to ListarEntre, so that helper decides whether the bounds
        /// are inclusive and what they refer to.
        /// </summary>
        public List<Payment> GetBetween(long inicio, long fim) => ListarEntre<Payment>(inicio, fim);
    }
}
