/*
 * Declares marker interfaces that tie each repository contract to one entity type through
 * IRepository, adding no members of their own.
 */
namespace Data.Repositories
{
    public interface IFirstRepository : IRepository<ServerConfig> { }

    public interface ISecondRepository : IRepository<b> { }

    public interface IConnectedRepository02 : IRepository<j> { }

    public interface IConnectedRepository03 : IRepository<k> { }

    public interface IConnectedRepository04 : IRepository<Company> { }

    public interface IConnectedRepository05 : IRepository<Role> { }

    public interface IConnectedRepository09 : IRepository<PhotoSize> { }
}
