/*
 * Empty ABP module class declaring no dependencies or service registrations of its own.
 */
using Volo.Abp.Modularity;

namespace IxvoLio.Abp.Wechat;

public class WechatDomainModule : AbpModule
{
}
