/*
 * Declares three lookups on WeChatAppUser rows beyond generic access: one row by app id and open
 * id, the nullable user id linked to a union id, and every row linked to one user id.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace IxvoLio.Abp.Wechat;

public interface IWeChatAppUserRepository : IRepository<WeChatAppUser, Guid>
{
    Task<Guid?> FindUserIdByUnionIdAsync(string unionId, CancellationToken cancellationToken = default);

    Task<List<WeChatAppUser>> GetListByUserIdAsync(Guid userId, CancellationToken cancellationToken = default);

    Task<WeChatAppUser> FindAsync(string appId, string openId, CancellationToken cancellationToken = default);
}
