/*
 * Standard ABP EF Core repository for Guid-keyed UserExtension entities. It resolves
 * WechatDbContext through the injected provider and adds no custom queries.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using IxvoLio.Abp.Wechat.EntityFrameworkCore;

namespace IxvoLio.Abp.Wechat;

public class UserExtensionRepository : EfCoreRepository<WechatDbContext, UserExtension, Guid>, IUserExtensionRepository  
{
    public UserExtensionRepository(IDbContextProvider<WechatDbContext> dbContextProvider) : base(dbContextProvider)
    {
    }
}
