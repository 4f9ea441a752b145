/*
 * Adds three lookups for WeChat app users on top of ABP's EF Core repository. Each query fetches
 * the DbSet from the context provider and filters in the database. A missing match yields null or
 * an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using IxvoLio.Abp.Wechat.EntityFrameworkCore;

namespace IxvoLio.Abp.Wechat;
public class WeChatAppUserRepository : EfCoreRepository<WechatDbContext, WeChatAppUser, Guid>, IWeChatAppUserRepository
{
    public WeChatAppUserRepository(IDbContextProvider<WechatDbContext> dbContextProvider) : base(dbContextProvider)
    {
    }

    /// <summary>
    /// Returns the UserId of a row with this union id that is linked to a user, skipping rows
    /// without a UserId; null means no linked row. With several matches, which one is returned is
    /// unspecified because there is no ordering.
    /// </summary>
    public async Task<Guid?> FindUserIdByUnionIdAsync(string unionId, CancellationToken cancellationToken = default)
    {
        return await (await GetDbSetAsync().ConfigureAwait(false))
            .Where(x => x.UnionId.Equals(unionId) && x.UserId.HasValue)
            .Select(x => x.UserId)
            .FirstOrDefaultAsync(cancellationToken)
            .ConfigureAwait(false);
    }

    /// <summary>
    /// Returns every app-user row linked to userId, one per app the user is bound to.
    /// </summary>
    public async Task<List<WeChatAppUser>> GetListByUserIdAsync(Guid userId, CancellationToken cancellationToken = default)
    {
        return await (await GetDbSetAsync().ConfigureAwait(false))
            .Where(x => x.UserId.Equals(userId))
            .ToListAsync(cancellationToken)
            .ConfigureAwait(false);
    }

    /// <summary>
    /// Matches on both ids, using the (OpenId, AppId) index. Returns null when no row matches.
    /// </summary>
    public async Task<WeChatAppUser> FindAsync(string appId, string openId, CancellationToken cancellationToken = default)
    {
        return await (await GetDbSetAsync().ConfigureAwait(false))
            .Where(x => x.OpenId.Equals(openId) && x.AppId.Equals(appId))
            .FirstOrDefaultAsync(cancellationToken)
            .ConfigureAwait(false);
    }
}
