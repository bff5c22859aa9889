/*
 * Checks that booting through the Global scene lands on Start with one persistent Global object,
 * and that GlobalData stores and reads back money, records, the journey level, the audio switches,
 * challenge progress, the rating flag and the player name. Each test starts with Boot, which waits
 * for Start, so GlobalData.share is set before any call.
 */
using UnityEngine;
using Xunit;

// Boot and player data, through the example's "Global" scene.
public class BootTests : GameTest
{
    [Fact]
    public void BootKeepsTheGlobalObjectAndOpensTheStartScreen()
    {
        Boot();
        Assert.Equal("Start", Host.ActiveScene);
        Assert.True(GlobalData.share != null);
        Assert.Equal("Global", GlobalData.share.gameObject.name);
        // The object is found by name after the scene change, so it outlived the Global scene.
        Assert.True(Host.Find("Global") != null);
        Assert.Equal("1111", GlobalData.share.Player.id);
        // Host collects logged errors; an empty list means the boot logged none.
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PlayerDataIsKeptAndReadBack()
    {
        Boot();
        var data = GlobalData.share;
        data.AddUserMoney(MoneyType.Coin, 300);
        // Negative amounts subtract, so 300 then -100 leaves 200 coins, and cash is counted apart
        // at 7.
        data.AddUserMoney(MoneyType.Coin, -100);
        data.AddUserMoney(MoneyType.Cash, 7);
        Assert.Equal(200, data.GetUserMoney(MoneyType.Coin));
        Assert.Equal(7, data.GetUserMoney(MoneyType.Cash));

        data.SingleRecordFlush(SingleType.NOT_MISS, 42);
        Assert.Equal(42, data.GetSingleRecord(SingleType.NOT_MISS));
        // A record type never written reads 0.
        Assert.Equal(0, data.GetSingleRecord(SingleType.ARCADE));

        // The journey starts at level 1 on a freshly reset host.
        Assert.Equal(1, data.GetCurrentJourneyLevel());
        data.SetCurrentJourneyLevel(4);
        Assert.Equal(4, data.GetCurrentJourneyLevel());

        Assert.True(data.IsBMGOn());
        Assert.True(data.IsAudioOn());
        data.SaveAudioPrefs(0);
        Assert.False(data.IsAudioOn());

        data.SaveChallengeProgress(new ChallengeProgress { level = 3, score = 90 });
        var progress = data.GetChallengeProgress();
        Assert.Equal(3, progress.level);
        Assert.Equal(90, progress.score);

        Assert.False(data.IsRate);
        data.IsRate = true;
        Assert.True(data.IsRate);

        // The name is read from the User_Name pref when asked, so a pref written after boot shows
        // at once.
        PlayerPrefs.SetString("User_Name", "Ann");
        Assert.Equal("Ann", data.Player.name);
    }

    [Fact]
    public void UnknownRecordTypeReadsZeroAndOnlyOneSwitchesMusicOn()
    {
        Boot();
        var data = GlobalData.share;
        // Writing BEST_TEN does not make it readable: it still reads 0.
        data.SingleRecordFlush(SingleType.BEST_TEN, 99);
        Assert.Equal(0, data.GetSingleRecord(SingleType.BEST_TEN));
        // Only 1 turns music on; 2 leaves it off just as 0 does.
        data.SaveBMGPrefs(2);
        Assert.False(data.IsBMGOn());
        data.SaveBMGPrefs(1);
        Assert.True(data.IsBMGOn());
    }
}
