/*
 * Maps WeChat app users and user extensions to tables for EF Core. OnModelCreating runs ABP's base
 * setup, then ConfigureWechat sets each table's prefixed name and schema, column limits and lookup
 * indexes.
 */
using IxvoLio.Abp.Wechat;

using Microsoft.EntityFrameworkCore;

using Volo.Abp;
using Volo.Abp.Data;
using Volo.Abp.Modularity;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore.Modeling;

namespace IxvoLio.Abp.Wechat.EntityFrameworkCore;

[ConnectionStringName("WechatService")]
public class WechatDbContext : AbpDbContext<WechatDbContext>, IWechatDbContext
{
    public DbSet<WeChatAppUser> WeChatAppUsers { get; set; }
    public DbSet<UserExtension> UserExtensions { get; set; }

    public WechatDbContext(DbContextOptions<WechatDbContext> options)
        : base(options)
    {
    }

    protected override void OnModelCreating(ModelBuilder builder)
    {
        base.OnModelCreating(builder);

        // Because ConfigureWechat extends ModelBuilder, the same mapping can also be applied from
        // another context's OnModelCreating.
        builder.ConfigureWechat();
    }
}

public static class WechatDbContextModelCreatingExtensions
{
    public static void ConfigureWechat(this ModelBuilder builder)
    {
        Check.NotNull(builder, nameof(builder));

        builder.Entity<WeChatAppUser>(b =>
        {
            //Configure table & schema name
            b.ToTable(WechatDbProperties.DbTablePrefix + "AppUsers", WechatDbProperties.DbSchema);
            // This composite (OpenId, AppId) index serves the repository's FindAsync lookup. It is
            // not unique, so duplicate pairs can be stored.
            b.HasIndex(x => new { x.OpenId, x.AppId });
            //Properties
            b.Property(x => x.OpenId).HasMaxLength(60).IsRequired();
            b.Property(x => x.AppId).HasMaxLength(60).IsRequired();
            // Unlike OpenId and AppId, UnionId is optional, so rows may have none.
            b.Property(x => x.UnionId).HasMaxLength(60);

            // Applies ABP's conventional mappings for the entity's base-class properties.
            b.ConfigureByConvention();
        });

        builder.Entity<UserExtension>(b =>
        {
            //Configure table & schema name
            b.ToTable(WechatDbProperties.DbTablePrefix + "UserExtension", WechatDbProperties.DbSchema);

            b.ConfigureByConvention();

            // This composite (PkId, PkCategoryName) index is non-unique and serves lookups by that
            // pair.
            b.HasIndex(x => new { x.PkId, x.PkCategoryName });
        });
    }
}
