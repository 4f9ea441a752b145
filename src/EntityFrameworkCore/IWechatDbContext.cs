/*
 * Exposes the WeChat app-user and user-extension tables as an EF Core context contract bound to
 * the WechatService connection string.
 */
using IxvoLio.Abp.Wechat;

using Microsoft.EntityFrameworkCore;

using Volo.Abp.Data;
using Volo.Abp.EntityFrameworkCore;

namespace IxvoLio.Abp.Wechat.EntityFrameworkCore;

[ConnectionStringName("WechatService")]
public interface IWechatDbContext : IEfCoreDbContext
{
   DbSet<WeChatAppUser> WeChatAppUsers { get; }
   DbSet<UserExtension> UserExtensions { get; }
}
