/*
 * Loads real game content through the GameFixture that xUnit shares across the "Game" collection,
 * whose classes never run in parallel with one another. Work that needs the game or its graphics
 * device goes through _game.Run, which returns the lambda's result. Plain file and reflection
 * checks stay on the test thread. The sprite sheet test writes a temporary sheet beside the
 * content and deletes it in finally. The animation test drives frames with hand-made GameTime
 * steps. The resources test checks every string key, including keys built from action types and
 * enums.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TexturePackerLoader;
using VikingTales.Common;
using VikingTales.Common.Common;
using VikingTales.Common.Display;
using VikingTales.Common.Localization;
using VikingTales.Common.Model;
using VikingTales.Common.Model.Actions;
using VikingTales.Common.Model.Actions.ItemAction;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Model.Items;
using Xunit;

namespace VikingTalesCommon.Tests
{
    /// <summary>
    /// What the game loads: sprite sheets, animations and the string resources.
    /// </summary>
    [Collection("Game")]
    public class ContentTests
    {
        private readonly GameFixture _game;

        public ContentTests(GameFixture game)
        {
            _game = game;
        }

        [Fact]
        public void BitmapFont_AtScaleTwo_Draws()
        {
            // The test passes if drawing at scale 2 inside a Begin and End pair throws nothing on
            // the game's graphics device.
            _game.Run(() =>
            {
                var game = _game.Game;
                var font = new BitmapFont(game.Content, "font", game.GraphicsDevice, 2);
                using (var batch = new SpriteBatch(game.GraphicsDevice))
                {
                    batch.Begin();
                    font.Draw(batch, "Viking", Vector2.Zero, Color.White);
                    batch.End();
                }
            });
        }

        [Fact]
        public void SpriteSheetLoader_ReadsRectanglesSizesPivotsAndRotationOfEachDataRow()
        {
            var content = Path.Combine(AppContext.BaseDirectory, "Content");
            SpriteSheet sheet;
            try
            {
                // flags.png is copied under the test name so the loader has a real texture.
                // Passing true overwrites any copy left by an earlier run.
                File.Copy(Path.Combine(content, "flags.png"), Path.Combine(content, "sheet_test.png"), true);
                // As the assertions read them, the fields are name, rotated flag, x, y, width,
                // height, size width, size height, pivot x and pivot y. The comment row and the
                // blank row must be skipped.
                File.WriteAllLines(Path.Combine(content, "sheet_test.txt"), new[]
                {
                    "# a comment, then a blank row",
                    "",
                    "plain;0;2;4;40;20;44;24;0.5;0.25",
                    "turned;1;50;0;20;40;40;20;0.25;0.5"
                });
                // The sheet is loaded by name without extension, through Run because it needs the
                // game's content manager.
                sheet = _game.Run(() => new SpriteSheetLoader(_game.Game.Content).Load("sheet_test"));
            }
            finally
            {
                File.Delete(Path.Combine(content, "sheet_test.png"));
                File.Delete(Path.Combine(content, "sheet_test.txt"));
            }

            var plain = sheet.Sprite("plain");
            Assert.Equal(new Rectangle(2, 4, 40, 20), plain.SourceRectangle);
            Assert.Equal(new Vector2(44, 24), plain.Size);
            // The origin is the pivot times the source rectangle's size: 0.5 × 40 = 20 and 0.25 ×
            // 20 = 5. The 44 by 24 size is not used.
            Assert.Equal(new Vector2(20, 5), plain.Origin);
            Assert.False(plain.IsRotated);
            var turned = sheet.Sprite("turned");
            Assert.True(turned.IsRotated);
            // For a rotated sprite, width and height swap: 0.25 × 40 = 10 and 0.5 × 20 = 10.
            Assert.Equal(new Vector2(10, 10), turned.Origin);
            // The comment row makes no sprite.
            Assert.Null(sheet.Sprite("# a comment, then a blank row"));
        }

        [Fact]
        public void Animation_StepsAFrameAtItsSpeed_AndAOnceAnimationStopsHiddenOnItsLastFrame()
        {
            var frames = _game.Run(() =>
            {
                var anim = new AnimatedDisplayObject(100, "characters/ghost_idle_0");
                anim.Start();
                var seen = new[] { anim.AnimationManager.CurrentFrame, 0, 0 };
                // With 60 ms steps the first update stays on frame 0. The second, at 120 ms in
                // total, reaches frame 1.
                anim.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(60)));
                seen[1] = anim.AnimationManager.CurrentFrame;
                anim.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(60)));
                seen[2] = anim.AnimationManager.CurrentFrame;
                return Tuple.Create(anim.AnimNames, seen, anim.IsStarted, anim.Visible);
            });

            // Only the _0 name is given, yet the _1 frame is listed as well.
            Assert.Equal(new[] { "characters/ghost_idle_0", "characters/ghost_idle_1" }, frames.Item1);
            Assert.Equal(new[] { 0, 0, 1 }, frames.Item2);
            // Reaching the last of the two frames stops the animation and hides it.
            Assert.False(frames.Item3);
            Assert.False(frames.Item4);
        }

        [Fact]
        public void LocalResources_EveryKeyHasText_FormatsTakeTheirArguments_DynamicKeysExist()
        {
            var texts = typeof(LocalResources).GetProperties(BindingFlags.Static | BindingFlags.NonPublic)
                .Where(x => x.PropertyType == typeof(string))
                .ToDictionary(x => x.Name, x => (string)x.GetValue(null));
            // A count above 290 fails if reflection finds few or no properties, so an empty set
            // cannot pass the check below.
            Assert.True(texts.Count > 290);
            Assert.DoesNotContain(texts, x => string.IsNullOrEmpty(x.Value));

            // The format takes the level number and a state text, and both must appear in the
            // result.
            Assert.Contains("9", string.Format(LocalResources.Level_X_It_S_Enemies, "9", LocalResources.Level_Active));
            Assert.Contains(LocalResources.Level_Defeated, string.Format(LocalResources.Level_X_It_S_Enemies, "9", LocalResources.Level_Defeated));
            // Each of these formats must use its first argument; without {0}, #arg# would be
            // missing from the result.
            foreach (var format in new[] { LocalResources.PopupYesNo_ThrowAway, LocalResources.Prayer_NEW, LocalResources.Settings_Sound, LocalResources.Settings_Tutorial, LocalResources.Settings_Language })
                Assert.Contains("#arg#", string.Format(format, "#arg#"));

            // Each concrete action that is not an item action needs AbilityName_ and AbilityDesc_
            // keys, and each ItemType, MonsterType and TileType value needs a name and a
            // description. Each ObjectType value except Item needs a MapItemName_ key, and each
            // PlayerCharacterType needs its own name plus _Desc.
            var keys = typeof(BaseAction).Assembly.GetTypes()
                .Where(x => typeof(BaseAction).IsAssignableFrom(x) && !x.IsAbstract && !typeof(BaseItemAction).IsAssignableFrom(x))
                .SelectMany(x => new[] { "AbilityName_" + x.Name, "AbilityDesc_" + x.Name })
                .Concat(Enum.GetNames(typeof(ItemType)).SelectMany(x => new[] { "ItemName_" + x, "ItemDesc_" + x }))
                .Concat(Enum.GetNames(typeof(MonsterType)).SelectMany(x => new[] { "MonsterName_" + x, "MonsterDesc_" + x }))
                .Concat(Enum.GetNames(typeof(TileType)).SelectMany(x => new[] { "TileName_" + x, "TileDesc_" + x }))
                .Concat(Enum.GetNames(typeof(ObjectType)).Where(x => x != "Item").Select(x => "MapItemName_" + x))
                .Concat(Enum.GetNames(typeof(PlayerCharacterType)).SelectMany(x => new[] { x, x + "_Desc" }));
            // GetString returns null for a missing key, so a new action type or enum value without
            // text fails here.
            Assert.DoesNotContain(keys, x => string.IsNullOrEmpty(LocalResources.ResourceManager.GetString(x)));
        }
    }
}
