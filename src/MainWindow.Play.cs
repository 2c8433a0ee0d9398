/*
 * Handles player and computer moves on the tile board. Marked takes a click on a cell and keeps
 * one marked cell in mark_x/mark_y. When two equal tiles can be joined by FindPath, it records the
 * move for undo, empties both cells, shows the link briefly from a worker thread and applies the
 * gravity, fall or attraction rules. Hints use one row-major scan, GetHint_RC, first to count
 * joinable pairs and then to pick one by index; the shared busy counter makes new hint requests
 * return while hint threads are running. The demo runs Finish on a threading timer, making one
 * random move per tick and using pauseDemo to start a new board or stop. The key handler maps
 * shortcuts and keyboard cursor keys onto these actions, and InitializeComp sizes the board from
 * its tile count.
 */
using Microsoft.Win32;
using Shisen.Properties;
using System;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Shisen
{
    /// <summary>
    /// Marking pairs, hints, the demo and the keyboard.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Handles a click on cell (x, y). With no mark the cell becomes marked, and clicking the
        /// marked cell again clears the mark. A second cell with a different tile, or with an equal
        /// tile that FindPath cannot join, takes over the mark and MarkError is called; an equal
        /// tile that can be joined removes both. mark_x == -1 means no cell is marked, and here
        /// mark_y always changes together with it.
        /// </summary>
        public void Marked(int x, int y)
        {
            // Empty cells can be neither marked nor taken, so the click is ignored.
            if (GetField(x, y) == EMPTY)
                return;

            if (x == mark_x && y == mark_y)
            {
                mark_x = -1;
                mark_y = -1;
                UpdateField(x, y);
                return;
            }

            if (mark_x == -1)
            {
                mark_x = x;
                mark_y = y;
                UpdateField(x, y);
            }
            else
            {
                int tile1 = GetField(mark_x, mark_y);
                int tile2 = GetField(x, y);

                // The tiles differ, so the new cell takes the mark. The mark fields change before
                // both UpdateField calls, so each cell is redrawn against the new mark.
                if (tile1 != tile2)
                {
                    int xx = mark_x;
                    int yy = mark_y;
                    mark_x = x;
                    mark_y = y;
                    UpdateField(xx, yy);
                    MarkError();
                    UpdateField(x, y);
                    return;
                }

                // The Link carries both cells and the tile to FindPath, which decides whether the
                // pair may be taken. The same object is later drawn and hidden by the link thread.
                Link link = new Link();
                link.x1 = mark_x;
                link.y1 = mark_y;
                link.x2 = x;
                link.y2 = y;
                link.tile = tile1;

                if (FindPath(link))
                {
                    // MadeMove must run before the SetField calls, because it reads the first
                    // cell's tile value for the undo record.
                    MadeMove(mark_x, mark_y, x, y);
                    SetField(mark_x, mark_y, EMPTY);
                    SetField(x, y, EMPTY);

                    // The link is shown and hidden on its own thread, so the UI thread is not held
                    // during the sleep between the two.
                    Thread aThread = new Thread(new ParameterizedThreadStart(MarkedLinkThread));
                    aThread.Start(link);

                    // GetOrdinal still reads mark_x and mark_y here, so the mark is reset only
                    // afterwards. xx keeps the first column for Gravity.
                    TileMadeMove(GetOrdinal(mark_x, mark_y), GetOrdinal(x, y));
                    int xx = mark_x;
                    mark_x = -1;
                    mark_y = -1;

                    // Gravity gets both columns: x of the second cell and xx of the first. Fall
                    // mode runs Gravity as well as FallTile.
                    if (GravityFlag() || FallFlag())
                        Gravity(x, xx, true);

                    if (FallFlag())
                        FallTile(false, false);

                    if (AttractFlag())
                        Attraction(false);

                    // GetHint_S fills a throwaway Link; when it finds no joinable pair left, the
                    // game ends.
                    Link aLink = new Link();
                    if (!GetHint_S(aLink))
                        EndOfGame();
                }
                else
                {
                    // Equal tiles with no path are handled like differing tiles: the mark moves to
                    // the new cell and an error is signalled.
                    int xx = mark_x;
                    int yy = mark_y;
                    mark_x = x;
                    mark_y = y;
                    UpdateField(xx, yy);
                    MarkError();
                    UpdateField(x, y);
                }
            }
        }

        /// <summary>
        /// Records a taken pair for undo before its cells are emptied. The Move stores both
        /// coordinates, the tile still at (x1, y1) and both ordinals. All redo entries are
        /// discarded, because a new move starts a new line of play.
        /// </summary>
        private void MadeMove(int x1, int y1, int x2, int y2)
        {
            // A take ends a pause first; the demo takes on its timer thread.
            Dispatcher.Invoke(new myDelegate(EndPause));
            Move move = new Move(x1, y1, x2, y2, GetField(x1, y1), GetOrdinal(x1, y1), GetOrdinal(x2, y2));
            this._undo.append(move);

            // removeFirst is called until count() reports zero, which empties the redo list.
            while (this._redo.count() != 0)
                this._redo.removeFirst();

            // While Terminate is set (the demo sets it), the menu is left alone; any exception
            // from EnableMenu is swallowed.
            if (!Terminate)
                try
                {
                    EnableMenu();
                }
                catch
                {
                }
        }

        /// <summary>
        /// Runs on a worker thread. Each Dispatcher call is waited on, so the link is drawn before
        /// the sleep starts and the sleep ends before the unmarking is queued. With Terminate set,
        /// the pause is two thirds of GetDelay(): for example, 900 ms gives 600 ms. Otherwise it is
        /// a fixed 300 ms.
        /// </summary>
        private void MarkedLinkThread(object link)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Send, new linkDelegate(MarkedLink), link).Wait();

            if (Terminate)
                Thread.Sleep(GetDelay() * 2 / 3);
            else
                Thread.Sleep(300);

            this.Dispatcher.BeginInvoke(DispatcherPriority.Send, new linkDelegate(UnMarkLink), link).Wait();
        }

        /// <summary>
        /// Runs on the UI thread: it marks both end cells with the tile value and builds and shows
        /// the link graphic.
        /// </summary>
        private void MarkedLink(Link link)
        {
            SetMark(link.x1, link.y1, link.tile);
            SetMark(link.x2, link.y2, link.tile);
            DrawLink(link);
        }

        /// <summary>
        /// Clears the marks of both end cells and hides the link. It must follow MarkedLink on the
        /// same Link, since UndrawLink hides the groupLnk that DrawLink stored.
        /// </summary>
        private void UnMarkLink(Link link)
        {
            SetMark(link.x1, link.y1, 0);
            SetMark(link.x2, link.y2, 0);

            UndrawLink(link);
        }

        /// <summary>
        /// Thread body for a single hint from GetHint_R. busy stays 1 until the link has been up
        /// for delay * 2 plus GetDelay() ms, so new hint requests return at once while it shows.
        /// GetHint_R sets delay to 0 first, so the wait is GetDelay() alone. Draw and hide are
        /// queued without waiting, and the status text is reset at Background priority after a
        /// further GetDelay().
        /// </summary>
        private void MarkedLinkThread2(object link)
        {
            busy = 1;

            this.Dispatcher.BeginInvoke(DispatcherPriority.Send, new linkDelegate(DrawLink), link);
            Thread.Sleep(delay * 2);
            Thread.Sleep(GetDelay());
            busy = 0;

            this.Dispatcher.BeginInvoke(DispatcherPriority.Send, new linkDelegate(UndrawLink), link);
            Thread.Sleep(GetDelay());

            this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new textDelegate(SetStatus2Text2), null);
        }

        /// <summary>
        /// Thread body for one pair of GetHint_A. The one-slot semaphore lets one thread at a time
        /// draw its link and hold it for delay ms. Releasing before the GetDelay() wait lets the
        /// next thread draw while this link is still visible. The last step lowers busy, which
        /// GetHint_A raised once per thread, without going below zero.
        /// </summary>
        private void MarkedLinkThread3(object link)
        {
            _hint.WaitOne();

            this.Dispatcher.BeginInvoke(DispatcherPriority.Send, new linkDelegate(DrawLink), link);
            Thread.Sleep(delay);
            _hint.Release();
            Thread.Sleep(GetDelay());

            this.Dispatcher.BeginInvoke(DispatcherPriority.Send, new linkDelegate(UndrawLink3), link);
            Thread.Sleep(GetDelay());
            this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new textDelegate(SetStatus2Text2), null);

            if (busy > 0)
                busy = busy - 1;
        }

        /// <summary>
        /// Stores the graphic built by OneLink in the Link, so UndrawLink or UndrawLink3 can hide
        /// the same object later.
        /// </summary>
        private void DrawLink(Link plnk)
        {
            plnk.groupLnk = OneLink(plnk);
            ShowLink(plnk.groupLnk);
        }

        /// <summary>
        /// The link graphic is hidden in every case. When the first path point has x equal to -2,
        /// the method stops there; otherwise cell (x2, y2) is redrawn and the path cleared.
        /// </summary>
        private void UndrawLink(Link plnk)
        {
            HideLink(plnk.groupLnk);

            if (plnk.linkPath[0].x == -2)
                return;

            UpdateField(plnk.x2, plnk.y2);
            ClearLinkPath(plnk);
        }

        /// <summary>
        /// Hides the link and clears its path, with no -2 check and no cell redraw; the links of
        /// GetHint_A use it.
        /// </summary>
        private void UndrawLink3(Link plnk)
        {
            this.HideLink(plnk.groupLnk);
            this.ClearLinkPath(plnk);
        }

        /// <summary>
        /// Empties the undo and redo lists one entry at a time, then refreshes the menu.
        /// </summary>
        public void ClearUndoRedo()
        {
            while (this._undo.count() != 0)
                this._undo.removeFirst();
            while (this._redo.count() != 0)
                this._redo.removeFirst();
            this.EnableMenu();
        }

        /// <summary>
        /// Shows one randomly chosen joinable pair. The loop calls GetHint_RC with a rising index
        /// until it returns 0, leaving pickcount equal to the number of joinable pairs N; with 3
        /// pairs, the calls return 1, 2, 3 and then 0. N of 0 means no move is left, which ends the
        /// game. Random.Next(N) then gives an index from 0 to N-1, and the second GetHint_RC call
        /// fills link2 with that pair.
        /// </summary>
        public void GetHint_R()
        {
            if (busy > 0)
                return;

            int pickcount = 0;
            Link link2 = new Link();
            ClearLinkPath(link2);

            int count;
            while ((count = GetHint_RC(link2, pickcount)) != 0)
                if (count != 0)
                    pickcount = count;

            if (pickcount == 0)
            {
                MarkError();
                EndOfGame();
                return;
            }

            // The status line shows the number of joinable pairs found.
            SetStatus2Text(string.Format(ShiNLS.GetString(96, ShiNLS.curLanguage), pickcount));

            Random aRandom = new Random();
            pickcount = aRandom.Next(pickcount);
            pickcount = GetHint_RC(link2, pickcount);

            // delay is set to 0 before the thread starts, because MarkedLinkThread2 reads it for
            // its first wait.
            ClearMark(-2);
            delay = 0;
            Thread aThread = new Thread(new ParameterizedThreadStart(MarkedLinkThread2));
            aThread.Start(link2);
        }

        /// <summary>
        /// Scans the board in row-major order. For each non-empty cell it checks every later cell
        /// in the same row and all cells in the following rows, and tests pairs with equal tiles
        /// with FindPath. Joinable pairs are counted; once the count passes pcount, the pair is
        /// left in plnk and pcount + 1 is returned, so pcount is a zero-based index into the
        /// joinable pairs. With at most pcount pairs, it returns 0. Each unordered pair is visited
        /// once.
        /// </summary>
        private int GetHint_RC(Link plnk, int pcount)
        {
            int count = 0;
            // Coordinates start at -1, so a scan that meets no equal tiles leaves them unset.
            plnk.x1 = -1;
            plnk.x2 = -1;
            plnk.y1 = -1;
            plnk.y2 = -1;

            for (int row = 0; row < Y_tiles(); row++)
            {
                for (int col = 0; col < X_tiles(); col++)
                {
                    if (GetField(col, row) != EMPTY)
                    {
                        int tile = GetField(col, row);

                        for (int row2 = row; row2 < Y_tiles(); row2++)
                        {
                            // The inner scan starts just after (col, row) on its own row and at
                            // column 0 on later rows.
                            int col2 = (row2 == row) ? (col + 1) : 0;

                            while (col2 < X_tiles())
                            {
                                if (((row2 == row) && (col2 > col)) || (row2 != row))
                                {
                                    int tile2 = GetField(col2, row2);

                                    if (tile2 == tile)
                                    {
                                        plnk.x1 = col;
                                        plnk.y1 = row;
                                        plnk.x2 = col2;
                                        plnk.y2 = row2;
                                        plnk.tile = tile;

                                        if (FindPath(plnk))
                                        {
                                            count++;

                                            if (count > pcount)
                                            {
                                                pcount++;
                                                return pcount;
                                            }
                                        }
                                    }
                                }

                                col2++;
                            }
                        }

                        // The path built for this first cell's last tested pair is cleared before
                        // the next first cell is searched.
                        ClearLinkPath(plnk);
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Shows every joinable pair. Each GetHint_RC call finds the next pair by index and raises
        /// busy once, then the pair goes to its own MarkedLinkThread3 thread. All these threads
        /// share the new one-slot semaphore _hint.
        /// </summary>
        public void GetHint_A()
        {
            if (busy > 0)
                return;

            _hint = new Semaphore(1, 1);

            int pickcount;

            Link link2 = new Link();
            ClearLinkPath(link2);

            pickcount = 0;
            delay = 0;
            int count;

            while ((count = GetHint_RC(link2, pickcount)) != 0)
            {
                busy = busy + 1;

                if (count != 0)
                    pickcount = count;

                SetStatus2Text(string.Format(ShiNLS.GetString(96, ShiNLS.curLanguage), pickcount));
                Thread aThread = new Thread(new ParameterizedThreadStart(MarkedLinkThread3));
                aThread.Start(link2);

                // A fresh Link is made after each start, since GetHint_RC refills the Link it is
                // given while the started thread still uses the old one.
                link2 = new Link();
                // delay is 0 for the first pair and twice GetDelay() after that; each thread reads
                // it once it holds the semaphore.
                delay = GetDelay() * 2;
            }
        }

        /// <summary>
        /// Scores a finished game from the board size and the time taken. max is the tile count for
        /// the size setting, and p = max / seconds. p is scaled by 100 / 0.14 and truncated, then
        /// multiplied by f = sqrt(max / 84) and truncated again. Size 1 (84 tiles) in 120 s gives p
        /// = 0.7, 500, f = 1, score 500. Size 5 (480 tiles) in 600 s gives 571 * 2.390, score 1364.
        /// </summary>
        public int GetScore(HighScore hs)
        {
            double max = 0;

            switch (Shisen.Properties.Settings.Default.size)
            {
                case 1:
                    max = 84.0;
                    break;
                case 2:
                    max = 144.0;
                    break;
                case 3:
                    max = 288.0;
                    break;
                case 4:
                    max = 364.0;
                    break;
                case 5:
                    max = 480.0;
                    break;
            }

            // Zero seconds would divide by zero, so it scores 0. A size outside 1 to 5 leaves max
            // at 0, which also scores 0.
            if (hs.seconds != 0)
            {
                double p = max / hs.seconds;
                double f = Math.Sqrt(max / 84.0);

                return (int)((int)(p / 0.14 * 100.0) * f);
            }
            else
                return 0;
        }

        /// <summary>
        /// Starts the demo. It sets DemoUsed, the CheatMode setting and Terminate, and shows the
        /// status text. A threading Timer then calls Finish at once and every GetDelay() * 2 ms on
        /// a pool thread, with the demoLink array as state. dueTime here is the period; the due
        /// time passed is 0.
        /// </summary>
        public void Demo()
        {
            DemoUsed = true;
            pauseDemo = 0;
            Shisen.Properties.Settings.Default.CheatMode = true;
            toolStripStatusLabel2.Text = ShiNLS.GetString(101, ShiNLS.curLanguage);


            Terminate = true;
            int dueTime = GetDelay() * 2;
            demoLink = new Link[25];
            demoLink2 = new Link[25];

            this.idTimer2 = new Timer(Finish, demoLink, 0, dueTime);
        }

        /// <summary>
        /// Does not stop the timer itself: pauseDemo set to 50 makes the next Finish tick dispose
        /// the timer and restart the game.
        /// </summary>
        public void StopDemoTimer()
        {
            Terminate = false;
            pauseDemo = 50;
        }

        /// <summary>
        /// Called on the UI thread from Finish: it starts a new game, shows the board and sets
        /// DemoUsed.
        /// </summary>
        private void MyShowBoard(bool show)
        {
            NewGame();
            ShowBoard(show);
            DemoUsed = true;
        }

        /// <summary>
        /// Demo timer callback, run on a pool thread. While pauseDemo is above 0, a tick plays no
        /// move: 99 shows a new board, 50 disposes the timer and restarts the game (waiting for
        /// it), and any other value counts down by one. With no pause, one joinable pair is picked
        /// at random as in GetHint_R, drawn and held on this thread, then taken as in Marked.
        /// </summary>
        private void Finish(object demoLink)
        {
            if (pauseDemo > 0)
            {
                if (pauseDemo == 99)
                {
                    pauseDemo = 0;
                    Dispatcher.BeginInvoke(DispatcherPriority.Background, new showDelegate(MyShowBoard), true);
                }
                else if (pauseDemo == 50)
                {
                    idTimer2.Dispose();
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new showDelegate(RestartGame), true).Wait();
                    pauseDemo = 0;
                    Terminate = false;
                }
                else
                    pauseDemo = pauseDemo - 1;

                return;
            }


            // demoLinkCtr cycles 0, 1, ..., 23, 0, so both arrays act as rings and a slot is
            // reused only after 24 further moves.
            Link[] myLink = (Link[])demoLink;

            if (demoLinkCtr < 25 - 2)
                demoLinkCtr++;
            else
                demoLinkCtr = 0;

            demoLinkCtr2 = demoLinkCtr;
            myLink[demoLinkCtr] = new Link();
            Link link = myLink[demoLinkCtr];

            Terminate = true;
            ClearMark();
            ClearLinkPath(link);

            int pickcount = 0;
            int count;
            while ((count = GetHint_RC(link, pickcount)) != 0)
                if (count != 0)
                    pickcount = count;

            // With no joinable pair left, pauseDemo becomes 100. The next tick counts it to 99,
            // and the one after starts a new board, so the demo goes on with a fresh game.
            if (pickcount == 0)
            {
                pauseDemo = 100;
                return;
            }

            Random aRandom = new Random();
            pickcount = aRandom.Next(pickcount);

            if (GetHint_RC(link, pickcount) != 0)
            {
                mark_x = -1;
                mark_y = -1;

                // link2 receives the pair's coordinates, tile and first four linkPath entries and
                // is kept in demoLink2, so the drawn Link is a separate object from the search
                // Link.
                demoLink2[demoLinkCtr2] = new Link();
                Link link2 = demoLink2[demoLinkCtr2];

                link2.x1 = link.x1;
                link2.y1 = link.y1;
                link2.x2 = link.x2;
                link2.y2 = link.y2;
                link2.tile = link.tile;

                for (int i = 0; i < 4; i++)
                    link2.linkPath[i] = link.linkPath[i];

                // Called directly rather than on a new thread, so this tick blocks through the
                // draw, the pause and the unmarking before the pair is taken.
                this.MarkedLinkThread(link2);

                // Same order as in Marked: MadeMove reads the tile before the cells are emptied.
                MadeMove(link.x1, link.y1, link.x2, link.y2);
                SetField(link.x1, link.y1, EMPTY);
                SetField(link.x2, link.y2, EMPTY);

                // If TileMadeMove throws when called from this thread, it is run again through
                // RemoveTile on the UI thread and waited for. Attraction is retried the same way
                // below.
                try
                {
                    TileMadeMove(GetOrdinal(link.x1, link.y1), GetOrdinal(link.x2, link.y2));
                }
                catch
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Send, new linkDelegate(RemoveTile), link).Wait();
                }

                if (GravityFlag() || FallFlag())
                    Gravity(link.x1, link.x2, true);

                if (FallFlag())
                    FallTile(false, true);

                if (AttractFlag())
                {
                    try
                    {
                        Attraction(false);
                    }
                    catch
                    {
                        Dispatcher.BeginInvoke(DispatcherPriority.Send, new showDelegate(Attraction), false).Wait();
                    }
                }

                ClearLinkPath(link);
                return;
            }

            // If GetHint_RC cannot find the chosen index again, the demo pauses as if no pair were
            // left.
            pauseDemo = 100;
        }

        /// <summary>
        /// UI-thread wrapper that calls TileMadeMove for a Link's two cells; Finish uses it.
        /// </summary>
        private void RemoveTile(Link plnk)
        {
            this.TileMadeMove(this.GetOrdinal(plnk.x1, plnk.y1), this.GetOrdinal(plnk.x2, plnk.y2));
        }

        /// <summary>
        /// Maps released keys to actions. Ctrl+F, Ctrl+G and Ctrl+T toggle a game mode: pressing
        /// the key for the current mode returns to standard, otherwise that mode is selected.
        /// Branches are tested in order, so Ctrl shortcuts and Space during the demo come before
        /// the cursor keys. The cursor keys work only outside the demo and with the mouseKeyboard
        /// setting on.
        /// </summary>
        private void KeyUpEventHandler(object sender, KeyEventArgs e)
        {
            if (((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.P)) || ((Keyboard.Modifiers == ModifierKeys.None) && (e.Key == Key.Pause)))
                PauseStripMenuItem_Click(null, null);
            else if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.F))
            {
                if (Shisen.Properties.Settings.Default.gameMode == (int)GameMode.FallGravity)
                    StandardStripButton_Click(null, null);
                else
                    FallStripButton_Click(null, null);
            }
            else if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.G))
            {
                if (Shisen.Properties.Settings.Default.gameMode == (int)GameMode.Gravity)
                    StandardStripButton_Click(null, null);
                else
                    GravityStripButton_Click(null, null);
            }
            else if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.T))
            {
                if (Shisen.Properties.Settings.Default.gameMode == (int)GameMode.Attraction)
                    StandardStripButton_Click(null, null);
                else
                    AttractionStripButton_Click(null, null);
            }
            else if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.X))
            {
                DoUndo();
            }
            else if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.R))
            {
                DoRedo();
            }
            else if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.H))
            {
                this.GetHint_R();
            }
            else if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.A))
                this.GetHint_A();

            else if ((Keyboard.Modifiers == ModifierKeys.None) && (e.Key == Key.Space) && this.Terminate)
            {
                // Space while the demo runs stops it here, so the key never reaches the select
                // branch below.
                StopDemoTimer();
                this.Terminate = false;
            }
            else if ((Keyboard.Modifiers == ModifierKeys.None) && (e.Key == Key.F1))
            {
                this.Call_Help();
            }
            else if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.I))
            {
                SolvableStripButton_Click(null, null);
            }
            else if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.N))
            {
                NewButton_Click(null, null);
            }
            else if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.S))
            {
                this.RestartGame(false);
            }
            else if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.C))
            {
                this.RestartGame(true);
            }
            else if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.F11))
            {
                HofButton_Click(null, null);
            }
            else if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.F12))
            {
                AboutBox aboutBox = new AboutBox(this);
                aboutBox.ShowDialog();
            }
            else
            {
                // Each cursor action has two keys without modifiers: an arrow or navigation key
                // and a letter.
                if ((!this.Terminate) && Shisen.Properties.Settings.Default.mouseKeyboard)
                {
                    if ((Keyboard.Modifiers == ModifierKeys.None) && (e.Key == Key.Down) || (Keyboard.Modifiers == ModifierKeys.None) && (e.Key == Key.V))
                    {
                        DisCursDown();
                        return;
                    }
                    else if ((Keyboard.Modifiers == ModifierKeys.None) && (e.Key == Key.Up) || (Keyboard.Modifiers == ModifierKeys.None) && (e.Key == Key.R))
                    {
                        DisCursUp();
                        return;
                    }
                    else if ((Keyboard.Modifiers == ModifierKeys.None) && (e.Key == Key.Left) || (Keyboard.Modifiers == ModifierKeys.None) && (e.Key == Key.D))
                    {
                        DisCursLeft();
                        return;
                    }
                    else if ((Keyboard.Modifiers == ModifierKeys.None) && (e.Key == Key.Right) || (Keyboard.Modifiers == ModifierKeys.None) && (e.Key == Key.G))
                    {
                        DisCursRight();
                        return;
                    }
                    else if ((Keyboard.Modifiers == ModifierKeys.None) && (e.Key == Key.Home) || (Keyboard.Modifiers == ModifierKeys.None) && (e.Key == Key.E))
                    {
                        DisCursHome();
                        return;
                    }
                    else if ((Keyboard.Modifiers == ModifierKeys.None) && (e.Key == Key.End) || (Keyboard.Modifiers == ModifierKeys.None) && (e.Key == Key.C))
                    {
                        DisCursEnd();
                        return;
                    }
                    else if ((Keyboard.Modifiers == ModifierKeys.None) && (e.Key == Key.Prior) || (Keyboard.Modifiers == ModifierKeys.None) && (e.Key == Key.T))
                    {
                        DisCursPageUp();
                        return;
                    }
                    else if ((Keyboard.Modifiers == ModifierKeys.None) && (e.Key == Key.Next) || (Keyboard.Modifiers == ModifierKeys.None) && (e.Key == Key.B))
                    {
                        DisCursNext();
                        return;
                    }
                    else if ((Keyboard.Modifiers == ModifierKeys.None) && (e.Key == (Key.Return)) || (Keyboard.Modifiers == ModifierKeys.None) && (e.Key == (Key.F)) || (Keyboard.Modifiers == ModifierKeys.None) && (e.Key == (Key.Clear)) || (Keyboard.Modifiers == ModifierKeys.None) && (e.Key == (Key.Space)))
                    {
                        // The cell index is row * width + column; with width 14 and the cursor at
                        // column 3, row 2, it is 31.
                        LeftMouseClicked(this.disCursY * X_tiles() + this.disCursX);
                        return;
                    }
                    else if ((Keyboard.Modifiers == ModifierKeys.None) && (e.Key == (Key.Delete)) || (Keyboard.Modifiers == ModifierKeys.None) && (e.Key == (Key.LeftShift)) || (Keyboard.Modifiers == ModifierKeys.None) && (e.Key == (Key.RightShift)))
                    {
                        GetHint_R();
                        return;
                    }
                    else if ((Keyboard.Modifiers == ModifierKeys.None) && (e.Key == (Key.N)) || (Keyboard.Modifiers == ModifierKeys.None) && (e.Key == (Key.Insert)))
                    {
                        RightMouseClicked(disCursY * X_tiles() + disCursX);
                        return;
                    }
                }

                // During the demo, any other key except Escape stops it.
                if (this.Terminate && !(Keyboard.Modifiers == ModifierKeys.None && e.Key == Key.Escape))
                {
                    StopDemoTimer();
                    this.Terminate = false;
                }
            }
        }

        /// <summary>
        /// Maps a board tile count to its grid: 84 is 14 × 6, 144 is 18 × 8, 288 is 24 × 12, 364 is
        /// 26 × 14 and 480 is 30 × 16. Any other count leaves both at 0.
        /// </summary>
        private void InitializeComp(int siz, bool newBrush)
        {
            int width = 0;
            int height = 0;

            switch (siz)
            {
                case 84:
                    height = 6;
                    width = 14;
                    break;
                case 144:
                    height = 8;
                    width = 18;
                    break;
                case 288:
                    height = 12;
                    width = 24;
                    break;
                case 364:
                    height = 14;
                    width = 26;
                    break;
                case 480:
                    height = 16;
                    width = 30;
                    break;
            }

            Initialize_Component(width, height, newBrush);
        }

        /// <summary>
        /// Sets the grid size, allocates one restore-timer slot per cell and resets their counter.
        /// With newBrush, the meshes are drawn and then the brush is created for the tile set. The
        /// models are then laid out and the keyboard cursor is placed at the middle cell, for
        /// example (7, 3) on a 14 × 6 board.
        /// </summary>
        private void Initialize_Component(int x, int y, bool newBrush)
        {
            nx = x;
            ny = y;
            myRestoreTimer = new Timer[nx * ny];
            myTimerCtr = 0;

            int tileSet = Shisen.Properties.Settings.Default.tileSet;

            if (newBrush)
            {
                DrawMeshes(tileSet, false);
            }

            if (newBrush)
            {
                CreateBrush(tileSet);
            }

            DrawSomeModels(nx, ny);
            DisCurs.x = nx / 2;
            DisCurs.y = ny / 2;
            MoveDisCurs(DisCurs.x, DisCurs.y, X_tiles());
        }
    }
}
