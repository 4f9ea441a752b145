/*
 * Aggregate storing AppId, OpenId and UnionId strings, plus a UserId that stays null until one is
 * set.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace IxvoLio.Abp.Wechat;

public class WeChatAppUser : AggregateRoot<Guid>
{
    public string AppId { get; set; }
    public string OpenId { get; set; }
    public string UnionId { get; set; }
    public Guid? UserId { get; set; }
}
