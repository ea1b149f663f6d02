/*
 * Exposes one entity type as a queryable that services filter with LINQ.
 */
using System.Linq;

namespace Vigilance.Service.DbHelper
{
    public interface IRepository<T> where T : class
    {
        IQueryable<T> Table { get; }
    }
}
