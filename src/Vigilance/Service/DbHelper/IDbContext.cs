/*
 * Gives repositories entity sets without tying them to the concrete context.
 */
using Microsoft.EntityFrameworkCore;

namespace Vigilance.Service.DbHelper
{
    public interface IDbContext
    {
        DbSet<TEntity> Set<TEntity>() where TEntity : class;
    }
}
