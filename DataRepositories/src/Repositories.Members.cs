/*
 * Gives the repository classes one-line public members that forward to Conexao's generic helpers
 * with the entity type fixed, so table naming, key handling and parameter binding all come from
 * Conexao. Every class has the same insert, get-by-key, list and delete set; some add queries on
 * idCliente or status, a key range, or an update. Insert returns the stored key, newly numbered
 * when the item's key was 0.
 */
using System.Collections.Generic;

namespace Data.Repositories
{
    public partial class ConnectedRepository01
    {
        /// <summary>
        /// The type argument of Inserir is inferred from the parameter, so the first property of
        /// ErrorReport is its key.
        /// </summary>
        public long Insert(ErrorReport registro) => Inserir(registro);

        public ErrorReport GetById(long id) => ObterPorId<ErrorReport>(id);

        public List<ErrorReport> GetAll() => Listar<ErrorReport>();

        public void DeleteById(long id) => ExcluirPorId<ErrorReport>(id);

        public void DeleteAll() => ExcluirTodos<ErrorReport>();

        /// <summary>
        /// Returns that client's reports in insertion order; the SQL names idCliente, so
        /// ErrorReport needs a property of that name.
        /// </summary>
        public List<ErrorReport> GetByOwner(long idCliente) => Listar<ErrorReport>("idCliente = $p0", idCliente);

        /// <summary>
        /// This DeleteAll overload removes only the given client's reports; the parameterless one
        /// empties the table.
        /// </summary>
        public void DeleteAll(long idCliente) => Executar<ErrorReport>("DELETE FROM ErrorReport WHERE idCliente = $p0", idCliente);

        /// <summary>
        /// $p0 is the source and $p1 the target, in argument order, so Move(3, 8) gives every
        /// report of client 3 to client 8.
        /// </summary>
        public void Move(long idClienteOrigem, long idClienteDestino) => Executar<ErrorReport>("UPDATE ErrorReport SET idCliente = $p1 WHERE idCliente = $p0", idClienteOrigem, idClienteDestino);
    }

    public partial class ConnectedRepository02
    {
        public long Insert(j registro) => Inserir(registro);

        public j GetById(long id) => ObterPorId<j>(id);

        public List<j> GetAll() => Listar<j>();

        public void DeleteById(long id) => ExcluirPorId<j>(id);

        public void DeleteAll() => ExcluirTodos<j>();
    }

    public partial class ConnectedRepository03
    {
        public long Insert(k registro) => Inserir(registro);

        public k GetById(long id) => ObterPorId<k>(id);

        public List<k> GetAll() => Listar<k>();

        public void DeleteById(long id) => ExcluirPorId<k>(id);

        public void DeleteAll() => ExcluirTodos<k>();
    }

    public partial class ConnectedRepository04
    {
        public long Insert(Company registro) => Inserir(registro);

        public Company GetById(long id) => ObterPorId<Company>(id);

        public List<Company> GetAll() => Listar<Company>();

        public void DeleteById(long id) => ExcluirPorId<Company>(id);

        public void DeleteAll() => ExcluirTodos<Company>();
    }

    public partial class ConnectedRepository05
    {
        public long Insert(Role registro) => Inserir(registro);

        public Role GetById(long id) => ObterPorId<Role>(id);

        public List<Role> GetAll() => Listar<Role>();

        public void DeleteById(long id) => ExcluirPorId<Role>(id);

        public void DeleteAll() => ExcluirTodos<Role>();
    }

    public partial class ConnectedRepository06
    {
        public long Insert(PriceEntry registro) => Inserir(registro);

        public PriceEntry GetById(long id) => ObterPorId<PriceEntry>(id);

        public List<PriceEntry> GetAll() => Listar<PriceEntry>();

        public void DeleteById(long id) => ExcluirPorId<PriceEntry>(id);

        public void DeleteAll() => ExcluirTodos<PriceEntry>();

        /// <summary>
        /// Keys from inicio to fim, both included, in insertion order.
        /// </summary>
        public List<PriceEntry> GetBetween(long inicio, long fim) => ListarEntre<PriceEntry>(inicio, fim);
    }

    public partial class ConnectedRepository07
    {
        public long Insert(Order registro) => Inserir(registro);

        public Order GetById(long id) => ObterPorId<Order>(id);

        public List<Order> GetAll() => Listar<Order>();

        public void DeleteById(long id) => ExcluirPorId<Order>(id);

        public void DeleteAll() => ExcluirTodos<Order>();

        public List<Order> GetByGroup(long idCliente) => Listar<Order>("idCliente = $p0", idCliente);

        /// <summary>
        /// The table name is quoted because ORDER is an SQL keyword; unquoted the statement would
        /// not parse.
        /// </summary>
        public void DeleteByGroup(long idCliente) => Executar<Order>("DELETE FROM \"Order\" WHERE idCliente = $p0", idCliente);

        /// <summary>
        /// Only that client's orders in statusOrigem change: MoveWithin(7, 1, 2) sets status 2 on
        /// client 7's orders that had status 1.
        /// </summary>
        public void MoveWithin(long idCliente, long statusOrigem, long statusDestino) => Executar<Order>("UPDATE \"Order\" SET status = $p2 WHERE idCliente = $p0 AND status = $p1", idCliente, statusOrigem, statusDestino);
    }

    public partial class ConnectedRepository08
    {
        public long Insert(TableVersion registro) => Inserir(registro);

        public TableVersion GetById(long id) => ObterPorId<TableVersion>(id);

        public List<TableVersion> GetAll() => Listar<TableVersion>();

        public void DeleteById(long id) => ExcluirPorId<TableVersion>(id);

        public void DeleteAll() => ExcluirTodos<TableVersion>();

        /// <summary>
        /// Matches the record by its first property; when no record has that key, nothing is
        /// written and no error is raised.
        /// </summary>
        public void Update(TableVersion registro) => Atualizar(registro);
    }

    public partial class ConnectedRepository09
    {
        public long Insert(PhotoSize registro) => Inserir(registro);

        public PhotoSize GetById(long id) => ObterPorId<PhotoSize>(id);

        public List<PhotoSize> GetAll() => Listar<PhotoSize>();

        public void DeleteById(long id) => ExcluirPorId<PhotoSize>(id);

        public void DeleteAll() => ExcluirTodos<PhotoSize>();
    }
}
