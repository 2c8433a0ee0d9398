using System;
using System.Media;
using System.Threading;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Shisen.Properties;

namespace Shisen
{
    /// <summary>
    /// The board model, the deal, the clock, the rules the menus rely on and undo/redo.
    /// </summary>
    public partial class MainWindow
    {
        public const int EMPTY = 0;

        /// <summary>
        /// The values of the gameMode setting.
        /// </summary>
        public enum GameMode { Normal = 1, Gravity = 2, FallGravity = 3, Attraction = 4 }

        // The board, row-major: cell y * X_tiles() + x.
        public BdPos[] field;
        int _x_tiles;
        int _y_tiles;
        public int mark_x = -1;
        public int mark_y = -1;
        public bool ChangeTile;
        public bool LoadGame;
        // Set while the demo plays.
        public bool Terminate;
        bool gravity_flag;
        bool fall_flag;
        bool attract_flag;
        int _delay;
        int _shuffle;
        // The seconds played in this game.
        public int Starttime;
        bool cheat;
        string status2Txt;

        // The 3D board: cube i is drawn by myCubes[i]; nx and ny are the size it was built for.
        TileCube[] myCubes;
        int nx;
        int ny;
        RedMarker firstMarker;
        int[] loadedTileForCubes;
        int[] loadedPlacementForCubes;
        int[] loadedZorderForCubes;
        int disCursX;
        int disCursY;
        POINT DisCurs;
        System.Drawing.Bitmap resourceBitmap;
        BitmapSource bi;
        SolidColorBrush myLeftBrush;
        SolidColorBrush myRightBrush;
        SolidColorBrush myBottomBrush;

        // Hints and the demo.
        int busy;
        int delay;
        Semaphore _hint;
        Link[] demoLink;
        Link[] demoLink2;
        int demoLinkCtr;
        int demoLinkCtr2;
        int pauseDemo;
        Timer idTimer2;
        Timer idTimer3;
        Timer[] myRestoreTimer;
        int myTimerCtr;
        Timer TouchHoldTimer;

        public static HighScore[] highscore = new HighScore[11];
        public static int HsCount;
        // Holds the clock while a dialog is open.
        public static bool PauseTimer;

        /// <summary>
        /// Demo() sets it, NewGame clears it and EndOfGame reads it; it is the DemoUsed setting,
        /// which a saved game keeps.
        /// </summary>
        public bool DemoUsed
        {
            get { return Settings.Default.DemoUsed; }
            set { Settings.Default.DemoUsed = value; }
        }

        public int X_tiles()
        {
            return _x_tiles;
        }

        public int Y_tiles()
        {
            return _y_tiles;
        }

        /// <summary>
        /// A cell off the board is EMPTY, so a path may run round the outside.
        /// </summary>
        public int GetField(int x, int y)
        {
            if (x < 0 || y < 0 || x >= X_tiles() || y >= Y_tiles())
                return EMPTY;
            return field[y * X_tiles() + x].t;
        }

        public int GetField(int i)
        {
            return field[i].t;
        }

        public void SetField(int x, int y, int value)
        {
            if (x < 0 || y < 0 || x >= X_tiles() || y >= Y_tiles())
                return;
            field[y * X_tiles() + x].t = value;
        }

        /// <summary>
        /// The cube (index into myCubes) that stands on the cell.
        /// </summary>
        public int GetOrdinal(int x, int y)
        {
            return field[y * X_tiles() + x].tileOrdinal;
        }

        public void SetFieldOrdinal(int x, int y, int ordinal)
        {
            field[y * X_tiles() + x].tileOrdinal = ordinal;
        }

        /// <summary>
        /// On a fresh deal cell i holds cube i.
        /// </summary>
        public void SetTileOrdinal(int i)
        {
            field[i].tileOrdinal = i;
        }

        public bool GravityFlag()
        {
            return gravity_flag;
        }

        public bool FallFlag()
        {
            return fall_flag;
        }

        public bool AttractFlag()
        {
            return attract_flag;
        }

        /// <summary>
        /// Takes the board size, the speed and the level from the settings and clears the mark.
        /// </summary>
        public void Board()
        {
            switch (Settings.Default.size)
            {
                case 1: _x_tiles = 14; _y_tiles = 6; break;
                case 3: _x_tiles = 24; _y_tiles = 12; break;
                case 4: _x_tiles = 26; _y_tiles = 14; break;
                case 5: _x_tiles = 30; _y_tiles = 16; break;
                default: _x_tiles = 18; _y_tiles = 8; break;
            }
            switch (Settings.Default.speed)
            {
                case 1: SetDelay(125); break;
                case 2: SetDelay(250); break;
                case 4: SetDelay(750); break;
                case 5: SetDelay(1000); break;
                default: SetDelay(500); break;
            }
            SetShuffle(Settings.Default.level);
            mark_x = -1;
            mark_y = -1;
        }

        /// <summary>
        /// Deals a new board: every kind four times (36 kinds, numbered from 1, repeated on the
        /// larger boards), shuffled by random swaps whose number grows with the level. The caller
        /// draws it.
        /// </summary>
        public void NewGame()
        {
            int n = X_tiles() * Y_tiles();
            Random random = new Random();
            SetShuffle(Settings.Default.level);
            do
            {
                for (int i = 0; i < n; i++)
                {
                    field[i].t = (i / 4) % 36 + 1;
                    field[i].m = 0;
                    SetTileOrdinal(i);
                }
                // Level 1 makes n / 4 swaps, level 2 n swaps and level 3 4 n swaps, so the easy
                // deal keeps many pairs side by side.
                for (int k = n * (1 << (2 * _shuffle)) / 16; k > 0; k--)
                {
                    int a = random.Next(n);
                    int b = random.Next(n);
                    int t = field[a].t;
                    field[a].t = field[b].t;
                    field[b].t = t;
                }
            } while (Settings.Default.unsovableGame && !Solvable(false));

            ClearSelection();
            ClearUndoRedo();
            DemoUsed = false;
            Starttime = 0;
            // The new game's clock runs, even after a win whose name dialog showed no table, and
            // it starts unpaused: the caller draws the new board, so the depths a pause saved for
            // the old one are never restored.
            PauseTimer = false;
            Paused = false;
            SetPauseStatus();
            if (idTimer3 != null)
                idTimer3.Dispose();
            idTimer3 = new Timer(Clock, null, 1000, 1000);
            status2Txt = null;
            SetStatus2Text2("");
            UpdateScore();
        }

        /// <summary>
        /// Ticks once a second on a thread-pool thread while the game is neither paused nor held
        /// by a dialog.
        /// </summary>
        private void Clock(object state)
        {
            if (PauseTimer || Paused)
                return;
            Starttime++;
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new myDelegate(UpdateScore));
        }

        /// <summary>
        /// Shows the time played and the tiles left in label1.
        /// </summary>
        public void UpdateScore()
        {
            int t = GetTimeForGame();
            label1.Text = string.Format(ShiNLS.GetString(92, ShiNLS.curLanguage), t / 3600, t / 60 % 60, t % 60, TilesLeft());
        }

        /// <summary>
        /// Plays the board out on the field alone with the current mode's rules, always taking the
        /// first pair GetHint_S finds, and tells whether it ends empty. The field, the mark and
        /// the history are left as they were.
        /// </summary>
        public bool Solvable(bool update)
        {
            BdPos[] saved = (BdPos[])field.Clone();
            int undoCount = _undo.count();
            int markX = mark_x;
            int markY = mark_y;

            Link link = new Link();
            while (GetHint_S(link))
            {
                SetField(link.x1, link.y1, EMPTY);
                SetField(link.x2, link.y2, EMPTY);
                if (GravityFlag() || FallFlag())
                    Gravity(link.x2, link.x1, false);
                if (FallFlag())
                    FallTile(true, false);
                if (AttractFlag())
                    Attraction(true);
            }
            bool solvable = TilesLeft() == 0;

            field = saved;
            while (_undo.count() > undoCount)
                _undo.take(_undo.count() - 1);
            mark_x = markX;
            mark_y = markY;
            return solvable;
        }

        /// <summary>
        /// A mode switch is refused while the demo plays, as a size change is.
        /// </summary>
        public bool Noway()
        {
            if (Terminate)
            {
                StopDemoTimer();
                MarkError();
                return true;
            }
            return false;
        }

        public void MarkError()
        {
            if (!Settings.Default.suppressBeep)
                SystemSounds.Beep.Play();
        }

        /// <summary>
        /// Clears every cell marked with value and takes its red square out of the scene.
        /// </summary>
        public void ClearMark(int value)
        {
            ClearMarks(false, value);
        }

        /// <summary>
        /// Clears every mark and its red square.
        /// </summary>
        public void ClearMark()
        {
            ClearMarks(true, 0);
        }

        private void ClearMarks(bool all, int value)
        {
            for (int i = 0; i < X_tiles() * Y_tiles(); i++)
            {
                if (all ? field[i].m != 0 : field[i].m == value)
                {
                    field[i].m = 0;
                    RemoveMarker(i);
                }
            }
        }

        /// <summary>
        /// Drops the selected tile and takes every red square out of the scene.
        /// </summary>
        private void ClearSelection()
        {
            mark_x = -1;
            mark_y = -1;
            while (firstMarker != null)
                RemoveMarker(firstMarker.ordinal);
        }

        /// <summary>
        /// Takes the marker of that cell out of the chain and out of the scene.
        /// </summary>
        private void RemoveMarker(int ordinal)
        {
            RedMarker previous = null;
            for (RedMarker marker = firstMarker; marker != null; previous = marker, marker = marker.next)
            {
                if (marker.ordinal != ordinal)
                    continue;
                // The demo's timer thread clears marks too; the scene is changed on the UI thread.
                Dispatcher.Invoke(() => allModels.Children.Remove(marker.group));
                if (previous == null)
                    firstMarker = marker.next;
                else
                    previous.next = marker.next;
                return;
            }
        }

        public bool CanUndo()
        {
            return _undo.count() > 0;
        }

        public bool CanRedo()
        {
            return _redo.count() > 0;
        }

        /// <summary>
        /// Takes back the newest move: a removed pair comes back (under gravity or fall with the
        /// tiles that fell onto its cells lifted again), a fallen tile goes back up, and a closed
        /// gap opens again. A pause ends and the selection is dropped first.
        /// </summary>
        public void DoUndo()
        {
            if (!CanUndo())
                return;
            EndPause();
            ClearSelection();
            Move m = _undo.take(_undo.count() - 1);
            if (m.tile == FROMTO)
            {
                MoveOneTile(m.x2, m.y2, m.x1, m.y1);
            }
            else if (m.tile == VATTRACT || m.tile == HATTRACT)
            {
                AttractLines(m, true);
            }
            else
            {
                if (GravityFlag() || FallFlag())
                {
                    UnGravity(m, true);
                }
                else
                {
                    SetFieldOrdinal(m.x1, m.y1, m.ord1);
                    myCubes[m.ord1].placement = m.y1 * X_tiles() + m.x1;
                    RestoreTile(m.y1 * X_tiles() + m.x1, m.ord1);
                    SetFieldOrdinal(m.x2, m.y2, m.ord2);
                    myCubes[m.ord2].placement = m.y2 * X_tiles() + m.x2;
                    RestoreTile(m.y2 * X_tiles() + m.x2, m.ord2);
                }
                SetField(m.x1, m.y1, m.tile);
                SetField(m.x2, m.y2, m.tile);
            }
            _redo.append(m);
            EnableMenu();
        }

        /// <summary>
        /// Plays the newest undone move again. A pause ends and the selection is dropped first.
        /// </summary>
        public void DoRedo()
        {
            if (!CanRedo())
                return;
            EndPause();
            ClearSelection();
            Move m = _redo.take(_redo.count() - 1);
            if (m.tile == FROMTO)
            {
                MoveOneTile(m.x1, m.y1, m.x2, m.y2);
            }
            else if (m.tile == VATTRACT || m.tile == HATTRACT)
            {
                AttractLines(m, false);
            }
            else
            {
                SetField(m.x1, m.y1, EMPTY);
                SetField(m.x2, m.y2, EMPTY);
                TileMadeMove(m.ord1, m.ord2);
                if (GravityFlag() || FallFlag())
                    Gravity(m.x1, m.x2, true);
            }
            _undo.append(m);
            EnableMenu();
        }

        /// <summary>
        /// Moves the tile on (fromX, fromY), if any, to the empty cell (toX, toY).
        /// </summary>
        private void MoveOneTile(int fromX, int fromY, int toX, int toY)
        {
            if (GetField(fromX, fromY) == EMPTY)
                return;
            SetField(toX, toY, GetField(fromX, fromY));
            MoveTile(toX, toY, GetOrdinal(fromX, fromY), X_tiles());
            SetFieldOrdinal(toX, toY, GetOrdinal(fromX, fromY));
            SetField(fromX, fromY, EMPTY);
        }

        /// <summary>
        /// Undoes (reopen) or redoes the closing of the gap a VATTRACT (row y1) or HATTRACT
        /// (column x1) move records. Attraction closed a gap in the first half of the board by
        /// moving the lines before it one on, and any other gap by moving the lines after it one
        /// back.
        /// </summary>
        private void AttractLines(Move m, bool reopen)
        {
            bool rows = m.tile == VATTRACT;
            int line = rows ? m.y1 : m.x1;
            int lines = rows ? Y_tiles() : X_tiles();
            int across = rows ? X_tiles() : Y_tiles();
            if (line < lines / 2)
            {
                if (reopen)
                    for (int k = 1; k <= line; k++)
                        MoveLine(rows, across, k, k - 1);
                else
                    for (int k = line - 1; k >= 0; k--)
                        MoveLine(rows, across, k, k + 1);
            }
            else
            {
                if (reopen)
                    for (int k = lines - 2; k >= line; k--)
                        MoveLine(rows, across, k, k + 1);
                else
                    for (int k = line + 1; k < lines; k++)
                        MoveLine(rows, across, k, k - 1);
            }
        }

        private void MoveLine(bool rows, int across, int from, int to)
        {
            for (int k = 0; k < across; k++)
            {
                if (rows)
                    MoveOneTile(k, from, k, to);
                else
                    MoveOneTile(from, k, to, k);
            }
        }

        /// <summary>
        /// Back to the deal, unpaused: every move is undone, the clock starts again from 0, and
        /// the demo's status text goes.
        /// </summary>
        public void RestartGame(bool show)
        {
            EndPause();
            while (CanUndo())
                DoUndo();
            ClearSelection();
            Starttime = 0;
            SetStatus2Text2("");
            UpdateScore();
            ShowBoard(show);
        }
    }
}
