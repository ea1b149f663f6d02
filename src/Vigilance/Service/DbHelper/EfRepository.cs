/*
 * Generic repository exposing the context's DbSet as Table, so callers' LINQ runs in the database
 * when enumerated.
 */
using System.Linq;

namespace Vigilance.Service.DbHelper
{
    public class EfRepository<T> : IRepository<T> where T : class
    {
        private readonly IDbContext _context;

        public EfRepository(IDbContext context)
        {
            _context = context;
        }

        public IQueryable<T> Table
        {
            get { return _context.Set<T>(); }
        }
    }
}
