/*
 * Boots the Wechat EF Core module and creates the schema. It stores two app users that share an
 * open id and a union id, with a user id only on the second. It then prints what each of the three
 * custom repository queries returns.
 */
using System;
using IxvoLio.Abp.Wechat;
using IxvoLio.Abp.Wechat.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;

using var application = await AbpApplicationFactory.CreateAsync<WechatEntityFrameworkCoreModule>();
await application.InitializeAsync();
// EnsureCreated builds the tables straight from the model, with no migrations, before the
// repository first uses them.
application.ServiceProvider.GetRequiredService<WechatDbContext>().Database.EnsureCreated();
var repository = application.ServiceProvider.GetRequiredService<IWeChatAppUserRepository>();

var (openId, unionId, userId) = (Guid.NewGuid().ToString(), Guid.NewGuid().ToString(), Guid.NewGuid());
await repository.InsertAsync(new WeChatAppUser { AppId = "mini", OpenId = openId, UnionId = unionId });
await repository.InsertAsync(new WeChatAppUser { AppId = "official", OpenId = openId, UnionId = unionId, UserId = userId });

Console.WriteLine($"FindAsync: {(await repository.FindAsync("mini", openId)).AppId}");
Console.WriteLine($"FindUserIdByUnionIdAsync: {await repository.FindUserIdByUnionIdAsync(unionId)}");
Console.WriteLine($"GetListByUserIdAsync: {(await repository.GetListByUserIdAsync(userId))[0].AppId}");
await application.ShutdownAsync();
