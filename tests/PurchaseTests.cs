using System;
using PriveLio;
using Xunit;

/// <summary>
/// Runs in the test's own process, the only place where the billing stand-in can be made to pay.
/// </summary>
public class PurchaseTests : GameRun
{
    [Fact]
    public void OnlyAPaidPurchaseGrantsItsRewardsAndTheLockIsAlwaysReleased()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
        bool? t_success = null;

        CommonFunc.Purchase("hint15", s => t_success = s);
        Assert.False(t_success);
        Assert.Equal(0, Wallet.GetItemCount("hint"));
        Assert.Null(Scene.LockMessage);

        Store.UncleBill.AnswerPaid(true);
        CommonFunc.Purchase("hint15", s => t_success = s);
        Store.UncleBill.AnswerPaid(false);
        Assert.True(t_success);
        Assert.Equal(15, Wallet.GetItemCount("hint"));
        Assert.Null(Scene.LockMessage);
    }
}
