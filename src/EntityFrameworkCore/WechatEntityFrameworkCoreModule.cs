/*
 * Registers WechatDbContext with ABP once the domain and EF Core modules load. The empty options
 * callback enables no default repositories.
 */
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Modularity;
using Volo.Abp.EntityFrameworkCore;

namespace IxvoLio.Abp.Wechat.EntityFrameworkCore;

[DependsOn(typeof(WechatDomainModule))]
[DependsOn(typeof(AbpEntityFrameworkCoreModule))]
public class WechatEntityFrameworkCoreModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddAbpDbContext<WechatDbContext>(options =>
        {
        });
    }
}
