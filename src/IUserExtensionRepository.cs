/*
 * Repository for UserExtension aggregates keyed by Guid, adding nothing beyond the generic
 * members.
 */
using System;
using Volo.Abp.Domain.Repositories;

namespace IxvoLio.Abp.Wechat;

public interface IUserExtensionRepository : IRepository<UserExtension, Guid>
{
}
