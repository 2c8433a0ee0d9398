/*
 * Shows the hall of fame for the current board size in a WPF dialog, with ten ranked rows and an
 * eleventh row for a finished game that did not place. The constructor and UpdateHOFdlg both fill
 * the ranked rows through FillRows and then handle slot 10 of MainWindow.highscore separately. The
 * dialog reads and edits that shared array and MainWindow.HsCount directly. Opening it sets
 * MainWindow.PauseTimer, and the Ok handler clears it again. Delete clears the checked entries,
 * closes the gaps, may move slot 10 up into the list, redraws and saves through
 * MainWindow.WriteHighScores.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Shisen
{
    public partial class HofDlg : Window
    {
        public HofDlg(int focusitem)
        {
            MainWindow.PauseTimer = true;
            InitializeComponent();
            // Callers pass a 1-based rank, so it is turned into a 0-based index that matches row
            // index b in FillRows: 1 highlights the first row, 11 the extra row, and 0 becomes -1,
            // which highlights nothing.
            focusitem--;

            // The title gets a suffix only for board sizes 1 to 5; any other size keeps the title
            // set in the XAML.
            switch (Shisen.Properties.Settings.Default.size)
            {
                case 1:
                    Title = ShiNLS.GetString(0, ShiNLS.curLanguage) + "  " + ShiNLS.GetString(164, ShiNLS.curLanguage);
                    break;
                case 2:
                    Title = ShiNLS.GetString(0, ShiNLS.curLanguage) + "  " + ShiNLS.GetString(165, ShiNLS.curLanguage);
                    break;
                case 3:
                    Title = ShiNLS.GetString(0, ShiNLS.curLanguage) + "  " + ShiNLS.GetString(166, ShiNLS.curLanguage);
                    break;
                case 4:
                    Title = ShiNLS.GetString(0, ShiNLS.curLanguage) + "  " + ShiNLS.GetString(167, ShiNLS.curLanguage);
                    break;
                case 5:
                    Title = ShiNLS.GetString(0, ShiNLS.curLanguage) + "  " + ShiNLS.GetString(168, ShiNLS.curLanguage);
                    break;
            }

            // Every rank checkbox gets the same tooltip as the Rank column header.
            foreach (CheckBox rank in RankBoxes())
                rank.ToolTip = ShiNLS.GetString(213, ShiNLS.curLanguage);

            Ok.ToolTip = ShiNLS.GetString(211, ShiNLS.curLanguage);
            Ok.Content = ShiNLS.GetString(211, ShiNLS.curLanguage);
            Delete.ToolTip = ShiNLS.GetString(212, ShiNLS.curLanguage);
            Delete.Content = ShiNLS.GetString(212, ShiNLS.curLanguage);
            name.Content = ShiNLS.GetString(214, ShiNLS.curLanguage);
            Time.Content = ShiNLS.GetString(215, ShiNLS.curLanguage);
            Mode.Content = ShiNLS.GetString(217, ShiNLS.curLanguage);
            Score.Content = ShiNLS.GetString(218, ShiNLS.curLanguage);
            Rank.Content = ShiNLS.GetString(213, ShiNLS.curLanguage);

            FillRows(focusitem, true);

            // Entry that did not make it into the top ten
            if (MainWindow.highscore[10].name != null)
            {
                // A focus of 11 (index 10) means the game just played is this unranked entry, so
                // its row is shown in bold.
                if (focusitem == 10)
                    SetBold(Name11, Time11, Mode11, Score11, Date11);

                Name11.Content = MainWindow.highscore[10].name;
                Time11.Content = FormatTime(MainWindow.highscore[10].seconds);
                Mode11.Content = ModeString(MainWindow.highscore[10].mode);
                Score11.Content = GetScore(MainWindow.highscore[10]);
                Date11.Content = MainWindow.highscore[10].date;

                // The text block below the table reports the time of the unranked game.
                ShowLastEntryText(MainWindow.highscore[10].seconds);
            }
        }

        // Center the dialog over the main window
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // ActualWidth and ActualHeight are known only after layout, which is why the centering
            // runs in Loaded and not in the constructor.
            Left = Application.Current.MainWindow.Left + Application.Current.MainWindow.ActualWidth / 2 - this.ActualWidth / 2;
            Top = Application.Current.MainWindow.Top + Application.Current.MainWindow.ActualHeight / 2 - this.ActualHeight / 2;
        }

        /// <summary>
        /// Redraws the table after a delete. Unlike the constructor, it checks slot 10 by seconds
        /// rather than by name, and it blanks that row when slot 10 is empty.
        /// </summary>
        private void UpdateHOFdlg(int focusitem)
        {
            focusitem--;

            FillRows(focusitem, true);

            if (MainWindow.highscore[10].seconds != 0)
            {
                if (focusitem == 10)
                    SetBold(Name11, Time11, Mode11, Score11, Date11);

                Name11.Content = MainWindow.highscore[10].name;
                Time11.Content = FormatTime(MainWindow.highscore[10].seconds);
                Mode11.Content = ModeString(MainWindow.highscore[10].mode);
                Score11.Content = GetScore(MainWindow.highscore[10]);
                Date11.Content = MainWindow.highscore[10].date;

                ShowLastEntryText(MainWindow.highscore[10].seconds);
            }
            else
            {
                // The extra entry has moved up into the list, so its row is emptied.
                foreach (Label label in new Label[] { Name11, Time11, Mode11, Score11, Date11 })
                    label.Content = null;
            }
        }

        private CheckBox[] RankBoxes()
        {
            // The order matches highscore indices 0 to 9, which DelButton_Click relies on when it
            // pairs each checkbox with an entry.
            return new CheckBox[] { Rank1, Rank2, Rank3, Rank4, Rank5, Rank6, Rank7, Rank8, Rank9, Rank10 };
        }

        // Fill the ten ranked rows, highlighting the focused one
        private void FillRows(int focusitem, bool formatTime)
        {
            // Row index b lines up with highscore[b] and with the 0-based focus index.
            Label[][] scoreRows =
            {
                new Label[] { Name1, Time1, Mode1, Score1, Date1 },
                new Label[] { Name2, Time2, Mode2, Score2, Date2 },
                new Label[] { Name3, Time3, Mode3, Score3, Date3 },
                new Label[] { Name4, Time4, Mode4, Score4, Date4 },
                new Label[] { Name5, Time5, Mode5, Score5, Date5 },
                new Label[] { Name6, Time6, Mode6, Score6, Date6 },
                new Label[] { Name7, Time7, Mode7, Score7, Date7 },
                new Label[] { Name8, Time8, Mode8, Score8, Date8 },
                new Label[] { Name9, Time9, Mode9, Score9, Date9 },
                new Label[] { Name10, Time10, Mode10, Score10, Date10 }
            };

            for (int b = 0; b < scoreRows.Length; b++)
            {
                Label[] row = scoreRows[b];
                // A refresh after a delete shifts the rows, so the old highlight is cleared.
                foreach (Label label in row)
                    label.FontWeight = FontWeights.Normal;

                // Only the first HsCount rows are filled, so the occupied entries are expected to
                // sit at the front of the array.
                if (b < MainWindow.HsCount)
                {
                    if (focusitem == b)
                        SetBold(row);

                    row[0].Content = MainWindow.highscore[b].name;
                    // With formatTime false the raw second count is shown; both callers pass true.
                    if (formatTime)
                        row[1].Content = FormatTime(MainWindow.highscore[b].seconds);
                    else
                        row[1].Content = MainWindow.highscore[b].seconds;
                    row[2].Content = ModeString(MainWindow.highscore[b].mode);
                    row[3].Content = GetScore(MainWindow.highscore[b]);
                    row[4].Content = MainWindow.highscore[b].date;
                }
                else
                {
                    foreach (Label label in row)
                        label.Content = null;
                }
            }
        }

        private static void SetBold(params Label[] labels)
        {
            foreach (Label label in labels)
                label.FontWeight = FontWeights.Bold;
        }

        private static string FormatTime(int seconds)
        {
            // The hours are not wrapped at 24: 3725 seconds gives 01:02:05 and 90000 gives
            // 25:00:00. D2 pads each part to at least two digits.
            return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        }

        private void ShowLastEntryText(int seconds)
        {
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.FontSize = 14;
            // String 91 is used as a format string and receives the hours, minutes and seconds as
            // arguments 0 to 2.
            textBlock.Text = ShiNLS.GetString(90, ShiNLS.curLanguage) + "  " + string.Format(ShiNLS.GetString(91, ShiNLS.curLanguage), seconds / 3600, seconds / 60 % 60, seconds % 60);
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Button b = e.OriginalSource as Button;

            // The handler acts only when the event comes from the button named Ok.
            if (b != null && b.Name.ToString() == "Ok")
            {
                // DialogResult can be set only on a window shown with ShowDialog; the caller then
                // gets true.
                DialogResult = true;
                MainWindow.PauseTimer = false;
                Close();
            }
        }

        private void DelButton_Click(object sender, RoutedEventArgs e)
        {
            Button b = e.OriginalSource as Button;

            if (b != null && b.Name.ToString() == "Delete")
            {
                CheckBox[] ranks = RankBoxes();

                // Clear the checked entries
                for (int i = 0; i < ranks.Length; i++)
                {
                    // A seconds value of 0 marks an empty slot throughout. HsCount drops only for
                    // a checked slot that is filled, so checking an empty row has no effect.
                    if (ranks[i].IsChecked == true && MainWindow.highscore[i].seconds != 0)
                    {
                        MainWindow.highscore[i].seconds = 0;
                        MainWindow.highscore[i].name = null;
                        MainWindow.HsCount--;
                    }
                    // Every checkbox is unchecked, whether or not its entry was deleted.
                    ranks[i].IsChecked = false;
                }

                // A focus of 0 becomes -1 inside UpdateHOFdlg, so no row stays bold after a
                // delete.
                MainWindow.highScoreFocusItem = 0;

                // Close up the gaps
                int j = 0;
                // For each empty slot n, the loop scans forward to the next filled slot j (up to
                // 9) and moves it into n, which keeps the order. Example: seconds [50,0,0,70,...]
                // with n=1 finds j=3 and gives [50,70,0,0,...]; for n=2 the scan reaches 9 without
                // finding anything.
                for (int n = 0; n < 10; n++)
                {
                    if (MainWindow.highscore[n].seconds == 0)
                    {
                        j = n;
                        while (j < 9)
                        {
                            j++;
                            if (MainWindow.highscore[j].seconds != 0)
                                break;
                        }

                        // This test is needed because the scan can stop at j=9 without having
                        // found a filled slot.
                        if (MainWindow.highscore[j].seconds != 0)
                        {
                            MainWindow.highscore[n] = MainWindow.highscore[j];
                            MainWindow.highscore[j].seconds = 0;
                            MainWindow.highscore[j].name = null;
                        }
                    }
                }

                // Find the first free slot
                int k = -1;
                // k stays -1 when all ten slots are filled, so neither promotion branch runs.
                for (int o = 0; o < 10; o++)
                {
                    if (MainWindow.highscore[o].seconds == 0)
                    {
                        k = o;
                        break;
                    }
                }

                // Move the extra entry up into the free slot
                if (k > 0 && MainWindow.highscore[k - 1].seconds < MainWindow.highscore[10].seconds)
                {
                    // The entry moves up only if the last ranked entry above the free slot has
                    // fewer seconds than it does. An empty slot 10 has seconds 0, so it never
                    // passes this test.
                    MainWindow.highscore[k] = MainWindow.highscore[10];
                    MainWindow.highscore[10].seconds = 0;
                    MainWindow.highscore[10].name = null;
                    MainWindow.HsCount++;
                }
                // When every ranked entry was deleted, any stored extra entry becomes rank 1
                // without a comparison.
                if (k == 0 && MainWindow.highscore[10].seconds != 0)
                {
                    MainWindow.highscore[k] = MainWindow.highscore[10];
                    MainWindow.highscore[10].seconds = 0;
                    MainWindow.highscore[10].name = null;
                    MainWindow.HsCount++;
                }

                // The table is redrawn from the compacted array before the scores are written out.
                UpdateHOFdlg(MainWindow.highScoreFocusItem);
                MainWindow.WriteHighScores();
            }
        }

        /// <summary>
        /// A mode that matches none of the four cases returns null, which leaves the Mode cell
        /// blank.
        /// </summary>
        private string ModeString(int mode)
        {
            string b = null;

            switch (mode)
            {
                case (int)MainWindow.GameMode.Normal:
                    b = ShiNLS.GetString(66, ShiNLS.curLanguage);
                    break;
                case (int)MainWindow.GameMode.Gravity:
                    b = ShiNLS.GetString(67, ShiNLS.curLanguage);
                    break;
                case (int)MainWindow.GameMode.FallGravity:
                    b = ShiNLS.GetString(68, ShiNLS.curLanguage);
                    break;
                case (int)MainWindow.GameMode.Attraction:
                    b = ShiNLS.GetString(69, ShiNLS.curLanguage);
                    break;
            }
            return b;
        }

        // Score scales with board size and drops with elapsed time
        private int GetScore(MainWindow.HighScore hs)
        {
            // A board size outside 1 to 5 keeps the base at 0, which makes every score 0.
            double b = 0;

            switch (Shisen.Properties.Settings.Default.size)
            {
                case 1:
                    b = 84;
                    break;
                case 2:
                    b = 144;
                    break;
                case 3:
                    b = 288;
                    break;
                case 4:
                    b = 364;
                    break;
                case 5:
                    b = 480;
                    break;
            }

            // Zero seconds marks an empty slot; this test also keeps the division from dividing by
            // zero.
            if (hs.seconds != 0)
            {
                // Example: size 1 (base 84) at 300 seconds gives j=0.28, then 0.28/0.14*100=200,
                // times k=1, for 200. Size 5 (base 480) at 480 seconds gives j=1, truncated to
                // 714, times sqrt(480/84)≈2.39, for 1706.
                double j = b / hs.seconds;
                double k = Math.Sqrt(b / 84);
                return (int)((int)(j / 0.14 * 100) * k);
            }
            return 0;
        }
    }
}
