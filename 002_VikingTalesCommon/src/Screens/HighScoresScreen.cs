/*
 * Shows the saved world rankings as one of two tables, ranked by score or by level, picked with a
 * pair of radio buttons. The constructor builds both tables from Game1.Persistent and stacks them
 * at the same spot. The button clicks only flip _isByScore, and Update turns that flag into which
 * table is visible and which button is disabled. Each table is a header, then high-score rows
 * ordered by Number, then, when present, low-score rows after an optional ellipsis row. The
 * on-screen back button and the Android back press both return to the main menu, and Dispose drops
 * the back-press handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using static System.Extensions;
using System.Linq;
using Microsoft.Xna.Framework;
using VikingTales.Common.Common.Controls;
using VikingTales.Common.Common.Display;
using VikingTales.Common.Display;
using VikingTales.Common.Localization;

namespace VikingTales.Common.Screens
{
    internal partial class HighScoresScreen : BaseScreen
    {
        /// <summary>
        /// Both tables sit at the same position, so only visibility tells them apart; the fields
        /// are not readonly because _Refresh replaces them with rebuilt containers.
        /// </summary>
        private DisplayObjectContainer _byScoreTable;
        private DisplayObjectContainer _byLevelTable;
        private readonly Button _btnByScore;
        private readonly Button _btnByLevel;

        /// <summary>
        /// Written only by the two button clicks and read on every Update; starting at true means
        /// the by-score table is shown first.
        /// </summary>
        private bool _isByScore = true;

        public HighScoresScreen()
        {
            var bg = new RectangleShape(Game1.ScaledDisplayWidth, Game1.ScaledDisplayHeight, Color.Black)
            {
                IsFilled = true
            };
            AddChild(bg);

            var title = new TextBlock(Game1.ScaledDisplayWidth*0.8f)
            {
                Text = LocalResources.HighScores_BestWorldPlayers,
                TextColor = Color.White,
                FontSize = 14*Game1.ScreenPoint,
                TextHAlignment = TextHAlignment.Center
            };
            // A width of 80% of the screen, placed 10% in from the left, leaves equal margins, so
            // centred text lands in the middle of the screen.
            AddChild(title, Game1.ScaledDisplayWidth*0.1f, 14*Game1.ScreenPoint);

            //back button
            var btnBack = new Button("interface/back_arrow", null, null) {Scale = Game1.ScreenPoint};
            // The caption is a child of the arrow button, placed just below it and slightly wider,
            // so it moves with the button and its taps count as button taps.
            btnBack.AddChild(new TextBlock(btnBack.Width*1.3f)
            {
                TextColor = "78dbff".ToColor(),
                Text = LocalResources.HighScores_Return,
                TextHAlignment = TextHAlignment.Center,
                FontSize = 12
            }, -0.03f*btnBack.Width, btnBack.Height + 2);
            AddChild(btnBack, 17*Game1.ScreenPoint, 346*Game1.ScreenPoint);
            //событие при клике
            btnBack.Click += (s, e) => Game1.ScreenManager.ActivateMainMenuScreen();

            //хило скорс лист по количеству оценок
            _btnByScore = new Button("interface/radiobutton_off", "interface/radiobutton_on", null) {Scale = Game1.ScreenPoint};
            _btnByScore.AddChild(new TextBlock(_btnByScore.Width*1.3f)
            {
                TextColor = "78dbff".ToColor(),
                Text = LocalResources.HighScores_ByScore,
                TextHAlignment = TextHAlignment.Center,
                FontSize = 12
            }, -0.11f*_btnByScore.Width, btnBack.Height + 2);
            // Centred horizontally by subtracting the scaled width from the screen width and
            // halving the rest.
            AddChild(_btnByScore, (Game1.ScaledDisplayWidth - _btnByScore.ActualWidth)/2, 346*Game1.ScreenPoint);


            //хило скорс лист по количесву уровней
            _btnByLevel = new Button("interface/radiobutton_off", "interface/radiobutton_on", null) {Scale = Game1.ScreenPoint};
            _btnByLevel.AddChild(new TextBlock(_btnByLevel.Width*1.3f)
            {
                TextColor = "78dbff".ToColor(),
                Text = LocalResources.HighScores_ByLevel,
                TextHAlignment = TextHAlignment.Center,
                FontSize = 12
            }, -0.07f*_btnByLevel.Width, btnBack.Height + 2);
            // The 33-point X is provisional; the next step replaces it once the scaled width is
            // known.
            AddChild(_btnByLevel, 33*Game1.ScreenPoint, 346*Game1.ScreenPoint);

            //кнопки переключения режима отображения листов
            //выравниваем их
            _btnByLevel.X = Game1.ScaledDisplayWidth - _btnByLevel.ActualWidth - 17*Game1.ScreenPoint;
            // The clicks only record the mode; the visible table and the disabled button change on
            // the next Update.
            _btnByScore.Click += (s, e) => _isByScore = true;
            _btnByLevel.Click += (s, e) => _isByScore = false;


            //создаем и получаем обработчики и пакуем таблицы на экран
            //для обоих
            _byScoreTable = _CreateTable(Game1.Persistent.HighscoresByScores, Game1.Persistent.LowscoresByScores);
            _byLevelTable = _CreateTable(Game1.Persistent.HighscoresByLevel, Game1.Persistent.LowscoresByLevel);
            AddChild(_byScoreTable, 0, 36*Game1.ScreenPoint);
            AddChild(_byLevelTable, 0, 36*Game1.ScreenPoint);
            //обработчик для кнопки дров
            Game1.AndroidPressBack += Game1_AndroidPressBack;
        }

        /// <summary>
        /// Rebuilds both tables from the current persistent lists; the old containers are removed
        /// first so they don't stay on screen under the new ones.
        /// </summary>
        private void _Refresh()
        {
            RemoveChild(_byScoreTable, true);
            RemoveChild(_byLevelTable, true);
            _byScoreTable = _CreateTable(Game1.Persistent.HighscoresByScores, Game1.Persistent.LowscoresByScores);
            _byLevelTable = _CreateTable(Game1.Persistent.HighscoresByLevel, Game1.Persistent.LowscoresByLevel);
            AddChild(_byScoreTable, 0, 36*Game1.ScreenPoint);
            AddChild(_byLevelTable, 0, 36*Game1.ScreenPoint);
        }

        /// <summary>
        /// The header takes row 0, and each data row sits 17 points times its row index lower.
        /// Example: high Numbers 1,2,3 fill rows 1–3. Low Numbers 10,11, with the first key not
        /// among the high rows, give 10−3=7&gt;1, so an ellipsis goes at row 3.8 and the low rows
        /// at rows 5 and 6. A low list starting at 4 gives 4−3=1 and no ellipsis. A null high list
        /// returns the header alone, and the low list is then ignored.
        /// </summary>
        private DisplayObjectContainer _CreateTable(IEnumerable<ScoreInfo> scores, IEnumerable<ScoreInfo> lowScores)
        {
            var table = new DisplayObjectContainer();
            //создаем заголовок
            table.AddChild(_CreateTableHeader());

            //если рекордов нет, то просто возвращаем то, что есть
            if (scores == null) return table;

            //индекс строки.
            //важен, так как для формирования позиции записи нужен.
            var row = 1;
            //просмотр записей
            //создание контрола (_CreateTableRow)
            //пакование на экран (AddChild, вставка ребенком)
            foreach (var score in scores.OrderBy(x => x.Number))
                table.AddChild(_CreateTableRow(score), 0, 17*Game1.ScreenPoint*row++);

            //если есть рекорды "для слабаков"
            if ((lowScores != null) && lowScores.Count() > 0)
            {
                // The lowest-Number low entry; its key tells whether that player already shows in
                // the high rows, where the ellipsis would be misleading.
                var firstNowLowScore = lowScores.OrderBy(x => x.Number).First();
                //ищем мекс. значения из обычных результатов и мин. из слабых
                var maxHighScore = scores.Select(x => x.Number).DefaultIfEmpty(0).Max();
                // Equal to firstNowLowScore.Number, since both take the smallest Number of the
                // same list.
                var minLowScore = lowScores.Min(x => x.Number);

                //если среди обычных рекордов нет такого пользователя и между значениями есть разрыв - то добавим эллипсис
                if (!scores.Any(x => x.Key == firstNowLowScore.Key) && (minLowScore - maxHighScore) > 1)
                {
                    // Uses the string overload with a null country, so the ellipsis row has no
                    // flag and no key highlight; it is lifted 0.2 of a row to sit closer to the
                    // row above.
                    table.AddChild(_CreateTableRow(null, "....", ".......", "....", "................"), 0,
                        17*Game1.ScreenPoint*(row - 0.2f));
                    // The ellipsis takes a row slot. The low rows that follow keep only Numbers
                    // above maxHighScore, so no position already in the high rows repeats.
                    row++;
                }

                //добавляем на экран только те, которые больше, чем ... см.выше эллипсис
                foreach (var score in lowScores
                    .Where(x => x.Number > maxHighScore)
                    .OrderBy(x => x.Number).ToArray())
                    table.AddChild(_CreateTableRow(score), 0, 17*Game1.ScreenPoint*row++);
            }

            return table;
        }

        /// <summary>
        ///     Создание контрола заголовка таблицы
        /// </summary>
        private DisplayObjectContainer _CreateTableHeader()
        {
            // Column x positions are in unscaled points (8, 56, 104, 125); _AddText multiplies
            // them by ScreenPoint.
            var header = new DisplayObjectContainer();

            header.AddChild(_AddText("#", 8, align: TextHAlignment.Left));
            header.AddChild(_AddText(LocalResources.HighScores_Score, 56, align: TextHAlignment.Left));
            header.AddChild(_AddText(LocalResources.HighScores_Level, 104, align: TextHAlignment.Left));
            // The name column runs from 125 points to the right edge: the screen width is divided
            // by ScreenPoint to get unscaled points, then 125 is taken off.
            header.AddChild(_AddText(LocalResources.HighScores_Name, 125, Game1.ScaledDisplayWidth/Game1.ScreenPoint - 125,
                TextHAlignment.Center));

            return header;
        }

        private DisplayObjectContainer _CreateTableRow(ScoreInfo score)
        {
            // The score must not be null, because its fields are read straight away; the ellipsis
            // row calls the string overload instead.
            return _CreateTableRow(score.Country, score.Number.ToString(), score.Score.ToString(), score.Level.ToString(), score.Name, score.Key);
        }

        /// <summary>
        ///     Улучшенный метод создания строки (опорный)
        /// </summary>
        private DisplayObjectContainer _CreateTableRow(string country, string number, string score, string level, string name, string key = null)
        {
            var line = new DisplayObjectContainer();

            // The flag is optional: a missing country or sprite just leaves the space before the
            // number empty.
            var flag = _GetFlag(country);
            if (flag != null)
            {
                flag.Scale = Game1.ScreenPoint;
                line.AddChild(flag, 10*Game1.ScreenPoint, 8*Game1.ScreenPoint);
            }

            // Number is left-aligned from x 20, score right-aligned in 25–95 and level
            // right-aligned in 100–118, so the digits of the numeric columns line up on their
            // right edges.
            line.AddChild(_AddText(number, 20, 65, TextHAlignment.Left));
            line.AddChild(_AddText(score, 25, 70, TextHAlignment.Right, "2aff00".ToColor()));
            line.AddChild(_AddText(level, 100, 18, TextHAlignment.Right, "ff7e00".ToColor()));

            var clr = "78dbff".ToColor();
            // The row whose key matches this device's UniqueKey is drawn in yellow so the player
            // can find their own entry.
            if (key == Game1.Persistent.UniqueKey) clr = Colors.Yellow1;

            line.AddChild(_AddText(name, 125, Game1.ScaledDisplayWidth/Game1.ScreenPoint - 125, TextHAlignment.Left, clr));

            return line;
        }

        /// <summary>
        ///     Создание данных для строки таблицы
        /// </summary>
        private static TextBlock _AddText(string text, float x, float width = 0, TextHAlignment align = TextHAlignment.Left,
            Color? color = null)
        {
            // Callers give x and width in unscaled points; both, and the font size, are scaled
            // here so the layout numbers stay the same on any screen. A width of 0 is passed on
            // unchanged.
            var line = new TextBlock(width*Game1.Instance.ScreenPoint)
            {
                Text = text,
                TextColor = color ?? Color.White,
                FontSize = 12*Game1.Instance.ScreenPoint,
                TextHAlignment = align
            };
            line.X = x*Game1.Instance.ScreenPoint;
            return line;
        }

        private void Game1_AndroidPressBack(object sender, CancelEventArgs e)
        {
            // Marks the press as handled before switching screens.
            e.Cancel = true;
            Game1.ScreenManager.ActivateMainMenuScreen();
        }

        protected override void Dispose(bool disposing)
        {
            // The handler is removed here because the event keeps a reference to this screen;
            // otherwise a disposed screen would still react to back presses.
            base.Dispose(disposing);
            //нужно, для очистки
            Game1.AndroidPressBack -= Game1_AndroidPressBack;
        }

        /// <summary>
        /// Builds the sprite name from the lowercased country code plus "_16", so "SE" looks up
        /// "se_16". It returns null for a null country or a name missing from the flag sheet.
        /// </summary>
        private static SpriteDisplayObject _GetFlag(string country)
        {
            if (country == null) return null;

            var imgName = $"{country.ToLower()}_16";

            TexturePackerLoader.SpriteFrame sprite = Game1.Instance.SpriteSheetFlags.Sprite(imgName);

            return (sprite == null) ? null : new SpriteDisplayObject(imgName, Game1.Instance.SpriteSheetFlags);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            //эта штука нужна для того,чтобы производить контроль переключения критериев таблицы
            if (_byScoreTable != null)
            {
                _byScoreTable.Visible = _isByScore;
                _byLevelTable.Visible = !_isByScore;
            }

            // The button of the active mode is disabled and the other enabled, so the pair behaves
            // like radio buttons.
            _btnByLevel.IsButtonEnabled = _isByScore;
            _btnByScore.IsButtonEnabled = !_isByScore;
        }
    }
}
