/*
 * xUnit tests that start the Wechat EF Core module on a SQLite file, create the schema, and check
 * the table names, the required OpenId and each custom repository query. xUnit builds a new
 * instance for every test, so the constructor and Dispose give each test its own empty database.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using IxvoLio.Abp.Wechat.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Xunit;

namespace IxvoLio.Abp.Wechat.Tests;

public class WechatModuleTests : IDisposable
{
    /// <summary>
    /// GetTempFileName creates an empty file, and SQLite opens a zero-length file as an empty
    /// database that EnsureCreated then fills.
    /// </summary>
    private readonly string _file = Path.GetTempFileName();
    private readonly IAbpApplicationWithInternalServiceProvider _application;
    private readonly IWeChatAppUserRepository _repository;

    public WechatModuleTests()
    {
        _application = AbpApplicationFactory.Create<WechatEntityFrameworkCoreModule>(options =>
            options.Configuration.CommandLineArgs = new[] { "--ConnectionStrings:WechatService=Data Source=" + _file });
        _application.Initialize();
        Get<WechatDbContext>().Database.EnsureCreated();
        _repository = Get<IWeChatAppUserRepository>();
    }

    public void Dispose()
    {
        _application.Dispose();
        File.Delete(_file);
    }

    private T Get<T>()
    {
        return _application.ServiceProvider.GetRequiredService<T>();
    }

    private Task<WeChatAppUser> InsertAsync(string appId, string openId, string unionId = null, Guid? userId = null)
    {
        return _repository.InsertAsync(new WeChatAppUser { AppId = appId, OpenId = openId, UnionId = unionId, UserId = userId });
    }

    [Fact]
    public async Task Interface_Shares_The_Context_Database()
    {
        await InsertAsync("app", "open");
        Assert.Single(Get<IWechatDbContext>().WeChatAppUsers);
    }

    [Fact]
    public async Task Mapping_Names_Tables_And_Requires_OpenId()
    {
        var model = Get<WechatDbContext>().Model;
        Assert.Equal("WechatAppUsers", model.FindEntityType(typeof(WeChatAppUser)).GetTableName());
        Assert.Equal("WechatUserExtension", model.FindEntityType(typeof(UserExtension)).GetTableName());
        // A null OpenId is expected to be rejected when the row is saved, surfacing as
        // DbUpdateException.
        await Assert.ThrowsAsync<DbUpdateException>(() => InsertAsync("app", null));
    }

    [Fact]
    public async Task FindAsync_Matches_App_And_Open_Id()
    {
        var user = await InsertAsync("app", "open");
        // Assert.Same expects the very instance that was inserted, which EF Core hands back when
        // the query runs on the context still tracking it.
        Assert.Same(user, await _repository.FindAsync("app", "open"));
        Assert.Null(await _repository.FindAsync("other", "open"));
    }

    [Fact]
    public async Task FindUserIdByUnionIdAsync_Skips_Unlinked_Rows()
    {
        var userId = Guid.NewGuid();
        await InsertAsync("app", "open", "union");
        // The first row has a union id but no user id, so null is expected; once a second row has
        // the same union id and a user id, that id is expected.
        Assert.Null(await _repository.FindUserIdByUnionIdAsync("union"));
        await InsertAsync("other", "open", "union", userId);
        Assert.Equal(userId, await _repository.FindUserIdByUnionIdAsync("union"));
    }

    [Fact]
    public async Task GetListByUserIdAsync_Returns_Only_Linked_Rows()
    {
        var user = await InsertAsync("app", "open", null, Guid.NewGuid());
        await InsertAsync("other", "open");
        // The other row has a null UserId, so only the linked row matches, and an unknown id gives
        // an empty list.
        Assert.Same(user, Assert.Single(await _repository.GetListByUserIdAsync(user.UserId.Value)));
        Assert.Empty(await _repository.GetListByUserIdAsync(Guid.NewGuid()));
    }

    [Fact]
    public async Task UserExtensions_Are_Listed_By_Owner_And_Category()
    {
        var repository = Get<IUserExtensionRepository>();
        var card = await repository.InsertAsync(new UserExtension { PkId = Guid.NewGuid(), PkCategoryName = "card" });
        await repository.InsertAsync(new UserExtension { PkId = card.PkId, PkCategoryName = "profile" });
        // Both rows share one PkId, so the filter needs PkCategoryName as well to single out the
        // card row.
        Assert.Same(card, Assert.Single(await repository.GetListAsync(x => x.PkId == card.PkId && x.PkCategoryName == "card")));
    }
}
