/*
 * Holds the game's tuning values and the lookups that turn enums into scores, names, prices, grids
 * and sprites. Most members are getters that return a constant each time they are read. Several
 * others read live state from GameArchive.I or LocalDataMgr.I on every call, such as terra
 * distance, difficulty, mode, support, region, gift count and unlock level, so their results
 * follow that state without caching. Switch lookups fall back to a default branch for unlisted
 * enum values instead of throwing. Sprite loading goes through either the archive's sprite array
 * or a resource path built from the enum name.
 */
using UnityEngine;
using System.Collections.Generic;

public static class CommonDefine {

    /// <summary>
    /// Constant store page address for the Android build, with an iOS counterpart below. Both are
    /// plain literals, so a change to a listing means editing the literal here.
    /// </summary>
    public static string STORE_URL_ANDROID
    {
        get
        {
                return "https://play.google.com/store/apps/details?id=com.SyreNex.Deeple";

        }
    }
    public static string STORE_URL_IOS
    {
        get
        {
                return "https://itunes.apple.com/us/app/deeple-abyss-rogue-like/id1385725809?l=ja&ls=1&mt=8";

        }
    }
    /// <summary>
    /// Maps each scene value to its scene name string. NONE and any unlisted value log an error and
    /// still return the start scene's name, so a bad value gives a usable name rather than an
    /// exception.
    /// </summary>
    public static string GetSceneString(SCENE _scene)
    {
        switch (_scene)
        {
            case SCENE.NONE:
            default:
                Debug.LogError("存在しないシーンが渡されました");
                return "Scene_GameStart";
            case SCENE.GameStart:
                return "Scene_GameStart";
            case SCENE.Dock:
                return "Scene_Dock";
            case SCENE.Main:
                return "Scene_Main";
        }
    }
    /// <summary>
    /// スコアの総量の倍率
    /// </summary>
    public static float WHOLE_SCORE_RATE
    {
        get
        {
            // Returned as 1, so any score multiplied by this rate comes out unchanged.
            return 1f;
        }
    }
    /// <summary>
    /// これ以降ノーマル
    /// </summary>
    public static int EASY_END_STAGE
    {
        get
        {
            // Together with NORMAL_END_STAGE (25), this bounds the middle band of stages, so it
            // must stay the smaller of the two.
            return 15;
        }
    }
    
    /// <summary>
    /// これ以降ハード
    /// </summary>
    public static int NORMAL_END_STAGE
    {
        get
        {
            return 25;
        }
    }

    /// <summary>
    /// エネミーを倒したときのスコア
    /// </summary>
    public static int GetEnemyValue(EnemyNo _enemyNo)
    {
        // Score awarded per enemy kind. Unlisted kinds, including RandomEnemy, take the default of
        // 100. The two boss kinds share one value, and it doubles from 20000 to 40000 while the
        // archive reports voyage mode, so the result depends on global state at the time of the
        // call.
        switch(_enemyNo)
        {
            default:
                return 100;
            case EnemyNo.Zako:
                return 100;
            case EnemyNo.ZakoMove:
                return 150;
            case EnemyNo.ZakoMoveHard:
                return 200;
            case EnemyNo.ZakoMoveFast:
                return 175;
            case EnemyNo.Warm:
                return 225;
            case EnemyNo.Rotater:
                return 1000;
            case EnemyNo.Rocket:
                return 225;
            case EnemyNo.ZakoMoveAndStop:
                return 200;
            case EnemyNo.ZakoFreeMove:
                return 125;
            case EnemyNo.ComeEscape:
                return 175;
            case EnemyNo.LineMove:
                return 150;
            case EnemyNo.MiniRotater:
                return 400;
            case EnemyNo.BounceSpeeder:
                return 190;
            case EnemyNo.ZakoAround:
                return 125;
            case EnemyNo.RocketTargetCenter:
                return 225;
            case EnemyNo.BossCircle:
            case EnemyNo.BossSquare:
               if(GameArchive.I.IsModeVoyage) return 40000;
                return 20000;
            case EnemyNo.CoverKiller:
                return 300;
            case EnemyNo.Pirate:
                return 10000;
        }
    }
    public static bool IsBoss(EnemyNo _no)
    {
        // Only these two kinds count as bosses. GetEnemyValue prices the same pair together and
        // GetRandomBoss picks from it, so a new boss kind has to be added in all three places.
        if (_no == EnemyNo.BossCircle || _no == EnemyNo.BossSquare) return true;
        return false;
    }
    /// <summary>
    /// テラ:1ステージの距離
    /// </summary>
    public static float GOAL_DISTANCE_TERRA {
        get
        {
            // Short distance uses 1000, and every other terra distance setting gets 1500. The
            // archive is read on each access, so the value follows the current setting.
            if (GameArchive.I.CurrentTerraDistance == TERRA_DISTANCE.Short) return 1000;
            return 1500;
        }
    }
    /// <summary>
    /// テラ:ボーナスキャッシュを発生させる数
    /// </summary>
    public static int SPAWN_TERRA_BONUS_CASH_NUM {
        get {
            // Short gives 5 bonus cashes and any other setting 7. Paired with TERRA_BONUS_CASH_SUM
            // (1500 or 2100), both settings work out to 300 per bonus cash: 1500/5 and 2100/7.
            if (GameArchive.I.CurrentTerraDistance == TERRA_DISTANCE.Short) return 5;
            return 7;
        }
    }
    /// <summary>
    /// テラ:ステージクリアボーナス
    /// </summary>
    public static int TERRA_BONUS_CASH_SUM {
        get {
            if (GameArchive.I.CurrentTerraDistance == TERRA_DISTANCE.Short) return 1500;
            return 2100;
        }
    }
    /// <summary>
    /// テラ:スペースオブジェクト を発生させる距離の間隔
    /// </summary>
    public static float SPAWN_WEAPON_DISTANCE_TERRA {
        get
        {
            // A distance spacing rather than a time interval, unlike the terra interval values
            // that follow, which are in seconds.
            return 12f;
        }
    }
    /// <summary>
    /// テラ:隕石を発生させる秒の間隔
    /// </summary>
    public static float INTERVAL_SPAWN_ASTEROID_TERRA {
        get {
            return 4.5f;
        }
    }
    /// <summary>
    /// テラ:特別なエネミーを発生させる秒の間隔
    /// </summary>
    public static float INTERVAL_TERRA_SP_ENEMY {
        get {
            // Special enemies appear every 15 seconds, a much longer gap than the regular enemy
            // interval below.
            return 15f;
        }
    }
    /// <summary>
    /// テラ:エネミーを発生させる秒の間隔
    /// </summary>
    public static float INTERVAL_TERRA_ENEMY {
        get {
            // Short distance spawns an enemy every 0.45 seconds. Longer settings spawn faster, at
            // 0.35.
            if (GameArchive.I.CurrentTerraDistance == TERRA_DISTANCE.Short) return 0.45f;

            return 0.35f;
        }
    }
    public static EnemyNo GetRandomBoss()
    {
        // UnityEngine's integer Random.Range excludes its upper bound, so rand is only 0 or 1 and
        // each boss has an even chance. The default label shares the first case, so an
        // out-of-range value still returns BossCircle.
        int rand = UnityEngine.Random.Range(0, 2);
        switch(rand)
        {
            default:
            case 0:
                    return EnemyNo.BossCircle;
            case 1:
                    return EnemyNo.BossSquare;
        }
    }
    public static int GetWallDurability(WALL_DURABILITY _type)
    {
        // An unlisted wall type falls through to the VeryHard value of 3000. From softest to
        // hardest: Soft 1000, Middle 2000, VeryHard 3000, MostHard 4000.
        switch(_type)
        {
            default:
            case WALL_DURABILITY.VeryHard:
                return 3000;
            case WALL_DURABILITY.Soft:
                return 1000;
            case WALL_DURABILITY.MostHard:
                return 4000;
            case WALL_DURABILITY.Middle:
                return 2000;
        }
    }
 
    public static float ENEMY_SPAWN_FADE_TIME
    {
        get
        {
            // Fade time depends on the difficulty currently set in the archive. Unlisted
            // difficulties share StarFighter's 1.25, SpaceTrucker is slowest at 1.5, and
            // GaracticAce is fastest at 1.0.
            switch(GameArchive.I.CurrentDifficulty)
            {
                default:
                case DIFFICULTY.StarFighter:
                    return 1.25f;
                case DIFFICULTY.SpaceTrucker:
                    return 1.5f;
                case DIFFICULTY.GaracticAce:
                    return 1.00f;
            }
                
        }
    }
    /// <summary>
    /// エンジンによって増減する速度の割合
    /// </summary>
    public static float RATE_SPEED_PER_ENGINE
    {
        get
        {
            // Written as a 0–1 fraction (0.1), while the rate values that follow, such as
            // RATE_DROP_MONEY, are written as whole numbers like 33. Check which scale a reader of
            // the value expects before editing either one.
            return 0.1f;
        }
    }
    /// <summary>
    /// エネミーがドロップするキャッシュの確率
    /// </summary>
    public static float RATE_DROP_MONEY
    {
        get
        {
            // Returned as the float 33 rather than 0.33.
            return 33;
        }
    }
    /// <summary>
    /// 所持できるCash_MAX
    /// </summary>
    public static int CASH_MAX
    {
        get
        {
            // Upper limit on held cash, 999999.
            return 999999;
        }
    }
    /// <summary>
    /// 兵器1種類あたりの出現率の最小値
    /// </summary>
    public static float RateSpawnWeaponKindMin
    {
        get
        {
            // A floor of 3 on the per-kind weapon appearance rate, on the same whole-number scale
            // as RATE_DROP_MONEY.
            return 3;
        }
    }
    /// <summary>
    /// ステージに持ち込める兵器の数
    /// </summary>
    public static int STAGE_WEAPON_MAX
    {
        get
        {
            // At most 4 weapons can be taken into a stage.
            return 4;
        }
    }
    public static int WeaponsDurability
    {
        get
        {
            return 3;
        }
    }


    public static Color DefaultTextColor
    {
        get
        {
            // Unity converts Vector4 to Color implicitly, giving an opaque dark grey with 0.2 on
            // each channel. A new value is built on every access.
            return new Vector4(0.2f, 0.2f, 0.2f, 1f);
        }
    }
    public static Color DefaultTextColorRed
    {
        get
        {
            // Uses the same conversion and gives an opaque light red: full red, with 0.375 on
            // green and blue.
            return new Vector4(1f, 0.375f, 0.375f, 1f);
        }
    }

    /// <summary>
    /// ボムのデフォルトの範囲
    /// </summary>
    public static float BOMB_DEFAULT_RANGE
    {
        get
        {
            // Standard bomb radius of 10. The post-clear bomb's maximum below is larger, at 15.
            return 10;
        }
    }
    /// <summary>
    /// ボムのデフォ爆発時間
    /// </summary>
    public static float BOMB_DEFAULT_TIME
    {
        get
        {
            return 1;
        }
    }
    /// <summary>
    /// ボム使用時のタイムスケール
    /// </summary>
    public static float PLAYER_BOMB_TIMESCALE
    {
        get
        {
            // A timescale of 0.3 runs time at 30% of normal speed while a bomb is in use.
            return 0.3f;
        }
    }



    /// <summary>
    /// ステージクリア後のボムの爆発時間
    /// </summary>
    public static float STAGE_BOMB_DEFAULT_TIME {
        get
        {
            // The post-clear bomb uses the same 1-second explosion time as BOMB_DEFAULT_TIME.
            return 1f;
        }
    }
    /// <summary>
    /// ステージクリア後のボムの最大爆発範囲
    /// </summary>
    public static float STAGE_BOMB_MAX_RANGE
    {
        get
        {
            return 15f;
        }
    }
    /// <summary>
    /// 武装が被弾した後、ダメージを受けない時間
    /// </summary>
    public static float TIME_NODAMAGE_WEAPON {
        get
        {
            // Weapons are protected for 0.5 seconds after a hit, a quarter of the 2 seconds in
            // TIME_NO_DAMAGE.
            return 0.5f;
        }
    }
    /// <summary>
    /// アンロックしていない船を ドックで借りられる確率
    /// </summary>
    public static float RATE_GET_NO_UNLOCK_SHIP
    {
        get
        {
            // Chance of 5, on the same whole-number scale as the other rates.
            return 5f;
        }
    }
    /// <summary>
    /// 航海　:　発見する兵器の秒の間隔
    /// </summary>
    public static float INTERVAL_VOYAGE_WEAPON
    {
        get
        {
            // Voyage discoveries are timed in seconds: a weapon every 10, an item every 40 and an
            // event box every 45.
            return 10f;
        }
    }

    /// <summary>
    /// 航海　:　発見するアイテムの秒の間隔
    /// </summary>
    public static float INTERVAL_VOYAGE_ITEM
    {
        get
        {
            return 40f;
        }
    }
    /// <summary>
    /// 航海　:　発見するイベントボックスの秒の間隔
    /// </summary>
    public static float INTERVAL_VOYAGE_EVENT {
        get
        {
            return 45f;
        }
    }
    /// <summary>
    /// 航海　:　エネミー
    /// </summary>
    public static float INTERVAL_VOYAGE_ENEMY {
        get
        {
            // Voyage enemies spawn every 0.55 seconds, slower than either terra setting (0.45 or
            // 0.35).
            return 0.55f;
        }
    }

    /// <summary>
    /// 航海　:　隕石
    /// </summary>
    public static float INTERVAL_SPAWN_ASTEROID_VOYAGE {
        get
        {
            // Voyage asteroids come every 20 seconds, compared with every 4.5 seconds in terra.
            return 20f;
        }
    }
    /// <summary>
    /// 航海　:60秒経っても装備されなければ消滅する
    /// </summary>
    public static float TIME_DELETE_VOYAGE_WEAPON
    {
        get
        {
            // An unequipped voyage weapon disappears after 60 seconds.
            return 60f;
        }
    }
    /// <summary>
    /// 救助した人間1人あたりのキャッシュ
    /// </summary>
    public static int HUMAN_VALUE
    {
        get
        {
            // Cash for each rescued human. HUMAN_SCORE_VALUE below is a separate score amount of
            // 6000.
            return 300;
        }
    }
    public static int HUMAN_SCORE_VALUE
    {
        get
        {
            return 6000;
        }
    }
    /// <summary>
    /// 宝箱をとった場合のスコア
    /// </summary>
    public static int VOYAGE_TREASURE_SCORE
    {
        get
        {
            // Score for taking a treasure box. Its cash reward is the separate
            // VOYAGE_TREASURE_REWARD of 1000.
            return 10000;
        }
    }
    /// <summary>
    /// 航海：宝箱の報酬
    /// </summary>
    public static int VOYAGE_TREASURE_REWARD
    {
        get
        {
            return 1000;
        }
    }
    /// <summary>
    /// 航海：賞金首（海賊）の報酬
    /// </summary>
    public static int VOYAGE_BOUNTY_REWARD
    {
        get
        {
            // Cash bounty of 800 for a pirate. The pirate's kill score comes from GetEnemyValue
            // instead (10000).
            return 800;
        }
    }
    /// <summary>
    /// 航海：海賊が逃げきる時間
    /// </summary>
    public static float VOYAGE_PIRATE_ESCAPE_TIME
    {
        get
        {
            // A pirate escapes after 20 seconds.
            return 20;
        }
    }

    public static float VOYAGE_NOVA_TIME_MIN
    {
        get
        {
            // Together with VOYAGE_NOVA_TIME_MAX (360), this forms the bounds of a time range.
            // Keep MIN at or below MAX.
            return 60;
        }
    }
    public static float VOYAGE_NOVA_TIME_MAX
    {
        get
        {
            return 360;
        }
    }

    public static float TIME_NO_DAMAGE
    {
        get
        {
            // General no-damage time of 2 seconds.
            return 2f;
        }
    }
    /// <summary>
    /// 広告を表示するトリガーを引く回数
    /// </summary>
    public static int TriggerCountShowAd
    {
        get
        {
            // Ad trigger thresholds: a count of 4 here and, below, a timer of 600 seconds.
            return 4;
        }
    }
    /// <summary>
    /// 広告を表示するトリガーを引く秒数
    /// </summary>
    public static float TriggerTimerShowAd
    {
        get
        {
            return 600f;
        }
    }
    /// <summary>
    /// 弾を消す位置の範囲
    /// </summary>
    public static float BULLET_KILL_DISTANCE
    {
        get
        {
            // Bullets are removed beyond a range of 40. Asteroids, below, are removed beyond 80.
            return 40f;
        }
    }
    /// <summary>
    /// 隕石を消す位置の範囲
    /// </summary>
    public static float ASTEROID_KILL_DISTANCE
    {
        get
        {
            return 80f;
        }
    }
    public static int GetAdBonus(int _cashScore=0 )
    {
        // Takes a third of the cash score using integer division, then clamps it to 300–1500. For
        // example, 3000 gives 1000, 600 gives 200 which is raised to 300, and 6000 gives 2000
        // which is capped at 1500. The default argument of 0 gives 300.
        int setValue = _cashScore / 3;
        setValue = Mathf.Clamp(setValue, 300, 1500);
        return setValue;
    }

    /// <summary>
    /// 兵器シングルショットが貫通する確率
    /// </summary>
    public static int SINGLE_PENETRATE_RATE {
        get
        {
            // A single shot has a 50 chance to penetrate, on the whole-number rate scale.
            return 50;
        }
    }

    /// <summary>
    /// ステージにおけるアイテムの発見される確率
    /// </summary>
    public static float RATE_APPEAR_STAGE_ITEM {
        get
        {
            // Stage items appear with a chance of 33, on the same scale.
            return 33f;
        }
    }
    /// <summary>
    /// Giftの価値
    /// </summary>
    public static int GIFT_VALUE
    {
        get
        {
            // Starts at 3000 and adds 50 for each gift already counted in the saved data, capped
            // at 5000. A count of 10 gives 3500, and counts of 40 or more all give 5000.
            return Mathf.Clamp( (3000 + 50 * LocalDataMgr.I.m_GameData.m_CountGift),3000,5000);
        }
    }
    /// <summary>
    /// SelectRentalで同時に選択される数
    /// </summary>
    public static int SELECT_RENTAL_NUM
    {
        get
        {
            // Rental selection offers 3 choices at once.
            return 3;
        }
    }
    /// <summary>
    /// 敵の討伐数に伴って（800キルに１回新たの船をくれる）
    /// </summary>
    public static int NEED_GIFT_TIME
    {
        get
        {
            // One gift is given every 800 kills.
            return 800;
        }
    }
    /// <summary>
    /// 次のランクに必要な　Cash を取得する
    /// </summary>
    public static int GetNextUnlockExp(bool _preExp = false)
    {
        // The saved ship unlock level selects an entry in the cash table below.
        int index = LocalDataMgr.I.m_GameData.m_ShipUnlockLv;

        // _preExp steps back one level to get the previous threshold. At level 0 this gives -1,
        // which the clamp below raises back to 0.
        if (_preExp) index--;
        // Cumulative cash needed for each unlock level, with 27 entries from 0 to the final -1.
        // For example, level 3 needs 900, and with _preExp the same level gives 400.
        int[] cashArray = {
       /* 0 */ 0,
        /* 1 */100,
        /* 2 */400,
        /* 3 */900,
        /* 4 */1428,
        /* 5 */2125,
        /* 6 */3045,
        /* 7 */4259,
        /* 8 */5862,
        /* 9 */7978,
        /* 10 */10771,
        /* 11 */14458,
        /* 12 */19325,
        /* 13 */25749,
        /* 14 */34228,
        /* 15 */45421,
        /* 16 */60196,
        /* 17 */79699,
        /* 18 */105442,
        /* 19 */139424,
        /* 20 */184279,
        /* 21 */243489,
        /* 22 */321645,
        /* 23 */424812,
        /* 24 */560991,
        /* 25 */740749,
        -1
    };
        // The clamp keeps the index within 0..26, so levels past the table return the last entry,
        // -1, instead of overflowing.
        index = Mathf.Clamp(index, 0, cashArray.Length - 1);

        // Logs an error when the SHIP_TYPE count no longer matches the table length of 27, but
        // still returns a value. Adding a ship type means extending this table.
        if (System.Enum.GetValues(typeof(SHIP_TYPE)).Length != cashArray.Length)
            Debug.LogError("UnlockLvUpに必要なCashの配列の定義が足りません");

        // Returns the threshold, or -1 once the level reaches the end of the table.
        return cashArray[index];
    }

    public static int[,] GetWeaponArray(SHIP_TYPE _type)
    {
        // This first allocation is replaced in every branch, including the default, so it never
        // reaches the caller.
        int[,] setList = new int[3, 3];
        // Returns a fresh 3x3 grid of integer codes for each ship type. The centre cell is 1 in
        // every case. Unlisted types get the default grid, whose only non-zero cell is that centre
        // 1.
        switch (_type)
        {
            default: setList = new int[,] { { 0, 0, 0 }, { 0, 1, 0 }, { 0, 0, 0 } }; break;
            case SHIP_TYPE.Single: setList = new int[,] { { 1, 0, 1 }, { 0, 1, 0 }, { 0, 0, 0 } }; break;
            case SHIP_TYPE.SingleVirtical: setList = new int[,] { { 0, 1, 0 }, { 0, 1, 0 }, { 0, 2, 0 } }; break;
            case SHIP_TYPE.SingleHorizon: setList = new int[,] { { 0, 4, 0 }, { 1, 1, 1 }, { 0, 0, 0 } }; break;
            case SHIP_TYPE.Double: setList = new int[,] { { 0, 1, 0 }, { 0, 1, 0 }, { 2, 0, 2 } }; break;
            case SHIP_TYPE.Bomber: setList = new int[,] { { 0, 0, 0 }, { 0, 1, 0 }, { 9, 0, 9 } }; break;
            case SHIP_TYPE.Defender: setList = new int[,] { { 0, 12, 0 }, { 12, 1, 12 }, { 0, 12, 0 } }; break;
            case SHIP_TYPE.God: setList = new int[,] { { 5, 4, 5 }, { 12, 1, 12 }, { 10, 3, 10 } }; break;
            case SHIP_TYPE.Laser: setList = new int[,] { { 3, 0, 3 }, { 0, 1, 0 }, { 0, 0, 0 } }; break;
            case SHIP_TYPE.Penetrate: setList = new int[,] { { 5, 0, 5 }, { 0, 1, 0 }, { 0, 1, 0 } }; break;
            case SHIP_TYPE.PingPong: setList = new int[,] { { 0, 0, 0 }, { 11, 1, 11 }, { 0, 1, 0 } }; break;
            case SHIP_TYPE.Rapid: setList = new int[,] { { 4, 0, 4 }, { 0, 1, 0 }, { 0, 1, 0 } }; break;
            case SHIP_TYPE.Rocketer: setList = new int[,] { { 0, 1, 0 }, { 0, 1, 0 }, { 10, 0, 10 } }; break;
            case SHIP_TYPE.ShotGuner: setList = new int[,] { { 0, 0, 0 }, { 0, 1, 0 }, { 6, 12, 6 } }; break;
            case SHIP_TYPE.Spiker: setList = new int[,] { { 8, 0, 0 }, { 0, 1, 0 }, { 0, 0, 8 } }; break;
            case SHIP_TYPE.Wider: setList = new int[,] { { 0, 0, 0 }, { 7, 1, 7 }, { 0, 0, 0 } }; break;
            case SHIP_TYPE.HappyTrigger: setList = new int[,] { { 1, 0, 1 }, { 1, 1, 1 }, { 0, 1, 0 } }; break;
            case SHIP_TYPE.Ace: setList = new int[,] { { 10, 0, 10 }, { 5, 1, 5 }, { 0, 3, 0 } }; break;
            case SHIP_TYPE.Gatekeeper: setList = new int[,] { { 0, 12, 0 }, { 8, 1, 8 }, { 0, 12, 0 } }; break;
            case SHIP_TYPE.Killer: setList = new int[,] { { 0, 8, 0 }, { 9, 1, 9 }, { 6, 0, 6 } }; break;
            case SHIP_TYPE.Dice: setList = new int[,] { { 2, 0, 2 }, { 0, 1, 0 }, { 1, 0, 1 } }; break;
            case SHIP_TYPE.Senpai: setList = new int[,] { { 3, 5, 0 }, { 0, 1, 0 }, { 0, 12, 3 } }; break;
            case SHIP_TYPE.Hurricane: setList = new int[,] { { 8, 0, 0 }, { 0, 1, 8 }, { 8, 0, 0 } }; break;
            case SHIP_TYPE.Phalanx: setList = new int[,] { { 12, 5, 12 }, { 0, 1, 0 }, { 12, 5, 12 } }; break;
            case SHIP_TYPE.Bullet: setList = new int[,] { { 9, 9, 9 }, { 9, 1, 9 }, { 9, 9, 9 } }; break;
            case SHIP_TYPE.BullHorn: setList = new int[,] { { 1, 2, 1 }, { 12, 1, 12 }, { 6, 0, 6 } }; break;
            case SHIP_TYPE.BearClaw: setList = new int[,] { { 7, 0, 7 }, { 3, 1, 3 }, { 12, 3, 12 } }; break;
        }
        return setList;
    }


    public static string GetShipTypeName(SHIP_TYPE _type)
    {
        // Display name for each ship type. None and unlisted types give an empty string, so a new
        // ship type shows no name until a case is added here.
        string typeName = string.Empty;
        switch (_type)
        {
            case SHIP_TYPE.None:
            default:
                typeName = string.Empty;
                break;
            case SHIP_TYPE.Single:
                typeName = "Puppy";
                break;
            case SHIP_TYPE.SingleVirtical:
                typeName = "Snake";
                break;
            case SHIP_TYPE.SingleHorizon:
                typeName = "Viper";
                break;
            case SHIP_TYPE.Bomber:
                typeName = "Demolit";
                break;
            case SHIP_TYPE.Defender:
                typeName = "Knight's Shiled";
                break;
            case SHIP_TYPE.God:
                typeName = "Jorker";
                break;
            case SHIP_TYPE.HappyTrigger:
                typeName = "Trigger";
                break;
            case SHIP_TYPE.Laser:
                typeName = "The.Line";
                break;
            case SHIP_TYPE.Penetrate:
                typeName = "Ripping Nuck";
                break;
            case SHIP_TYPE.PingPong:
                typeName = "PingPong";
                break;
            case SHIP_TYPE.Rapid:
                typeName = "Falco";
                break;
            case SHIP_TYPE.Rocketer:
                typeName = "Ranvo";
                break;
            case SHIP_TYPE.ShotGuner:
                typeName = "Mr.Gang";
                break;
            case SHIP_TYPE.Spiker:
                typeName = "Hard Puncher";
                break;
            case SHIP_TYPE.Wider:
                typeName = "Crying Kid";
                break;
            case SHIP_TYPE.Double:
                typeName = "Path Finder";
                break;
            case SHIP_TYPE.Ace:
                typeName = "Ace";
                break;
            case SHIP_TYPE.Gatekeeper:
                typeName = "Gate Keeper";
                break;
            case SHIP_TYPE.Killer:
                typeName = "Killer.10";
                break;
            case SHIP_TYPE.Dice:
                typeName = "Dice";
                break;
            case SHIP_TYPE.Senpai:
                typeName = "Senpai";
                break;
            case SHIP_TYPE.Hurricane:
                typeName = "Hurricane";
                break;
            case SHIP_TYPE.Phalanx:
                typeName = "Phalanx";
                break;
            case SHIP_TYPE.Bullet:
                typeName = "Bullet";
                break;
            case SHIP_TYPE.BullHorn:
                typeName = "Bull Horn";
                break;
            case SHIP_TYPE.BearClaw:
                typeName = "Bear Claw";
                break;
        }
        return typeName;
    }

    public static string GetRandomSupportLog()
    {
        // Short name of the support currently active in the archive. None and unlisted values give
        // an empty string.
        RANDOM_SUPPORT support = GameArchive.I.CurrentSupport;
        string typeName = string.Empty;
        switch (support)
        {
            case RANDOM_SUPPORT.None:
            default:
                typeName = string.Empty;
                break;
            case RANDOM_SUPPORT.AddRateCash:
                typeName = "Cash Rush";
                break;
            case RANDOM_SUPPORT.AddWeaponPower:
                typeName = "Deadly Weapon";
                break;
            case RANDOM_SUPPORT.AddNumWeapon:
                typeName = "Trigger Happy";
                break;
            case RANDOM_SUPPORT.AddNumBomb:
                typeName = "Bomber";
                break;
            case RANDOM_SUPPORT.AddShipRemain:
                typeName = "Add Ship";
                break;
            case RANDOM_SUPPORT.LongShield:
                typeName = "Long Shield";
                break;
            case RANDOM_SUPPORT.Penetrate:
                typeName = "Penetrate";
                break;
            case RANDOM_SUPPORT.SameWeapon:
                typeName = "Love One Weapon";
                break;
            case RANDOM_SUPPORT.OverDrive:
                typeName = "Over Drive";
                break;
            case RANDOM_SUPPORT.SuperDrone:
                typeName = "Super Drone";
                break;
        }
        return typeName;
    }
    public static string GetRandomSupportDetailLog()
    {
        RANDOM_SUPPORT support = GameArchive.I.CurrentSupport;
        string typeName = string.Empty;
        // The region check chooses Japanese or English text. Both switches cover the same support
        // values, so a new support needs an entry in each one and in GetRandomSupportLog.
        if(GameArchive.I.RegionIsJapan())
        {
            switch (support)
            {
                case RANDOM_SUPPORT.None:
                default:
                    typeName = string.Empty;
                    break;
                case RANDOM_SUPPORT.AddRateCash:
                    typeName = "キャッシュを落とす確率が1.5倍";
                    break;
                case RANDOM_SUPPORT.AddWeaponPower:
                    typeName = "全ての兵器の攻撃力が125%";
                    break;
                case RANDOM_SUPPORT.AddNumWeapon:
                    typeName = "兵器発見率に20%加算";
                    break;
                case RANDOM_SUPPORT.AddNumBomb:
                    typeName = "ボム追加+1";
                    break;
                case RANDOM_SUPPORT.AddShipRemain:
                    typeName = "残機追加+1";
                    break;
                case RANDOM_SUPPORT.LongShield:
                    typeName = "復活後のシールドを延長";
                    break;
                case RANDOM_SUPPORT.Penetrate:
                    typeName = "シングルショットがたまに貫通";
                    break;
                case RANDOM_SUPPORT.SameWeapon:
                    typeName = "同時に同じ兵器を発見";
                    break;
                case RANDOM_SUPPORT.OverDrive:
                    typeName = "移動速度が15%Up";
                    break;
                case RANDOM_SUPPORT.SuperDrone:
                    typeName = "ドローンの能力150%";
                    break;
            }

        }
        else
        {
            switch (support)
            {
                case RANDOM_SUPPORT.None:
                default:
                    typeName = string.Empty;
                    break;
                case RANDOM_SUPPORT.AddRateCash:
                    typeName = "1.5 times the rate of dropping the cache";
                    break;
                case RANDOM_SUPPORT.AddWeaponPower:
                    typeName = "The attack power of all weapons is 125%";
                    break;
                case RANDOM_SUPPORT.AddNumWeapon:
                    typeName = "Add 20% to weapons discovery rate";
                    break;
                case RANDOM_SUPPORT.AddNumBomb:
                    typeName = "Add bomb +1";
                    break;
                case RANDOM_SUPPORT.AddShipRemain:
                    typeName = "Add Ship's life +1";
                    break;
                case RANDOM_SUPPORT.LongShield:
                    typeName = "Extended shield time after resurrection";
                    break;
                case RANDOM_SUPPORT.Penetrate:
                    typeName = "Single Shot penetrate sometimes";
                    break;
                case RANDOM_SUPPORT.SameWeapon:
                    typeName = "Find the same weapon at the same time";
                    break;
                case RANDOM_SUPPORT.OverDrive:
                    typeName = "Movement speed is 115%";
                    break;
                case RANDOM_SUPPORT.SuperDrone:
                    typeName = "Drone's ability is 150%";
                    break;
            }
        }
       
        return typeName;
    }

    public static int GetShipValue(SHIP_TYPE _type)
    {
        // The price grows with the square of the enum's integer value. Integer division halves it,
        // it is multiplied by 30, and 200 is added. For example, value 5 gives 25/2 = 12, then 200
        // + 360 = 560. Value 0 gives 200. Reordering SHIP_TYPE therefore changes prices.
        int shipValue = (int) _type ;
        shipValue = shipValue * shipValue / 2;
        int defaultPrice = 200;
        return defaultPrice + shipValue * 30;
    }


    public static Sprite LoadWeaponSprite(WEAPON_TYPE _type)
    {
        int types = (int)_type;
        // The enum's integer value indexes the archive's sprite array, clamped to its bounds. A
        // type beyond the array gets the last sprite, and a negative value gets the first.
        types = Mathf.Clamp(types, 0, GameArchive.I.m_WeaponSprite.Length - 1);
        return GameArchive.I.m_WeaponSprite[types];
    }
    public static Sprite LoadDroneSprite(DRONE_TYPE _type)
    {
        // The path is the drone icon folder plus the enum member's name, so icon asset names must
        // match DRONE_TYPE names exactly. Renaming a member breaks loading.
        string droneIconPath = ResourcePath.GetPath(ResourcePath.RESOURCE_TYPE.IconDrone)+ _type.ToString();
        return LoadResource.LoadAt<Sprite>(droneIconPath);
    }

    public static List<int> GetDroneTypeArray(int _listNo)
    {
       List< int > list = new List<int>() ;

        // The tiers add up: each level includes everything from the lower ones. List 0 has 2
        // drones, 1 has 4, 2 has 6, 3 has 8, 4 has 9, and 5 or more has all 10. A negative number
        // gives an empty list.
        if (_listNo >= 0)
        {
            list.Add((int)DRONE_TYPE.Dodge);
            list.Add((int)DRONE_TYPE.Steal);
        }
        if (_listNo >= 1)
        {
            list.Add((int)DRONE_TYPE.Magnet);
            list.Add((int)DRONE_TYPE.Mining);
        }
        if (_listNo >= 2)
        {
            list.Add((int)DRONE_TYPE.Gravitation);
            list.Add((int)DRONE_TYPE.Shield);
        }
        if (_listNo >= 3)
        {
            list.Add((int)DRONE_TYPE.Cier);
            list.Add((int)DRONE_TYPE.Assistance);
        }
        if (_listNo >= 4)
        {
            list.Add((int)DRONE_TYPE.Electric);
        }
        if (_listNo >= 5)
        {
            list.Add((int)DRONE_TYPE.Supply);
        }
        return list;
    }


    public static ENEMY_SPAWN_AREA GetRandomSpawnArea(EnemyNo _enemyNo)
    {
        ENEMY_SPAWN_AREA[] enemySpawnAreas = null;
        // Candidate spawn areas for each enemy kind. Kinds not listed here, including the bosses,
        // fall to the default and spawn only in Free.
        switch (_enemyNo)
        {
            case EnemyNo.Zako:
            default:
                enemySpawnAreas = new ENEMY_SPAWN_AREA[1] {
            ENEMY_SPAWN_AREA.Free
                    };
                break;
            case EnemyNo.ZakoMove:
                enemySpawnAreas = new ENEMY_SPAWN_AREA[1] {
            ENEMY_SPAWN_AREA.Free
                    };
                break;
            case EnemyNo.ZakoMoveHard:
                enemySpawnAreas = new ENEMY_SPAWN_AREA[] {
            ENEMY_SPAWN_AREA.Free,
            ENEMY_SPAWN_AREA.PlayerPos
                    };
                break;
            case EnemyNo.ZakoMoveFast:
                enemySpawnAreas = new ENEMY_SPAWN_AREA[] {
            ENEMY_SPAWN_AREA.Free,
            ENEMY_SPAWN_AREA.RandomCorner
                    };
                break;
            case EnemyNo.Warm:
                enemySpawnAreas = new ENEMY_SPAWN_AREA[1] {
            ENEMY_SPAWN_AREA.Free
                    };
                break;
            case EnemyNo.Rotater:
                enemySpawnAreas = new ENEMY_SPAWN_AREA[] {
            ENEMY_SPAWN_AREA.Center
                    };
                break;
            case EnemyNo.Rocket:
                enemySpawnAreas = new ENEMY_SPAWN_AREA[] {
            ENEMY_SPAWN_AREA.Free,
            ENEMY_SPAWN_AREA.RandomLine
                    };
                break;
            case EnemyNo.ZakoMoveAndStop:
                enemySpawnAreas = new ENEMY_SPAWN_AREA[] {
            ENEMY_SPAWN_AREA.Free,
            ENEMY_SPAWN_AREA.PlayerPos,
            ENEMY_SPAWN_AREA.RandomLine
                    };
                break;
            case EnemyNo.ZakoFreeMove:
                enemySpawnAreas = new ENEMY_SPAWN_AREA[1] {
            ENEMY_SPAWN_AREA.Free
                    };
                break;
            case EnemyNo.LineMove:
                enemySpawnAreas = new ENEMY_SPAWN_AREA[] {
            ENEMY_SPAWN_AREA.LoopLine,
                    };
                break;
            case EnemyNo.ComeEscape:
                enemySpawnAreas = new ENEMY_SPAWN_AREA[] {
            ENEMY_SPAWN_AREA.Free,
            ENEMY_SPAWN_AREA.RandomLine
                    };
                break;
            case EnemyNo.RandomEnemy:
                enemySpawnAreas = new ENEMY_SPAWN_AREA[1] {
            ENEMY_SPAWN_AREA.Free
                    };
                break;
        }
        // Chooses one candidate uniformly using UnityEngine's integer Random.Range, whose upper
        // bound is excluded. ZakoMoveAndStop, for example, has a 1/3 chance for each of its three
        // areas.
        return enemySpawnAreas[Random.Range(0, enemySpawnAreas.Length)];
    }
        
    /// <summary>
    /// A public field rather than a getter, so unlike the values above it can be reassigned at
    /// runtime.
    /// </summary>
    public static float TIME_LONG_TAP_TRIGGER = 0.5f;
}
