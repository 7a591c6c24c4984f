/*
 * Plays the game the way the host runs it, sending menu clicks, pointer presses and drags, and
 * waits in game seconds as Host command strings. The checks read the live scene graph: they find
 * objects by the end of their hierarchy path, read Text components, and read the battle panel
 * Animator's private state through reflection. Host, PlayerPrefs, LocalStore, Console and the
 * current scene are process-wide, so the assembly attribute runs tests one at a time. Each
 * constructor first ends any round left running, then releases the pointer, wipes saved prefs and
 * seeds Random with 7, so random choices repeat from run to run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using Play;
using Play.Scene.Impl.Battle;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The game from its start, as the host runs it: main menu, upgrades, a round and its restart.
    /// </summary>
    public class GameTests
    {
        /// <summary>
        /// Row names of the four upgrade items in the main menu, used as path prefixes.
        /// </summary>
        private static readonly string[] ITEMS = { "Fire", "Ring", "Line", "Speed" };

        /// <summary>
        /// Battle scene of the round that StartRound opened; PlaceEnemy moves its enemies.
        /// </summary>
        private BattleScene mScene;

        public GameTests()
        {
            // The game never leaves a running round: end the one a test left before the next test leaves it.
            BattleScene scene = SceneLoader.Instance.CurScene as BattleScene;
            if (scene != null && scene.Enemies.Count > 0)
            {
                // An enemy put on the arrow, followed by a 0.6 s wait, ends the round (as the last
                // test shows) before prefs and the seed are reset.
                scene.Enemies[0].Position = scene.MyPlayer.Position;
                Wait(0.6f);
            }
            Host.Execute("release");
            PlayerPrefs.DeleteAll();
            UnityEngine.Random.InitState(7);
        }

        private static void StartGame(int coins)
        {
            // Set before Host.Start so the menu builds its costs and button colors against this
            // balance.
            LocalStore.Coin = coins;
            Host.Start("game");
        }

        /// <summary>The live active object whose path ends with the given one.</summary>
        private static Transform Find(string path)
        {
            // The leading "/" makes "Fire/BtnUpgrade" match only an object named exactly Fire, not
            // one whose name merely ends in Fire. The result is null when nothing matches, which
            // the tests use to show that an object is gone.
            return UnityEngine.Object.FindObjectsOfType<Transform>().LastOrDefault(t => PathOf(t).EndsWith("/" + path));
        }

        private static string PathOf(Transform t)
        {
            // Builds the path from the root down: a Root holding Fire holding BtnUpgrade gives
            // "Root/Fire/BtnUpgrade".
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }

        private static string TextOf(string path)
        {
            return Find(path).GetComponent<Text>().text;
        }

        /// <summary>The state that the battle panel's Animator was told to play.</summary>
        private static int PanelState()
        {
            Animator animator = Find("battlepanel(Clone)/Container").GetComponent<Animator>();
            // mState holds the hash of the last state the panel was told to play; tests compare it
            // with Animator.StringToHash of the full state name.
            return (int)typeof(Animator).GetField("mState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(animator);
        }

        private static void Click(string path)
        {
            // Calls the handler directly with empty event data, in place of a real tap.
            Find(path).GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData());
        }

        private static void Wait(float seconds)
        {
            // Invariant culture keeps the decimal point, so 0.6 is never sent as "0,6" under a
            // culture that uses a comma.
            Host.Execute("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>Opens the battle and swipes to start the round.</summary>
        private void StartRound()
        {
            StartGame(0);
            Host.Execute("click BtnStart");
            mScene = (BattleScene)SceneLoader.Instance.CurScene;
            // Presses at the centre of the 1080x1920 screen, then drags 100 pixels, which is
            // enough to start the round; the swipe test shows that a 40-pixel drag is not.
            Host.Execute("press 540 960");
            Host.Execute("drag 540 1060");
            // One second of play, so enemies have appeared before a test places them.
            Wait(1);
        }

        private Enemy PlaceEnemy(Vector2 offset)
        {
            Enemy enemy = mScene.Enemies[0];
            // Offsets are in world units from the arrow.
            enemy.Position = mScene.MyPlayer.Position + offset;
            return enemy;
        }

        [Fact]
        public void MainMenuShowsTheFourUpgradeItemsWithTheirCosts()
        {
            StartGame(0);

            // At level 0 each item costs 500 coins.
            foreach (string item in ITEMS)
            {
                Assert.Equal("500", TextOf(item + "/BtnUpgrade/TxtCoin"));
            }
            Assert.Equal("+0%", TextOf("Fire/TxtRangeFrom"));
            Assert.Equal("10%", TextOf("Fire/TxtRangeTo"));
            Assert.Equal("2", TextOf("Line/TxtCountFrom"));
            Assert.Equal("3.3s", TextOf("Speed/TxtTimeTo"));
        }

        [Fact]
        public void UpgradeWithEnoughCoinsRaisesTheLevelTakesTheCostAndRefreshesTheItems()
        {
            StartGame(600);
            // 600 coins can pay for one 500-coin upgrade, so Ring's button is white.
            Assert.Equal(Color.white, Find("Ring/BtnUpgrade").GetComponent<Image>().color);

            Click("Fire/BtnUpgrade");

            // Fire is now level 1 with 600 - 500 = 100 coins left, and its next upgrade costs
            // 1000. With 100 coins no 500-coin upgrade is affordable, so Ring's button turns gray.
            Assert.Equal(1, LocalStore.GetLevel(BattleItemType.FIRE));
            Assert.Equal(100, LocalStore.Coin);
            Assert.Equal("1000", TextOf("Fire/BtnUpgrade/TxtCoin"));
            Assert.Equal("10%", TextOf("Fire/TxtRangeFrom"));
            Assert.Equal(Color.gray, Find("Ring/BtnUpgrade").GetComponent<Image>().color);
        }

        [Fact]
        public void UpgradeWithTooFewCoinsChangesNothingAndLeavesTheButtonGray()
        {
            StartGame(100);

            // 100 coins is under the 500 cost, so the click changes neither the level nor the
            // balance.
            Click("Fire/BtnUpgrade");

            Assert.Equal(0, LocalStore.GetLevel(BattleItemType.FIRE));
            Assert.Equal(100, LocalStore.Coin);
            Assert.Equal("500", TextOf("Fire/BtnUpgrade/TxtCoin"));
            Assert.Equal(Color.gray, Find("Fire/BtnUpgrade").GetComponent<Image>().color);
        }

        [Fact]
        public void ItemAtTheHighestLevelHidesItsUpgradeButtonAndNextValues()
        {
            // Saved before Host.Start, so the menu is built with Line already at its highest
            // level.
            LocalStore.SetLevel(BattleItemType.LINE, BattleItemConfig.GetLevelCount(BattleItemType.LINE));
            StartGame(100000);

            Assert.Null(Find("Line/BtnUpgrade"));
            Assert.Null(Find("Line/TxtCountTo"));
            Assert.NotNull(Find("Fire/BtnUpgrade"));
        }

        [Fact]
        public void StartButtonOpensTheBattleWithItsMusic()
        {
            StartGame(0);

            // The battle opens: the menu is gone, counters start at zero, the hint text shows, the
            // panel plays Show and a looping clip plays.
            Host.Execute("click BtnStart");

            Assert.IsType<BattleScene>(SceneLoader.Instance.CurScene);
            Assert.Null(Find("Fire/BtnUpgrade"));
            Assert.Equal("00:00", TextOf("Container/TxtTime"));
            Assert.Equal("0", TextOf("Container/TxtScore"));
            Assert.Equal("+0", TextOf("Container/TxtCoin"));
            Assert.True(Find("battlepanel(Clone)/Text").gameObject.activeSelf);
            Assert.Equal(Animator.StringToHash("Base Layer.Show"), PanelState());
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<AudioSource>(), s => s.isPlaying && s.loop && s.clip != null);
        }

        [Fact]
        public void SwipeStartsTheRoundAndTheArrowFollowsTheDragInsideTheField()
        {
            StartGame(0);
            Host.Execute("click BtnStart");
            BattleScene scene = (BattleScene)SceneLoader.Instance.CurScene;
            Vector2 start = scene.MyPlayer.Position;

            Host.Execute("press 540 960");
            // 40 pixels from the press is too little: the hint text stays and the round has not
            // begun.
            Host.Execute("drag 540 1000");
            Assert.True(Find("battlepanel(Clone)/Text").gameObject.activeSelf);
            // 60 more pixels (100 in all) start the round and remove the hint, but the arrow has
            // not moved yet.
            Host.Execute("drag 540 1060");
            Assert.Null(Find("battlepanel(Clone)/Text"));
            Assert.Equal(start, scene.MyPlayer.Position);

            Host.Execute("drag 540 1160");
            // The next 100 pixels move the arrow up by 100 * 2.5 * 5.3 * 2 / 1920 ≈ 1.380 world
            // units, measured from where the round began.
            Assert.Equal(start.y + 100 * 2.5f * 5.3f * 2 / 1920, scene.MyPlayer.Position.y, 3);
            // A drag far past the field is clamped so the arrow's edge rests on the top wall, at
            // yMax minus its radius.
            Host.Execute("drag 540 9000");
            Assert.Equal(scene.Rectangle.yMax - scene.MyPlayer.Radius, scene.MyPlayer.Position.y, 3);

            // Two seconds of play show as 00:02 on the timer.
            Wait(2);
            Assert.Equal("00:02", TextOf("Container/TxtTime"));
        }

        [Fact]
        public void EnemiesAppearAndBounceInsideTheField()
        {
            StartRound();
            Assert.True(mScene.Enemies.Count >= 5);
            Enemy enemy = mScene.Enemies[0];
            Vector2 before = enemy.Position;

            // 180 steps of 1/60 s, about three seconds, checking after each step that every enemy
            // stays inside the field.
            for (int i = 0; i < 180; i++)
            {
                Host.Execute("wait 0.0166667");
                foreach (Enemy e in mScene.Enemies)
                {
                    Assert.InRange(e.Position.x, mScene.Rectangle.xMin, mScene.Rectangle.xMax);
                    Assert.InRange(e.Position.y, mScene.Rectangle.yMin, mScene.Rectangle.yMax);
                }
            }
            Assert.NotEqual(before, enemy.Position);
        }

        [Theory]
        [InlineData(BattleItemType.FIRE)]
        [InlineData(BattleItemType.RING)]
        [InlineData(BattleItemType.LINE)]
        public void PickedUpItemHitsTheEnemiesInReach(int itemType)
        {
            StartRound();
            // One enemy is placed 1 unit from the arrow and another 5 units away; each enemy's hit
            // event records that enemy.
            Enemy enemy = PlaceEnemy(new Vector2(1, 0));
            Enemy far = mScene.Enemies.First(e => e != enemy);
            far.Position = mScene.MyPlayer.Position + new Vector2(0, 5);
            List<Enemy> hit = new List<Enemy>();
            foreach (Enemy e in mScene.Enemies)
            {
                e.AddEventListener(Enemy.Event_OnHit, evt => hit.Add((Enemy)evt.Target));
            }
            BattleItem item = BattleItem.Create(itemType);
            item.Position = mScene.MyPlayer.Position;
            // The item is dropped on the arrow. After 0.2 s the item list is expected empty, the
            // near enemy hit and the far one not.
            mScene.AddBattleItem(item);

            Wait(0.2f);

            Assert.Empty(mScene.BattleItems);
            Assert.Contains(enemy, hit);
            Assert.DoesNotContain(far, hit);
        }

        [Fact]
        public void SpeedItemSlowsTheEnemiesForItsTime()
        {
            StartRound();
            BattleItem item = BattleItem.Create(BattleItemType.SPEED);
            item.Position = mScene.MyPlayer.Position;
            mScene.AddBattleItem(item);

            Wait(0.1f);
            // 0.1 s after pickup, enemies move at 0.3 of their speed; three seconds later the
            // multiple is back to 1.
            Assert.Equal(0.3f, mScene.SpeedMultiple);

            Wait(3);
            Assert.Equal(1, mScene.SpeedMultiple);
        }

        [Fact]
        public void HitDropsACoinThatTheArrowCollectsAndAKillAddsTheCountToTheScore()
        {
            StartRound();
            Enemy enemy = PlaceEnemy(new Vector2(1.5f, 0));
            int count = enemy.TotalCount;
            for (int i = 0; i < count; i++)
            {
                // Each hit gets a new attack id; TotalCount hits remove the enemy and add
                // TotalCount to the score.
                enemy.OnHit(AttackIDGenerator.CreateID(), Vector2.zero, 0.1f);
            }

            Assert.DoesNotContain(enemy, mScene.Enemies);
            Assert.Equal(count.ToString(), TextOf("Container/TxtScore"));
            // After 0.6 s a coin exists; moving the arrow onto it collects it 0.05 s later.
            Wait(0.6f);
            mScene.MyPlayer.Position = GameObject.Find("coin(Clone)").transform.position;
            Wait(0.05f);
            Assert.Equal("+" + count, TextOf("Container/TxtCoin"));
        }

        [Fact]
        public void EnemyTouchingTheArrowEndsTheRoundAndRestartBeginsANewOne()
        {
            StartRound();
            // One more second, so the round has lasted two seconds when it ends: the end panel
            // shows 00:02 and the best time becomes 2.
            Wait(1);
            Enemy enemy = mScene.Enemies[1];
            enemy.OnHit(AttackIDGenerator.CreateID(), Vector2.zero, 0.1f);
            // Enemy 1 is hit once: if one hit kills it the score is 1, otherwise 0.
            int score = enemy.TotalCount == 1 ? 1 : 0;
            StringWriter log = new StringWriter();
            TextWriter output = Console.Out;
            // Console is captured because ending the round reports the score, and that log line
            // must name the leaderboard id.
            Console.SetOut(log);
            try
            {
                // Enemy 0 put onto the arrow ends the round within 0.05 s.
                PlaceEnemy(Vector2.zero);
                Wait(0.05f);
            }
            finally
            {
                Console.SetOut(output);
            }

            Assert.Equal(score.ToString(), TextOf("battleendpanel(Clone)/TxtScore"));
            Assert.Equal("00:02", TextOf("battleendpanel(Clone)/TxtTime"));
            Assert.Equal("+0", TextOf("battleendpanel(Clone)/TxtCoin"));
            Assert.Equal(score, LocalStore.BestScore);
            Assert.Equal(2, LocalStore.BestTime);
            Assert.Contains("YOUR_LEADERBOARD_ID", log.ToString());
            // When the round ends, the battle panel is told to play Close.
            Assert.Equal(Animator.StringToHash("Base Layer.Close"), PanelState());

            // Restart clears the end panel and the enemies, resets the counters, and brings back
            // the hint and the Show state.
            Click("BtnRestart");

            Assert.Null(Find("battleendpanel(Clone)/TxtScore"));
            Assert.Empty(mScene.Enemies);
            Assert.Equal("00:00", TextOf("Container/TxtTime"));
            Assert.Equal("0", TextOf("Container/TxtScore"));
            Assert.True(Find("battlepanel(Clone)/Text").gameObject.activeSelf);
            Assert.Equal(Animator.StringToHash("Base Layer.Show"), PanelState());
            // The pointer is released first, so the press and drag that follow begin a new swipe.
            Host.Execute("release");
            Host.Execute("press 540 960");
            Host.Execute("drag 540 1060");
            // After 1.5 s the timer reads 00:01, since it shows whole seconds, and new enemies
            // have appeared.
            Wait(1.5f);
            Assert.Equal("00:01", TextOf("Container/TxtTime"));
            Assert.NotEmpty(mScene.Enemies);
        }
    }
}
