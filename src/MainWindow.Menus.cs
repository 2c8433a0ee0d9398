/*
 * Keeps the window's menus, the stored settings and the board in step, and closes out a finished
 * round. The two size handlers write a new size into Settings.Default, save it, rebuild the board
 * unless LoadGame is set, and refresh the title. CheckMenuItem works the other way: it reads the
 * stored settings and sets the matching menu ticks, toolbar buttons and mode flags. EndOfGame
 * branches on whether tiles remain, going through LostDlg with undo, resume or restart, or through
 * the name dialog and the high-score table. WriteHighScores copies the ten table rows from the
 * shared static highscore array into the settings keys for the current board size and saves them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using Microsoft.Win32;
using System.Media;
using System.Text;
using System.Drawing.Imaging;
using System.Diagnostics;  // for Process class
using System.Windows.Resources;

namespace Shisen
{
    public partial class MainWindow : Window
    {
        
        // x14MenueItem
 
        public void X14ToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            // Handles the size-4 menu item, which maps to SetSize(26, 14). While Terminate is set,
            // no size change happens: the demo timer is stopped, MarkError is called, and the menu
            // ticks and stored size are left as they were.
            if (Terminate)
            {
                // StopDemoTimer runs before MarkError, so the timer is already stopped when
                // MarkError runs.
                StopDemoTimer();
                MarkError();
            }
            else
            {
                // Only a real change touches the settings and the board. Choosing the size that is
                // already stored skips to re-ticking the item and refreshing the title, so the
                // board is not rebuilt.
                if (Shisen.Properties.Settings.Default.size != 4)
                {
                    // The other four size items are cleared one by one. Together with the
                    // IsChecked = true after this block, exactly one size item ends up ticked.
                    x6ToolStripMenuItem.IsChecked = false;
                    x8ToolStripMenuItem.IsChecked = false;
                    x12ToolStripMenuItem.IsChecked = false;
                    x16ToolStripMenuItem.IsChecked = false;
                    // Save persists the new size at once, so the choice is kept even when the
                    // board is not rebuilt below.
                    Shisen.Properties.Settings.Default.size = 4;
                    Shisen.Properties.Settings.Default.Save();
                    // With LoadGame set, the stored size changes but SetSize and ChangeSize are
                    // not run, so the board on screen keeps its current dimensions.
                    if (!LoadGame)
                    {
                        // The wait cursor covers the rebuild. SetSize runs before ChangeSize, both
                        // with the 26 by 14 pair, and the arrow cursor comes back only after both
                        // return.
                        this.Cursor = System.Windows.Input.Cursors.Wait;
                        SetSize(26, 14, true);
                        ChangeSize(26, 14);
                        this.Cursor = System.Windows.Input.Cursors.Arrow;
                    }
                }
                // Reached whether or not the size changed, so the item is ticked even when 4 was
                // already stored.
                x14ToolStripMenuItem.IsChecked = true;
                // The title is rebuilt from the stored language after the size is settled.
                SetTitle(Shisen.Properties.Settings.Default.Language);
            }
        }

        // x16MenueItem

        
        public void X16ToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            // Mirrors the size-4 handler with size 5 and the 30 by 16 pair. While Terminate is
            // set, it only stops the demo timer and calls MarkError.
            if (Terminate)
            {
                StopDemoTimer();
                MarkError();
            }
            else
            {
                // A size of 5 already stored skips the unticking, saving and rebuild, and goes
                // straight to re-ticking and the title.
                if (Shisen.Properties.Settings.Default.size != 5)
                {
                    // The other four size items are cleared here, so exactly one size item stays
                    // ticked.
                    x6ToolStripMenuItem.IsChecked = false;
                    x8ToolStripMenuItem.IsChecked = false;
                    x12ToolStripMenuItem.IsChecked = false;
                    x14ToolStripMenuItem.IsChecked = false;
                    // Persisted before the rebuild, so the stored size is 5 even if LoadGame
                    // prevents the rebuild.
                    Shisen.Properties.Settings.Default.size = 5;
                    Shisen.Properties.Settings.Default.Save();
                    // LoadGame set means the setting changes now but the board is not resized
                    // here.
                    if (!LoadGame)
                    {
                        this.Cursor = System.Windows.Input.Cursors.Wait;
                        // SetSize runs first and ChangeSize second with the same pair, between the
                        // wait and arrow cursors.
                        SetSize(30, 16, true);
                        ChangeSize(30, 16);
                        this.Cursor = System.Windows.Input.Cursors.Arrow;
                    }
                }
                // Ticked on both paths, including when the size was already 5.
                x16ToolStripMenuItem.IsChecked = true;
                SetTitle(Shisen.Properties.Settings.Default.Language);
            }
        }


        // update window title

        public void UpdateWindowText()
        {
            switch (Shisen.Properties.Settings.Default.gameMode)
            {
                case (int)GameMode.Normal: ShiNLS.GetString(60, ShiNLS.curLanguage);
                    break;
                case (int)GameMode.Gravity: ShiNLS.GetString(61, ShiNLS.curLanguage);
                    break;
                case (int)GameMode.FallGravity: ShiNLS.GetString(62, ShiNLS.curLanguage);
                    break;
                case (int)GameMode.Attraction: ShiNLS.GetString(63, ShiNLS.curLanguage);
                    break;
                default: ShiNLS.GetString(60, ShiNLS.curLanguage);
                    break;
            }
            // The window title is set from the stored language through SetTitle, the same call
            // that both size handlers end with.
            SetTitle(Shisen.Properties.Settings.Default.Language);
        }

        // Check Menu Items

        public void CheckMenuItem()
        {
            // Sets menus, buttons and mode flags from Settings.Default and never writes a setting
            // back. A stored value out of range keeps its value even where a default item gets
            // ticked. The zoom control is set first, from zoomValue.
            zoom.Value = Shisen.Properties.Settings.Default.zoomValue;

            // The bool setting is copied straight onto the item's tick.
            if (Shisen.Properties.Settings.Default.mouseKeyboard)
            {
                activateMouseKeyboardToolStripMenuItem.IsChecked = true;
            }
            else
            {
                activateMouseKeyboardToolStripMenuItem.IsChecked = false;
            }

            // Each size case sets all five size items, so exactly one ends up ticked whatever was
            // ticked before. An unknown value, for example 0 or 6, ticks the x8 item as size 2
            // does, while the stored size stays unchanged.
            switch (Shisen.Properties.Settings.Default.size)
            {
                case 1:
                    {
                        x6ToolStripMenuItem.IsChecked = true;
                        x8ToolStripMenuItem.IsChecked = false;
                        x12ToolStripMenuItem.IsChecked = false;
                        x14ToolStripMenuItem.IsChecked = false;
                        x16ToolStripMenuItem.IsChecked = false;
                        break;
                    }
                case 2:
                    {
                        x6ToolStripMenuItem.IsChecked = false;
                        x8ToolStripMenuItem.IsChecked = true;
                        x12ToolStripMenuItem.IsChecked = false;
                        x14ToolStripMenuItem.IsChecked = false;
                        x16ToolStripMenuItem.IsChecked = false;
                        break;
                    }
                case 3:
                    {
                        x6ToolStripMenuItem.IsChecked = false;
                        x8ToolStripMenuItem.IsChecked = false;
                        x12ToolStripMenuItem.IsChecked = true;
                        x14ToolStripMenuItem.IsChecked = false;
                        x16ToolStripMenuItem.IsChecked = false;
                        break;
                    }
                case 4:
                    {
                        x6ToolStripMenuItem.IsChecked = false;
                        x8ToolStripMenuItem.IsChecked = false;
                        x12ToolStripMenuItem.IsChecked = false;
                        x14ToolStripMenuItem.IsChecked = true;
                        x16ToolStripMenuItem.IsChecked = false;
                        break;
                    }
                case 5:
                    {
                        x6ToolStripMenuItem.IsChecked = false;
                        x8ToolStripMenuItem.IsChecked = false;
                        x12ToolStripMenuItem.IsChecked = false;
                        x14ToolStripMenuItem.IsChecked = false;
                        x16ToolStripMenuItem.IsChecked = true;
                        break;
                    }
                default:
                    {
                        x6ToolStripMenuItem.IsChecked = false;
                        x8ToolStripMenuItem.IsChecked = true;
                        x12ToolStripMenuItem.IsChecked = false;
                        x14ToolStripMenuItem.IsChecked = false;
                        x16ToolStripMenuItem.IsChecked = false;
                        break;
                    }
            }
            // Speed follows the same pattern over five items. Any value outside 1..5 ticks the
            // medium item, matching case 3.
            switch (Shisen.Properties.Settings.Default.speed)
            {
                case 1:
                    {
                        veryFastToolStripMenuItem.IsChecked = true;
                        fastToolStripMenuItem.IsChecked = false;
                        mediumToolStripMenuItem.IsChecked = false;
                        slowToolStripMenuItem.IsChecked = false;
                        verySlowToolStripMenuItem.IsChecked = false;
                        break;
                    }
                case 2:
                    {
                        veryFastToolStripMenuItem.IsChecked = false;
                        fastToolStripMenuItem.IsChecked = true;
                        mediumToolStripMenuItem.IsChecked = false;
                        slowToolStripMenuItem.IsChecked = false;
                        verySlowToolStripMenuItem.IsChecked = false;
                        break;
                    }
                case 3:
                    {
                        veryFastToolStripMenuItem.IsChecked = false;
                        fastToolStripMenuItem.IsChecked = false;
                        mediumToolStripMenuItem.IsChecked = true;
                        slowToolStripMenuItem.IsChecked = false;
                        verySlowToolStripMenuItem.IsChecked = false;
                        break;
                    }
                case 4:
                    {
                        veryFastToolStripMenuItem.IsChecked = false;
                        fastToolStripMenuItem.IsChecked = false;
                        mediumToolStripMenuItem.IsChecked = false;
                        slowToolStripMenuItem.IsChecked = true;
                        verySlowToolStripMenuItem.IsChecked = false;
                        break;
                    }
                case 5:
                    {
                        veryFastToolStripMenuItem.IsChecked = false;
                        fastToolStripMenuItem.IsChecked = false;
                        mediumToolStripMenuItem.IsChecked = false;
                        slowToolStripMenuItem.IsChecked = false;
                        verySlowToolStripMenuItem.IsChecked = true;
                        break;
                    }
                default:
                    {
                        veryFastToolStripMenuItem.IsChecked = false;
                        fastToolStripMenuItem.IsChecked = false;
                        mediumToolStripMenuItem.IsChecked = true;
                        slowToolStripMenuItem.IsChecked = false;
                        verySlowToolStripMenuItem.IsChecked = false;
                        break;
                    }
                
            }
            // Level uses three items. Any value other than 1, 2 or 3 ticks
            // mediumToolStripMenuItem1, as level 2 does. That item is separate from the speed
            // menu's mediumToolStripMenuItem.
            switch (Shisen.Properties.Settings.Default.level)
            {
                case 1:
                    {
                        eazyToolStripMenuItem.IsChecked = true;
                        mediumToolStripMenuItem1.IsChecked = false;
                        hardToolStripMenuItem.IsChecked = false;
                        break;
                    }
                case 2:
                    {
                        eazyToolStripMenuItem.IsChecked = false;
                        mediumToolStripMenuItem1.IsChecked = true;
                        hardToolStripMenuItem.IsChecked = false;
                        break;
                    }
                case 3:
                    {
                        eazyToolStripMenuItem.IsChecked = false;
                        mediumToolStripMenuItem1.IsChecked = false;
                        hardToolStripMenuItem.IsChecked = true;
                        break;
                    }
                default:
                    {
                        eazyToolStripMenuItem.IsChecked = false;
                        mediumToolStripMenuItem1.IsChecked = true;
                        hardToolStripMenuItem.IsChecked = false;
                        break;
                    }
            }
            // The unsovableGame setting drives the disallow item's tick directly: true ticks it,
            // false clears it.
            if (Shisen.Properties.Settings.Default.unsovableGame)
            {
                disallowUnsolvableGamesToolStripMenuItem.IsChecked = true;
            }
            else
            {
                disallowUnsolvableGamesToolStripMenuItem.IsChecked = false;
            }
            // The suppress3D setting maps onto its item's tick in the same way.
            if (Shisen.Properties.Settings.Default.suppress3D)
            {
                suppress3DDisplayToolStripMenuItem.IsChecked = true;
            }
            else
            {
                suppress3DDisplayToolStripMenuItem.IsChecked = false;
            }
            // Animated links drive both the menu tick and SetAnimButton, so the menu and the
            // button always show the same state after this call.
            if (Shisen.Properties.Settings.Default.animatedLinks)
            {
                animatedLinksToolStripMenuItem.IsChecked = true;
                SetAnimButton(true);
            }
            else
            {
                animatedLinksToolStripMenuItem.IsChecked = false;
                SetAnimButton(false);
            }
            // The suppressBeep setting maps directly onto its item's tick.
            if (Shisen.Properties.Settings.Default.suppressBeep)
            {
                suppressbeepToolStripMenuItem.IsChecked = true;
            }
            else
            {
                suppressbeepToolStripMenuItem.IsChecked = false;
            }
            // Background 1 and 2 tick A1391 and A1392. Every other value, including 3 and 0, ticks
            // A1393, and the other two are always cleared.
            if (Shisen.Properties.Settings.Default.backGround == 1)
            {
                A1391.IsChecked = true;
                A1392.IsChecked = false;
                A1393.IsChecked = false;
            }
            else if (Shisen.Properties.Settings.Default.backGround == 2)
            {
                A1391.IsChecked = false;
                A1392.IsChecked = true;
                A1393.IsChecked = false;
            }
            else
            {
                A1391.IsChecked = false;
                A1392.IsChecked = false;
                A1393.IsChecked = true;
            }
            // Each game-mode case sets three groups: the four mode items, the four buttons from
            // SetStdButton to SetAttrButton, and the three flags SetGravityFlag, SetFallFlag and
            // SetAttractFlag. Normal clears all three flags, and every other mode sets only its
            // own flag.
            switch (Shisen.Properties.Settings.Default.gameMode)
            {
                case (int)GameMode.Normal:
                    {
                        normalToolStripMenuItem.IsChecked = true;
                        gravityToolStripMenuItem.IsChecked = false;
                        fallModeToolStripMenuItem.IsChecked = false;
                        attractionModeToolStripMenuItem.IsChecked = false;
                        SetStdButton(true);
                        SetGravButton(false);
                        SetFallButton(false);
                        SetAttrButton(false);
                        SetGravityFlag(false);
                        SetFallFlag(false);
                        SetAttractFlag(false);
                        break;
                    }
                case (int)GameMode.Gravity:
                    {
                        normalToolStripMenuItem.IsChecked = false;
                        gravityToolStripMenuItem.IsChecked = true;
                        fallModeToolStripMenuItem.IsChecked = false;
                        attractionModeToolStripMenuItem.IsChecked = false;
                        SetStdButton(false);
                        SetGravButton(true);
                        SetFallButton(false);
                        SetAttrButton(false);
                        SetGravityFlag(true);
                        SetFallFlag(false);
                        SetAttractFlag(false);
                        break;
                    }
                case (int)GameMode.FallGravity:
                    {
                        normalToolStripMenuItem.IsChecked = false;
                        gravityToolStripMenuItem.IsChecked = false;
                        fallModeToolStripMenuItem.IsChecked = true;
                        attractionModeToolStripMenuItem.IsChecked = false;
                        SetStdButton(false);
                        SetGravButton(false);
                        SetFallButton(true);
                        SetAttrButton(false);
                        SetGravityFlag(false);
                        SetFallFlag(true);
                        SetAttractFlag(false);
                        break;
                    }
                case (int)GameMode.Attraction:
                    {
                        normalToolStripMenuItem.IsChecked = false;
                        gravityToolStripMenuItem.IsChecked = false;
                        fallModeToolStripMenuItem.IsChecked = false;
                        attractionModeToolStripMenuItem.IsChecked = true;
                        SetStdButton(false);
                        SetGravButton(false);
                        SetFallButton(false);
                        SetAttrButton(true);
                        SetGravityFlag(false);
                        SetFallFlag(false);
                        SetAttractFlag(true);
                        break;
                    }
                // An unknown mode value is handled exactly like Normal, but the stored gameMode is
                // not corrected.
                default:
                    {
                        normalToolStripMenuItem.IsChecked = true;
                        gravityToolStripMenuItem.IsChecked = false;
                        fallModeToolStripMenuItem.IsChecked = false;
                        attractionModeToolStripMenuItem.IsChecked = false;
                        SetStdButton(true);
                        SetGravButton(false);
                        SetFallButton(false);
                        SetAttrButton(false);
                        SetGravityFlag(false);
                        SetFallFlag(false);
                        SetAttractFlag(false);
                        break;
                    }
            }
            // Unlike the switches above, each tile-set case only sets its own item to true and
            // clears none. A value outside 0..19 ticks nothing. The item names jump from A149 at 8
            // to A1411 at 9, then rise by one up to A1421 at 19.
            switch (Shisen.Properties.Settings.Default.tileSet)
            {
                case 0:
                    {
                        A141.IsChecked = true;
                        break;
                    }
                case 1:
                    {
                        A142.IsChecked = true;
                        break;
                    }
                case 2:
                    {
                        A143.IsChecked = true;
                        break;
                    }
                case 3:
                    {
                        A144.IsChecked = true;
                        break;
                    }
                case 4:
                    {
                        A145.IsChecked = true;
                        break;
                    }
                case 5:
                    {
                        A146.IsChecked = true;
                        break;
                    }
                case 6:
                    {
                        A147.IsChecked = true;
                        break;
                    }
                case 7:
                    {
                        A148.IsChecked = true;
                        break;
                    }
                case 8:
                    {
                        A149.IsChecked = true;
                        break;
                    }
                case 9:
                    {
                        A1411.IsChecked = true;
                        break;
                    }
                case 10:
                    {
                        A1412.IsChecked = true;
                        break;
                    }
                case 11:
                    {
                        A1413.IsChecked = true;
                        break;
                    }
                case 12:
                    {
                        A1414.IsChecked = true;
                        break;
                    }
                case 13:
                    {
                        A1415.IsChecked = true;
                        break;
                    }
                case 14:
                    {
                        A1416.IsChecked = true;
                        break;
                    }
                case 15:
                    {
                        A1417.IsChecked = true;
                        break;
                    }
                case 16:
                    {
                        A1418.IsChecked = true;
                        break;
                    }
                case 17:
                    {
                        A1419.IsChecked = true;
                        break;
                    }
                case 18:
                    {
                        A1420.IsChecked = true;
                        break;
                    }
                case 19:
                    {
                        A1421.IsChecked = true;
                        break;
                    }
            }
        }
        /// <summary>
        /// Closes a round and normally starts a new one. The tail after the if/else clears cheat
        /// mode and status2Txt, then calls NewGame and ShowBoard(true). Lost-dialog results 2 and 3
        /// return early, skip that tail, and keep the current board.
        /// </summary>
        public void EndOfGame()
        {
            
            // Tiles still on the board send the round down the lost path. An empty board sends it
            // to the name dialog and the high-score table.
            if (TilesLeft() > 0)
            {
                // The timer flag is paused and the score updated before the modal dialog opens.
                // Terminate is cleared, which is the flag the size handlers test before allowing a
                // change.
                PauseTimer = true;
                UpdateScore();
                Terminate = false;
                // ShowDialog blocks until LostDlg closes. The player's choice is then read from
                // lostDlgResult, which this method does not set.
                LostDlg lostDlg = new LostDlg();
                lostDlg.ShowDialog();
                switch (lostDlgResult)
                {
                    // Result 1 disposes idTimer3, clears the pause and breaks out of the switch,
                    // so the common tail still starts a new game.
                    case 1:
                        idTimer3.Dispose();
                        PauseTimer = false;
                        break;
                    // Result 2 turns cheat mode off in the field and in the setting, then undoes
                    // moves while CanUndo is true. The loop stops only when no undo remains, and
                    // the method returns without starting a new game.
                    case 2:
                        cheat = false;
                        Shisen.Properties.Settings.Default.CheatMode = false;
                        status2Txt = null;
                        while (CanUndo())
                        {
                            DoUndo();
                        }
                        PauseTimer = false;
                        return;
                    // Result 3 only lifts the pause and returns, so play continues on the same
                    // board.
                    case 3:
                        PauseTimer = false;
                        return;
                    // Any other result value breaks out and reaches the tail, which starts a new
                    // game.
                    default:
                        break;

                }
                
            }
            else
            {
                // Win path. The name dialog is created and the static highscore array is replaced
                // with 11 fresh entries. Entries 0 to 9 are the table rows that WriteHighScores
                // persists, and entry 10 holds this round's candidate.
                playerName playerName = new playerName();
                MainWindow.highscore = new MainWindow.HighScore[11];
                // The pause and Terminate are set as on the lost path before the modal name dialog
                // opens.
                PauseTimer = true;
                Terminate = false;
                playerName.ShowDialog();
                // DialogResult is a nullable bool, and only an explicit true counts as accepting
                // the name. Only then is the stored table read, slot 10 filled with the time,
                // mode and date, and the round checked, entered and written. A cancelled dialog
                // leaves the stored table as it is.
                if (playerName.DialogResult.HasValue && playerName.DialogResult.Value)
                {
                    // ReadHighScores fills the fresh array and returns how many rows it holds, and
                    // that count decides whether a free row exists.
                    HsCount = ReadHighScores();
                    // The candidate gets this round's time from GetTimeForGame, the stored game
                    // mode and today's date. Its name is not assigned in this method.
                    highscore[10].seconds = GetTimeForGame();
                    highscore[10].mode = Shisen.Properties.Settings.Default.gameMode;
                    highscore[10].date = System.DateTime.Today;
                    // The round qualifies without any comparison when fewer than 10 rows exist.
                    // With a full table, IsBetter must rank the candidate above row 9, the last
                    // row. For example, with HsCount 7 any time qualifies, and with HsCount 10 row
                    // 9 must be beaten.
                    bool highscoreFlag = false;
                    if (HsCount < 10)
                    {
                        highscoreFlag = true;
                    }
                    else if (IsBetter(highscore[10], highscore[9]))
                    {
                        highscoreFlag = true;
                    }

                    if (highscoreFlag)
                    {
                        // Only a non-empty candidate name is inserted and shown. An empty name
                        // skips both, though the count and the write below still happen.
                        if (highscore[10].name.Length != 0)
                        {
                            // With DemoUsed set, the localized string at index 100 is put in front
                            // of the name and the flag is cleared, so the mark applies to this one
                            // entry only.
                            if (DemoUsed == true)
                            {
                                highscore[10].name = ShiNLS.GetString(100, ShiNLS.curLanguage) + highscore[10].name;
                                DemoUsed = false;
                            }
                            // InsertHighscore returns the index where the entry went. One is added
                            // for highScoreFocusItem and for ShowHighscore, so an insert at index
                            // 0 passes 1.
                            int position = InsertHighscore(highscore[10]);
                            highScoreFocusItem = position + 1;
                            ShowHighscore(position + 1);
                        }
                        // The count goes up by one and the table is written whenever the round
                        // qualified, on both the insert path and the empty-name path.
                        HsCount = HsCount + 1;
                        WriteHighScores();
                    }
                    else
                    {
                        // A round that does not qualify still shows the table, with 11 passed in
                        // place of an inserted position.
                        ShowHighscore(11);
                    }
                }
            }
            // Common tail for the win path, lost result 1 and any other unhandled lost result.
            // Cheat mode is cleared in both the field and the setting before the new board is
            // created and shown.
            cheat = false;
            Shisen.Properties.Settings.Default.CheatMode = false;
            status2Txt = null;
            NewGame();
            ShowBoard(true);
        }

        /// <summary>
        /// Copies rows 0 to 9 of the static highscore array into the settings keys for the current
        /// board size, then saves. Sizes 4 and 5 use the Hs26 and Hs30 keys, matching the widths 26
        /// and 30 that the size handlers pass to SetSize. Sizes 1 to 3 use Hs14, Hs18 and Hs24. Row
        /// 10 is never written, and a size outside 1..5 copies nothing, but Save still runs.
        /// </summary>
        public static void WriteHighScores()
        {
            switch (Shisen.Properties.Settings.Default.size)
            {
                // For each row, the name, seconds, mode and date go into four separate keys, with
                // the row number at the end of each key name. Name0 through Date0 therefore always
                // describe the same row.
                case 1:
                    Shisen.Properties.Settings.Default.Hs14Name0 = highscore[0].name;
                    Shisen.Properties.Settings.Default.Hs14Name1 = highscore[1].name;
                    Shisen.Properties.Settings.Default.Hs14Name2 = highscore[2].name;
                    Shisen.Properties.Settings.Default.Hs14Name3 = highscore[3].name;
                    Shisen.Properties.Settings.Default.Hs14Name4 = highscore[4].name;
                    Shisen.Properties.Settings.Default.Hs14Name5 = highscore[5].name;
                    Shisen.Properties.Settings.Default.Hs14Name6 = highscore[6].name;
                    Shisen.Properties.Settings.Default.Hs14Name7 = highscore[7].name;
                    Shisen.Properties.Settings.Default.Hs14Name8 = highscore[8].name;
                    Shisen.Properties.Settings.Default.Hs14Name9 = highscore[9].name;
                    Shisen.Properties.Settings.Default.Hs14Second0 = highscore[0].seconds;
                    Shisen.Properties.Settings.Default.Hs14Second1 = highscore[1].seconds;
                    Shisen.Properties.Settings.Default.Hs14Second2 = highscore[2].seconds;
                    Shisen.Properties.Settings.Default.Hs14Second3 = highscore[3].seconds;
                    Shisen.Properties.Settings.Default.Hs14Second4 = highscore[4].seconds;
                    Shisen.Properties.Settings.Default.Hs14Second5 = highscore[5].seconds;
                    Shisen.Properties.Settings.Default.Hs14Second6 = highscore[6].seconds;
                    Shisen.Properties.Settings.Default.Hs14Second7 = highscore[7].seconds;
                    Shisen.Properties.Settings.Default.Hs14Second8 = highscore[8].seconds;
                    Shisen.Properties.Settings.Default.Hs14Second9 = highscore[9].seconds;
                    Shisen.Properties.Settings.Default.Hs14mode0 = highscore[0].mode;
                    Shisen.Properties.Settings.Default.Hs14mode1 = highscore[1].mode;
                    Shisen.Properties.Settings.Default.Hs14mode2 = highscore[2].mode;
                    Shisen.Properties.Settings.Default.Hs14mode3 = highscore[3].mode;
                    Shisen.Properties.Settings.Default.Hs14mode4 = highscore[4].mode;
                    Shisen.Properties.Settings.Default.Hs14mode5 = highscore[5].mode;
                    Shisen.Properties.Settings.Default.Hs14mode6 = highscore[6].mode;
                    Shisen.Properties.Settings.Default.Hs14mode7 = highscore[7].mode;
                    Shisen.Properties.Settings.Default.Hs14mode8 = highscore[8].mode;
                    Shisen.Properties.Settings.Default.Hs14mode9 = highscore[9].mode;
                    Shisen.Properties.Settings.Default.Hs14Date0 = highscore[0].date;
                    Shisen.Properties.Settings.Default.Hs14Date1 = highscore[1].date;
                    Shisen.Properties.Settings.Default.Hs14Date2 = highscore[2].date;
                    Shisen.Properties.Settings.Default.Hs14Date3 = highscore[3].date;
                    Shisen.Properties.Settings.Default.Hs14Date4 = highscore[4].date;
                    Shisen.Properties.Settings.Default.Hs14Date5 = highscore[5].date;
                    Shisen.Properties.Settings.Default.Hs14Date6 = highscore[6].date;
                    Shisen.Properties.Settings.Default.Hs14Date7 = highscore[7].date;
                    Shisen.Properties.Settings.Default.Hs14Date8 = highscore[8].date;
                    Shisen.Properties.Settings.Default.Hs14Date9 = highscore[9].date;
                    break;

                // Size 2 writes the same four fields for rows 0 to 9 into the Hs18 keys.
                case 2:
                    Shisen.Properties.Settings.Default.Hs18Name0 = highscore[0].name;
                    Shisen.Properties.Settings.Default.Hs18Name1 = highscore[1].name;
                    Shisen.Properties.Settings.Default.Hs18Name2 = highscore[2].name;
                    Shisen.Properties.Settings.Default.Hs18Name3 = highscore[3].name;
                    Shisen.Properties.Settings.Default.Hs18Name4 = highscore[4].name;
                    Shisen.Properties.Settings.Default.Hs18Name5 = highscore[5].name;
                    Shisen.Properties.Settings.Default.Hs18Name6 = highscore[6].name;
                    Shisen.Properties.Settings.Default.Hs18Name7 = highscore[7].name;
                    Shisen.Properties.Settings.Default.Hs18Name8 = highscore[8].name;
                    Shisen.Properties.Settings.Default.Hs18Name9 = highscore[9].name;
                    Shisen.Properties.Settings.Default.Hs18Second0 = highscore[0].seconds;
                    Shisen.Properties.Settings.Default.Hs18Second1 = highscore[1].seconds;
                    Shisen.Properties.Settings.Default.Hs18Second2 = highscore[2].seconds;
                    Shisen.Properties.Settings.Default.Hs18Second3 = highscore[3].seconds;
                    Shisen.Properties.Settings.Default.Hs18Second4 = highscore[4].seconds;
                    Shisen.Properties.Settings.Default.Hs18Second5 = highscore[5].seconds;
                    Shisen.Properties.Settings.Default.Hs18Second6 = highscore[6].seconds;
                    Shisen.Properties.Settings.Default.Hs18Second7 = highscore[7].seconds;
                    Shisen.Properties.Settings.Default.Hs18Second8 = highscore[8].seconds;
                    Shisen.Properties.Settings.Default.Hs18Second9 = highscore[9].seconds;
                    Shisen.Properties.Settings.Default.Hs18mode0 = highscore[0].mode;
                    Shisen.Properties.Settings.Default.Hs18mode1 = highscore[1].mode;
                    Shisen.Properties.Settings.Default.Hs18mode2 = highscore[2].mode;
                    Shisen.Properties.Settings.Default.Hs18mode3 = highscore[3].mode;
                    Shisen.Properties.Settings.Default.Hs18mode4 = highscore[4].mode;
                    Shisen.Properties.Settings.Default.Hs18mode5 = highscore[5].mode;
                    Shisen.Properties.Settings.Default.Hs18mode6 = highscore[6].mode;
                    Shisen.Properties.Settings.Default.Hs18mode7 = highscore[7].mode;
                    Shisen.Properties.Settings.Default.Hs18mode8 = highscore[8].mode;
                    Shisen.Properties.Settings.Default.Hs18mode9 = highscore[9].mode;
                    Shisen.Properties.Settings.Default.Hs18Date0 = highscore[0].date;
                    Shisen.Properties.Settings.Default.Hs18Date1 = highscore[1].date;
                    Shisen.Properties.Settings.Default.Hs18Date2 = highscore[2].date;
                    Shisen.Properties.Settings.Default.Hs18Date3 = highscore[3].date;
                    Shisen.Properties.Settings.Default.Hs18Date4 = highscore[4].date;
                    Shisen.Properties.Settings.Default.Hs18Date5 = highscore[5].date;
                    Shisen.Properties.Settings.Default.Hs18Date6 = highscore[6].date;
                    Shisen.Properties.Settings.Default.Hs18Date7 = highscore[7].date;
                    Shisen.Properties.Settings.Default.Hs18Date8 = highscore[8].date;
                    Shisen.Properties.Settings.Default.Hs18Date9 = highscore[9].date;
                    break;

                // Size 3 writes the rows into the Hs24 keys in the same layout.
                case 3:
                    Shisen.Properties.Settings.Default.Hs24Name0 = highscore[0].name;
                    Shisen.Properties.Settings.Default.Hs24Name1 = highscore[1].name;
                    Shisen.Properties.Settings.Default.Hs24Name2 = highscore[2].name;
                    Shisen.Properties.Settings.Default.Hs24Name3 = highscore[3].name;
                    Shisen.Properties.Settings.Default.Hs24Name4 = highscore[4].name;
                    Shisen.Properties.Settings.Default.Hs24Name5 = highscore[5].name;
                    Shisen.Properties.Settings.Default.Hs24Name6 = highscore[6].name;
                    Shisen.Properties.Settings.Default.Hs24Name7 = highscore[7].name;
                    Shisen.Properties.Settings.Default.Hs24Name8 = highscore[8].name;
                    Shisen.Properties.Settings.Default.Hs24Name9 = highscore[9].name;
                    Shisen.Properties.Settings.Default.Hs24Second0 = highscore[0].seconds;
                    Shisen.Properties.Settings.Default.Hs24Second1 = highscore[1].seconds;
                    Shisen.Properties.Settings.Default.Hs24Second2 = highscore[2].seconds;
                    Shisen.Properties.Settings.Default.Hs24Second3 = highscore[3].seconds;
                    Shisen.Properties.Settings.Default.Hs24Second4 = highscore[4].seconds;
                    Shisen.Properties.Settings.Default.Hs24Second5 = highscore[5].seconds;
                    Shisen.Properties.Settings.Default.Hs24Second6 = highscore[6].seconds;
                    Shisen.Properties.Settings.Default.Hs24Second7 = highscore[7].seconds;
                    Shisen.Properties.Settings.Default.Hs24Second8 = highscore[8].seconds;
                    Shisen.Properties.Settings.Default.Hs24Second9 = highscore[9].seconds;
                    Shisen.Properties.Settings.Default.Hs24mode0 = highscore[0].mode;
                    Shisen.Properties.Settings.Default.Hs24mode1 = highscore[1].mode;
                    Shisen.Properties.Settings.Default.Hs24mode2 = highscore[2].mode;
                    Shisen.Properties.Settings.Default.Hs24mode3 = highscore[3].mode;
                    Shisen.Properties.Settings.Default.Hs24mode4 = highscore[4].mode;
                    Shisen.Properties.Settings.Default.Hs24mode5 = highscore[5].mode;
                    Shisen.Properties.Settings.Default.Hs24mode6 = highscore[6].mode;
                    Shisen.Properties.Settings.Default.Hs24mode7 = highscore[7].mode;
                    Shisen.Properties.Settings.Default.Hs24mode8 = highscore[8].mode;
                    Shisen.Properties.Settings.Default.Hs24mode9 = highscore[9].mode;
                    Shisen.Properties.Settings.Default.Hs24Date0 = highscore[0].date;
                    Shisen.Properties.Settings.Default.Hs24Date1 = highscore[1].date;
                    Shisen.Properties.Settings.Default.Hs24Date2 = highscore[2].date;
                    Shisen.Properties.Settings.Default.Hs24Date3 = highscore[3].date;
                    Shisen.Properties.Settings.Default.Hs24Date4 = highscore[4].date;
                    Shisen.Properties.Settings.Default.Hs24Date5 = highscore[5].date;
                    Shisen.Properties.Settings.Default.Hs24Date6 = highscore[6].date;
                    Shisen.Properties.Settings.Default.Hs24Date7 = highscore[7].date;
                    Shisen.Properties.Settings.Default.Hs24Date8 = highscore[8].date;
                    Shisen.Properties.Settings.Default.Hs24Date9 = highscore[9].date;
                    break;
                // Size 4, the board set up as 26 by 14 in its menu handler, writes into the Hs26
                // keys.
                case 4:
                    Shisen.Properties.Settings.Default.Hs26Name0 = highscore[0].name;
                    Shisen.Properties.Settings.Default.Hs26Name1 = highscore[1].name;
                    Shisen.Properties.Settings.Default.Hs26Name2 = highscore[2].name;
                    Shisen.Properties.Settings.Default.Hs26Name3 = highscore[3].name;
                    Shisen.Properties.Settings.Default.Hs26Name4 = highscore[4].name;
                    Shisen.Properties.Settings.Default.Hs26Name5 = highscore[5].name;
                    Shisen.Properties.Settings.Default.Hs26Name6 = highscore[6].name;
                    Shisen.Properties.Settings.Default.Hs26Name7 = highscore[7].name;
                    Shisen.Properties.Settings.Default.Hs26Name8 = highscore[8].name;
                    Shisen.Properties.Settings.Default.Hs26Name9 = highscore[9].name;
                    Shisen.Properties.Settings.Default.Hs26Second0 = highscore[0].seconds;
                    Shisen.Properties.Settings.Default.Hs26Second1 = highscore[1].seconds;
                    Shisen.Properties.Settings.Default.Hs26Second2 = highscore[2].seconds;
                    Shisen.Properties.Settings.Default.Hs26Second3 = highscore[3].seconds;
                    Shisen.Properties.Settings.Default.Hs26Second4 = highscore[4].seconds;
                    Shisen.Properties.Settings.Default.Hs26Second5 = highscore[5].seconds;
                    Shisen.Properties.Settings.Default.Hs26Second6 = highscore[6].seconds;
                    Shisen.Properties.Settings.Default.Hs26Second7 = highscore[7].seconds;
                    Shisen.Properties.Settings.Default.Hs26Second8 = highscore[8].seconds;
                    Shisen.Properties.Settings.Default.Hs26Second9 = highscore[9].seconds;
                    Shisen.Properties.Settings.Default.Hs26mode0 = highscore[0].mode;
                    Shisen.Properties.Settings.Default.Hs26mode1 = highscore[1].mode;
                    Shisen.Properties.Settings.Default.Hs26mode2 = highscore[2].mode;
                    Shisen.Properties.Settings.Default.Hs26mode3 = highscore[3].mode;
                    Shisen.Properties.Settings.Default.Hs26mode4 = highscore[4].mode;
                    Shisen.Properties.Settings.Default.Hs26mode5 = highscore[5].mode;
                    Shisen.Properties.Settings.Default.Hs26mode6 = highscore[6].mode;
                    Shisen.Properties.Settings.Default.Hs26mode7 = highscore[7].mode;
                    Shisen.Properties.Settings.Default.Hs26mode8 = highscore[8].mode;
                    Shisen.Properties.Settings.Default.Hs26mode9 = highscore[9].mode;
                    Shisen.Properties.Settings.Default.Hs26Date0 = highscore[0].date;
                    Shisen.Properties.Settings.Default.Hs26Date1 = highscore[1].date;
                    Shisen.Properties.Settings.Default.Hs26Date2 = highscore[2].date;
                    Shisen.Properties.Settings.Default.Hs26Date3 = highscore[3].date;
                    Shisen.Properties.Settings.Default.Hs26Date4 = highscore[4].date;
                    Shisen.Properties.Settings.Default.Hs26Date5 = highscore[5].date;
                    Shisen.Properties.Settings.Default.Hs26Date6 = highscore[6].date;
                    Shisen.Properties.Settings.Default.Hs26Date7 = highscore[7].date;
                    Shisen.Properties.Settings.Default.Hs26Date8 = highscore[8].date;
                    Shisen.Properties.Settings.Default.Hs26Date9 = highscore[9].date;
                    break;
                // Size 5, the board set up as 30 by 16, writes into the Hs30 keys.
                case 5:
                    Shisen.Properties.Settings.Default.Hs30Name0 = highscore[0].name;
                    Shisen.Properties.Settings.Default.Hs30Name1 = highscore[1].name;
                    Shisen.Properties.Settings.Default.Hs30Name2 = highscore[2].name;
                    Shisen.Properties.Settings.Default.Hs30Name3 = highscore[3].name;
                    Shisen.Properties.Settings.Default.Hs30Name4 = highscore[4].name;
                    Shisen.Properties.Settings.Default.Hs30Name5 = highscore[5].name;
                    Shisen.Properties.Settings.Default.Hs30Name6 = highscore[6].name;
                    Shisen.Properties.Settings.Default.Hs30Name7 = highscore[7].name;
                    Shisen.Properties.Settings.Default.Hs30Name8 = highscore[8].name;
                    Shisen.Properties.Settings.Default.Hs30Name9 = highscore[9].name;
                    Shisen.Properties.Settings.Default.Hs30Second0 = highscore[0].seconds;
                    Shisen.Properties.Settings.Default.Hs30Second1 = highscore[1].seconds;
                    Shisen.Properties.Settings.Default.Hs30Second2 = highscore[2].seconds;
                    Shisen.Properties.Settings.Default.Hs30Second3 = highscore[3].seconds;
                    Shisen.Properties.Settings.Default.Hs30Second4 = highscore[4].seconds;
                    Shisen.Properties.Settings.Default.Hs30Second5 = highscore[5].seconds;
                    Shisen.Properties.Settings.Default.Hs30Second6 = highscore[6].seconds;
                    Shisen.Properties.Settings.Default.Hs30Second7 = highscore[7].seconds;
                    Shisen.Properties.Settings.Default.Hs30Second8 = highscore[8].seconds;
                    Shisen.Properties.Settings.Default.Hs30Second9 = highscore[9].seconds;
                    Shisen.Properties.Settings.Default.Hs30mode0 = highscore[0].mode;
                    Shisen.Properties.Settings.Default.Hs30mode1 = highscore[1].mode;
                    Shisen.Properties.Settings.Default.Hs30mode2 = highscore[2].mode;
                    Shisen.Properties.Settings.Default.Hs30mode3 = highscore[3].mode;
                    Shisen.Properties.Settings.Default.Hs30mode4 = highscore[4].mode;
                    Shisen.Properties.Settings.Default.Hs30mode5 = highscore[5].mode;
                    Shisen.Properties.Settings.Default.Hs30mode6 = highscore[6].mode;
                    Shisen.Properties.Settings.Default.Hs30mode7 = highscore[7].mode;
                    Shisen.Properties.Settings.Default.Hs30mode8 = highscore[8].mode;
                    Shisen.Properties.Settings.Default.Hs30mode9 = highscore[9].mode;
                    Shisen.Properties.Settings.Default.Hs30Date0 = highscore[0].date;
                    Shisen.Properties.Settings.Default.Hs30Date1 = highscore[1].date;
                    Shisen.Properties.Settings.Default.Hs30Date2 = highscore[2].date;
                    Shisen.Properties.Settings.Default.Hs30Date3 = highscore[3].date;
                    Shisen.Properties.Settings.Default.Hs30Date4 = highscore[4].date;
                    Shisen.Properties.Settings.Default.Hs30Date5 = highscore[5].date;
                    Shisen.Properties.Settings.Default.Hs30Date6 = highscore[6].date;
                    Shisen.Properties.Settings.Default.Hs30Date7 = highscore[7].date;
                    Shisen.Properties.Settings.Default.Hs30Date8 = highscore[8].date;
                    Shisen.Properties.Settings.Default.Hs30Date9 = highscore[9].date;
                    break;
            }
            // Save runs once after the switch, so the forty values of one size are persisted
            // together, and other sizes' keys are left unchanged.
            Shisen.Properties.Settings.Default.Save();
          
        }

    }
}
