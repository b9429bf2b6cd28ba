namespace Data.Repositories
{
    public interface IFirstRepository : IRepository<ServerConfig> { }

    public interface ISecondRepository : IRepository<b> { }

    public interface al : IRepository<j> { }

    public interface ao : IRepository<k> { }

    public interface aq : IRepository<Company> { }

    public interface at : IRepository<Role> { }

    public interface az : IRepository<PhotoSize> { }
}
