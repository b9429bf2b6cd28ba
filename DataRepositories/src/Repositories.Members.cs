using System.Collections.Generic;

namespace Data.Repositories
{
    public partial class ConnectedRepository01
    {
        public long Insert(ErrorReport p0) => Inserir(p0);

        public ErrorReport GetById(long p0) => ObterPorId<ErrorReport>(p0);

        public List<ErrorReport> GetAll() => Listar<ErrorReport>();

        public void DeleteById(long p0) => ExcluirPorId<ErrorReport>(p0);

        public void DeleteAll() => ExcluirTodos<ErrorReport>();

        public List<ErrorReport> GetByOwner(long p0) => Listar<ErrorReport>("idCliente = $p0", p0);

        public void DeleteAll(long p0) => Executar<ErrorReport>("DELETE FROM ErrorReport WHERE idCliente = $p0", p0);

        public void Move(long p0, long p1) => Executar<ErrorReport>("UPDATE ErrorReport SET idCliente = $p1 WHERE idCliente = $p0", p0, p1);
    }

    public partial class ConnectedRepository02
    {
        public long Insert(j p0) => Inserir(p0);

        public j GetById(long p0) => ObterPorId<j>(p0);

        public List<j> GetAll() => Listar<j>();

        public void DeleteById(long p0) => ExcluirPorId<j>(p0);

        public void DeleteAll() => ExcluirTodos<j>();
    }

    public partial class ConnectedRepository03
    {
        public long Insert(k p0) => Inserir(p0);

        public k GetById(long p0) => ObterPorId<k>(p0);

        public List<k> GetAll() => Listar<k>();

        public void DeleteById(long p0) => ExcluirPorId<k>(p0);

        public void DeleteAll() => ExcluirTodos<k>();
    }

    public partial class ConnectedRepository04
    {
        public long Insert(Company p0) => Inserir(p0);

        public Company GetById(long p0) => ObterPorId<Company>(p0);

        public List<Company> GetAll() => Listar<Company>();

        public void DeleteById(long p0) => ExcluirPorId<Company>(p0);

        public void DeleteAll() => ExcluirTodos<Company>();
    }

    public partial class ConnectedRepository05
    {
        public long Insert(Role p0) => Inserir(p0);

        public Role GetById(long p0) => ObterPorId<Role>(p0);

        public List<Role> GetAll() => Listar<Role>();

        public void DeleteById(long p0) => ExcluirPorId<Role>(p0);

        public void DeleteAll() => ExcluirTodos<Role>();
    }

    public partial class ConnectedRepository06
    {
        public long Insert(PriceEntry p0) => Inserir(p0);

        public PriceEntry GetById(long p0) => ObterPorId<PriceEntry>(p0);

        public List<PriceEntry> GetAll() => Listar<PriceEntry>();

        public void DeleteById(long p0) => ExcluirPorId<PriceEntry>(p0);

        public void DeleteAll() => ExcluirTodos<PriceEntry>();

        public List<PriceEntry> GetBetween(long p0, long p1) => ListarEntre<PriceEntry>(p0, p1);
    }

    public partial class ConnectedRepository07
    {
        public long Insert(Order p0) => Inserir(p0);

        public Order GetById(long p0) => ObterPorId<Order>(p0);

        public List<Order> GetAll() => Listar<Order>();

        public void DeleteById(long p0) => ExcluirPorId<Order>(p0);

        public void DeleteAll() => ExcluirTodos<Order>();

        public List<Order> GetByGroup(long p0) => Listar<Order>("idCliente = $p0", p0);

        public void DeleteByGroup(long p0) => Executar<Order>("DELETE FROM \"Order\" WHERE idCliente = $p0", p0);

        public void MoveWithin(long p0, long p1, long p2) => Executar<Order>("UPDATE \"Order\" SET status = $p2 WHERE idCliente = $p0 AND status = $p1", p0, p1, p2);
    }

    public partial class ConnectedRepository08
    {
        public long Insert(TableVersion p0) => Inserir(p0);

        public TableVersion GetById(long p0) => ObterPorId<TableVersion>(p0);

        public List<TableVersion> GetAll() => Listar<TableVersion>();

        public void DeleteById(long p0) => ExcluirPorId<TableVersion>(p0);

        public void DeleteAll() => ExcluirTodos<TableVersion>();

        public void Update(TableVersion p0) => Atualizar(p0);
    }

    public partial class ConnectedRepository09
    {
        public long Insert(PhotoSize p0) => Inserir(p0);

        public PhotoSize GetById(long p0) => ObterPorId<PhotoSize>(p0);

        public List<PhotoSize> GetAll() => Listar<PhotoSize>();

        public void DeleteById(long p0) => ExcluirPorId<PhotoSize>(p0);

        public void DeleteAll() => ExcluirTodos<PhotoSize>();
    }
}
