// The host's part: the global object's data children as the editor laid them out (levels, missions,
// purchases, balls) and the placeholder clips of the sound controllers.
using UnityEngine;

public static partial class Scenes
{
    static void SoundClips(GameSoundController s)
    {
        // The AudioSource is added to the controller's own GameObject.
        s._audioSource = s.gameObject.AddComponent<AudioSource>();
        s._buttonClip = new AudioClip("button");
        s._startClip = new AudioClip("start");
        // There are three jump clips, two finding clips and four cheer clips. Each clip is named
        // by its index.
        s._jumpClips = new[] { new AudioClip("jump0"), new AudioClip("jump1"), new AudioClip("jump2") };
        s._findingClips = new[] { new AudioClip("finding0"), new AudioClip("finding1") };
        s._getCoinsClip = new AudioClip("get_coins");
        s._victoryClip = new AudioClip("victory");
        s._defeatClip = new AudioClip("defeat");
        s._shootBallClip = new AudioClip("shoot_ball");
        s._cheersClips = new[] { new AudioClip("cheers0"), new AudioClip("cheers1"), new AudioClip("cheers2"), new AudioClip("cheers3") };
        s._timeAlertClip = new AudioClip("time_alert");
        s._endClip = new AudioClip("end");
        s._beginClip = new AudioClip("begin");
        s._countDownClip = new AudioClip("count_down");
        s._comboFireClip = new AudioClip("combo_fire");
        s._hoopBonusClip = new AudioClip("hoop_bonus");
    }

    static void MusicClips(GameBMGController m)
    {
        // Music gets its own AudioSource and three clips: out of game, in game and searching.
        m._audioSource = m.gameObject.AddComponent<AudioSource>();
        m._outGameClip = new AudioClip("music_out_game");
        m._inGameClip = new AudioClip("music_in_game");
        m._searchingClip = new AudioClip("music_searching");
    }

    /// <summary>Journey levels: every goal kind in turn over two pages of 29.</summary>
    static readonly LevelTargetType[] LevelGoals = (LevelTargetType[])System.Enum.GetValues(typeof(LevelTargetType));

    static void GlobalDataObjects(Transform global)
    {
        var levels = Go("Levels", global).transform;
        // Thirty levels are made. Level i+1 takes goal kind i modulo the number of kinds, so the
        // kinds repeat in order. Even indices (Level1, Level3, and so on) are time attack, and odd
        // ones are arcade. The coin bonus grows from 100 for Level1 to 390 for Level30.
        for (int i = 0; i < 30; i++)
        {
            var p = new LevelProfile
            {
                targetType = LevelGoals[i % LevelGoals.Length],
                singleType = i % 2 == 0 ? SingleType.TIME_ATTACK : SingleType.ARCADE,
                limitTime = 60,
                limitBall = 15,
                bonusType = LevelBonusType.Coin,
                bonusCount = 100 + 10 * i,
            };
            // Score goals get a target of 6, FailedShots gets 3, and every other goal kind gets 1.
            p.target = p.targetType == LevelTargetType.ScoreAtLeast || p.targetType == LevelTargetType.ScoreExactly ? 6 : p.targetType == LevelTargetType.FailedShots ? 3 : 1;
            Go("Level" + (i + 1), levels).AddComponent<Level>().profile = p;
        }

        var tasks = Go("Tasks", global).transform;
        // Each task names its mode, goal, reward and skip cost. For example, Task1 needs at least
        // one goal in time attack for 100 coins, or costs 50 to skip.
        Go("Task1", tasks).AddComponent<Task>().profile = new TaskProfile { mode = SingleType.TIME_ATTACK, targetType = TaskTargetType.GoalsAtLeast, target = 1, bonusType = TaskBonusType.Coin, bonusCount = 100, skipCost = 50 };
        Go("Task2", tasks).AddComponent<Task>().profile = new TaskProfile { mode = SingleType.ARCADE, targetType = TaskTargetType.ScoreAtLeast, target = 10, bonusType = TaskBonusType.Cash, bonusCount = 5, skipCost = 200 };
        Go("Task3", tasks).AddComponent<Task>().profile = new TaskProfile { mode = SingleType.CHALLENGE, targetType = TaskTargetType.FailedShots, target = 2, bonusType = TaskBonusType.Coin, bonusCount = 300, skipCost = 150 };

        var purchases = Go("Purchases", global).transform;
        // The arguments are id, currency, price, old count and new count. For example,
        // "cash_small" costs 0.99 and gives 12 cash, up from 10.
        AddPurchase(purchases, "cash_small", MoneyType.Cash, 0.99f, 10, 12);
        AddPurchase(purchases, "cash_big", MoneyType.Cash, 4.99f, 60, 80);
        AddPurchase(purchases, "coin_small", MoneyType.Coin, 0.99f, 1000, 1200);
        AddPurchase(purchases, "coin_big", MoneyType.Coin, 4.99f, 6000, 8000);
        AddPurchase(purchases, "cash_huge", MoneyType.Cash, 9.99f, 150, 200);
        // The video coin offer has a price of 0.
        AddPurchase(purchases, "coin_video", MoneyType.Coin, 0f, 100, 150);

        var balls = Go("Balls", global).transform;
        Go("Ball1", balls).AddComponent<Ball>().profile = new BallProfile { speed = 100, mat = new Material("ball_orange") };
        Go("Ball2", balls).AddComponent<Ball>().profile = new BallProfile { speed = 120, mat = new Material("ball_fast") };
    }

    static void AddPurchase(Transform parent, string id, MoneyType type, float price, int oldCount, int nowCount)
    {
        // Each purchase is a child named by its id, and its image is a sprite with the same id.
        Go(id, parent).AddComponent<Purchase>().profile = new PurchaseProfile
        {
            purchaseID = id, type = type, price = price, oldCount = oldCount, nowCount = nowCount, image = new Sprite(id),
        };
    }
}
