/*
 * Mutable static settings: a table name prefix and a schema that is null by default.
 */
namespace IxvoLio.Abp.Wechat;

public static class WechatDbProperties
{
    public static string DbTablePrefix = "Wechat";

    public static string DbSchema = null;
}
