/*
 * Aggregate holding a Guid PkId and a PkCategoryName string, both freely settable.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace IxvoLio.Abp.Wechat;

public class UserExtension : AggregateRoot<Guid>
{
    public Guid PkId { get; set; }
    public string PkCategoryName { get; set; }
}
