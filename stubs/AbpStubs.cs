// Stand-in for Volo.Abp.Data, .Ddd.Domain and .EntityFrameworkCore: called members only, on EF Core.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Modularity;

namespace Volo.Abp.Data
{
    public class ConnectionStringNameAttribute : Attribute
    {
        public string Name { get; }

        public ConnectionStringNameAttribute(string name)
        {
            Name = name;
        }
    }
}

namespace Volo.Abp.Domain.Entities
{
    public abstract class AggregateRoot<TKey>
    {
        public virtual TKey Id { get; protected set; }
    }
}

namespace Volo.Abp.Domain.Repositories
{
    public interface IRepository<TEntity, TKey>
    {
        Task<TEntity> InsertAsync(TEntity entity);

        Task<List<TEntity>> GetListAsync(Expression<Func<TEntity, bool>> predicate);
    }
}

namespace Volo.Abp.Domain.Repositories.EntityFrameworkCore
{
    public class EfCoreRepository<TDbContext, TEntity, TKey> : IRepository<TEntity, TKey>, ITransientDependency
        where TDbContext : DbContext
        where TEntity : class
    {
        private readonly IDbContextProvider<TDbContext> _dbContextProvider;

        public EfCoreRepository(IDbContextProvider<TDbContext> dbContextProvider)
        {
            _dbContextProvider = dbContextProvider;
        }

        protected async Task<DbSet<TEntity>> GetDbSetAsync()
        {
            return (await _dbContextProvider.GetDbContextAsync()).Set<TEntity>();
        }

        /// <summary>
        /// Adds and saves at once, unlike ABP's InsertAsync, which saves only when autoSave is true
        /// or when the unit of work completes, so here every insert is written before the call
        /// returns.
        /// </summary>
        public async Task<TEntity> InsertAsync(TEntity entity)
        {
            var dbContext = await _dbContextProvider.GetDbContextAsync();
            dbContext.Add(entity);
            await dbContext.SaveChangesAsync();
            return entity;
        }

        public async Task<List<TEntity>> GetListAsync(Expression<Func<TEntity, bool>> predicate)
        {
            return await (await GetDbSetAsync()).Where(predicate).ToListAsync();
        }
    }
}

namespace Volo.Abp.EntityFrameworkCore
{
    public interface IEfCoreDbContext
    {
    }

    public abstract class AbpDbContext<TDbContext> : DbContext, IEfCoreDbContext, ITransientDependency
        where TDbContext : DbContext
    {
        protected AbpDbContext(DbContextOptions<TDbContext> options)
            : base(options)
        {
        }
    }

    public interface IDbContextProvider<TDbContext>
    {
        Task<TDbContext> GetDbContextAsync();
    }

    public class ServiceDbContextProvider<TDbContext> : IDbContextProvider<TDbContext>
    {
        private readonly TDbContext _dbContext;

        public ServiceDbContextProvider(TDbContext dbContext)
        {
            _dbContext = dbContext;
        }

        public Task<TDbContext> GetDbContextAsync()
        {
            return Task.FromResult(_dbContext);
        }
    }

    public class AbpDbContextRegistrationOptions
    {
    }

    public class AbpEntityFrameworkCoreModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddTransient(typeof(IDbContextProvider<>), typeof(ServiceDbContextProvider<>));
        }
    }

    public static class AbpEfCoreServiceCollectionExtensions
    {
        public static void AddAbpDbContext<TDbContext>(this IServiceCollection services, Action<AbpDbContextRegistrationOptions> optionsBuilder)
            where TDbContext : DbContext
        {
            // With no ConnectionStringName attribute this throws, whereas ABP falls back to the
            // Default connection string; optionsBuilder is never invoked, unlike in ABP, and every
            // context is put on SQLite.
            var name = typeof(TDbContext).GetCustomAttribute<ConnectionStringNameAttribute>().Name;
            services.AddDbContext<TDbContext>((serviceProvider, options) =>
                options.UseSqlite(serviceProvider.GetRequiredService<IConfiguration>().GetConnectionString(name)));
        }
    }
}

namespace Volo.Abp.EntityFrameworkCore.Modeling
{
    public static class AbpEntityTypeBuilderExtensions
    {
        public static void ConfigureByConvention(this EntityTypeBuilder b)
        {
            // The stand-in's entities have no auditing or concurrency properties: no convention applies.
        }
    }
}
