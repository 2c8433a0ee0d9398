using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using Shisen.Properties;

namespace Shisen
{
    /// <summary>
    /// The window surface: layout, menu and toolbar handlers, title, backgrounds, pause, zoom,
    /// and saving and loading a game.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Places the children InitializeComponent made: the menu on top, the toolbar row under
        /// it, the board, and the status line at the bottom. The zoom slider stands on the right
        /// edge and myCanvas on the left one; each shows while the mouse is on its hover strip.
        /// </summary>
        private void SetLayout()
        {
            panel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            panel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            panel.RowDefinitions.Add(new RowDefinition());
            panel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Width = 1000;
            Height = 700;

            System.Windows.Shapes.Rectangle[] buttons = { New, Undo, Redo, solvableStripButton, Hof, Load, Save, sizeplusStripButton, sizeminusStripButton, animatedStripButton, standardStripButton, gravityStripButton, fallStripButton, attractionStripButton, Hint };
            for (int i = 0; i < buttons.Length; i++)
            {
                Grid.SetRow(buttons[i], 1);
                buttons[i].Width = 24;
                buttons[i].Height = 24;
                buttons[i].HorizontalAlignment = HorizontalAlignment.Left;
                buttons[i].Margin = new Thickness(4 + 28 * i, 2, 0, 2);
                buttons[i].StrokeThickness = 2;
                buttons[i].Fill = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/Resources/" + buttons[i].Name + ".png")));
            }

            Grid.SetRow(myViewport, 2);
            zoom.Orientation = Orientation.Vertical;
            // The range moves the value into it; Zoom_Changed would save that over the user's
            // zoom before CheckMenuItem reads it back.
            zoom.ValueChanged -= Zoom_Changed;
            zoom.Minimum = 0.5;
            zoom.Maximum = 2;
            zoom.ValueChanged += Zoom_Changed;
            zoom.Margin = new Thickness(0, 8, 4, 8);
            zoom.HorizontalAlignment = HorizontalAlignment.Right;
            zoom.Visibility = Visibility.Hidden;
            zoom.MouseLeave += RightRect_MouseLeave;
            Grid.SetRow(zoom, 2);
            Panel.SetZIndex(zoom, 1);
            myCanvas.Width = 40;
            myCanvas.HorizontalAlignment = HorizontalAlignment.Left;
            myCanvas.Visibility = Visibility.Hidden;
            myCanvas.MouseLeave += LeftRect_MouseLeave;
            Grid.SetRow(myCanvas, 2);
            System.Windows.Shapes.Rectangle[] strips = { leftRect, rightRect };
            foreach (System.Windows.Shapes.Rectangle strip in strips)
            {
                Grid.SetRow(strip, 2);
                strip.Width = 12;
                strip.Fill = Brushes.Transparent;
            }
            leftRect.HorizontalAlignment = HorizontalAlignment.Left;
            rightRect.HorizontalAlignment = HorizontalAlignment.Right;

            TextBlock[] status = { label1, toolStripStatusLabel2, toolStripStatusLabel3 };
            HorizontalAlignment[] places = { HorizontalAlignment.Left, HorizontalAlignment.Center, HorizontalAlignment.Right };
            for (int i = 0; i < status.Length; i++)
            {
                Grid.SetRow(status[i], 3);
                status[i].HorizontalAlignment = places[i];
                status[i].Margin = new Thickness(6, 2, 6, 2);
            }
        }

        private static bool MouseWithin(FrameworkElement element)
        {
            Point p = Mouse.GetPosition(element);
            return p.X >= 0 && p.Y >= 0 && p.X < element.ActualWidth && p.Y < element.ActualHeight;
        }

        private void RightRect_MouseEnter(object sender, MouseEventArgs e)
        {
            zoom.Visibility = Visibility.Visible;
        }

        private void RightRect_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!MouseWithin(rightRect) && !MouseWithin(zoom))
                zoom.Visibility = Visibility.Hidden;
        }

        private void LeftRect_MouseEnter(object sender, MouseEventArgs e)
        {
            myCanvas.Visibility = Visibility.Visible;
        }

        private void LeftRect_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!MouseWithin(leftRect) && !MouseWithin(myCanvas))
                myCanvas.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Tile sets 0 to 19 in the order CheckMenuItem uses.
        /// </summary>
        private MenuItem[] TileSetItems()
        {
            return new MenuItem[] { A141, A142, A143, A144, A145, A146, A147, A148, A149, A1411, A1412, A1413, A1414, A1415, A1416, A1417, A1418, A1419, A1420, A1421 };
        }

        /// <summary>
        /// The items without a handler of their own, told apart by their Name: tile sets,
        /// languages, backgrounds, and the File and Game menus.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            MenuItem[] tileSets = TileSetItems();
            int tileSet = Array.IndexOf(tileSets, sender);
            if (tileSet >= 0)
            {
                foreach (MenuItem item in tileSets)
                {
                    item.IsChecked = false;
                }
                tileSets[tileSet].IsChecked = true;
                Settings.Default.tileSet = tileSet;
                Settings.Default.Save();
                ChangeTileSet(tileSet);
                return;
            }
            // The order of ShiNLS.languageList.
            MenuItem[] languages = { A151, A152, A153, A154, A155, A156, A157, A158, A159, A1510, A1511, A1512, A1513, A1514, A1515, A1516, A1517, A1518 };
            int language = Array.IndexOf(languages, sender);
            if (language >= 0)
            {
                SetMenuText(ShiNLS.languageList[language]);
                return;
            }
            switch (((MenuItem)sender).Name)
            {
                case "A111": LoadButton_Click(null, null); break;
                case "A112": SaveButton_Click(null, null); break;
                case "A113":
                    if (LoadBackgroundBitmapToolStripMenuItem_Click(null, null) == 0)
                        LoadedBackground();
                    break;
                case "A114": Close(); break;
                case "A121": NewButton_Click(null, null); break;
                case "A122": RestartGame(false); break;
                case "A123": UndoButton_Click(null, null); break;
                case "A124": RedoButton_Click(null, null); break;
                case "A125": PauseStripMenuItem_Click(null, null); break;
                case "A126": HintButton_Click(null, null); break;
                case "A127": GetHint_A(); break;
                case "A128": SolvableStripButton_Click(null, null); break;
                case "A129": HofButton_Click(null, null); break;
                case "A1211": Call_Help(); break;
                case "A1212":
                    StopDemoTimer();
                    Terminate = false;
                    break;
                case "A1213":
                    // One demo at a time: a second timer would play against the first.
                    if (Terminate)
                        MarkError();
                    else
                        Demo();
                    break;
                case "A1391": AsamaBackground(); break;
                case "A1392": LoadedBackground(); break;
                case "A1393": NoBackground(); break;
            }
        }

        public void X6ToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            // Selects size code 1, a 14 by 6 board, as the code 4 handler does.
            if (Terminate)
            {
                StopDemoTimer();
                MarkError();
            }
            else
            {
                if (Shisen.Properties.Settings.Default.size != 1)
                {
                    x8ToolStripMenuItem.IsChecked = false;
                    x12ToolStripMenuItem.IsChecked = false;
                    x14ToolStripMenuItem.IsChecked = false;
                    x16ToolStripMenuItem.IsChecked = false;
                    Shisen.Properties.Settings.Default.size = 1;
                    Shisen.Properties.Settings.Default.Save();
                    if (!LoadGame)
                    {
                        this.Cursor = System.Windows.Input.Cursors.Wait;
                        SetSize(14, 6, true);
                        ChangeSize(14, 6);
                        this.Cursor = System.Windows.Input.Cursors.Arrow;
                    }
                }
                x6ToolStripMenuItem.IsChecked = true;
                SetTitle(Shisen.Properties.Settings.Default.Language);
            }
        }

        public void X8ToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            // Selects size code 2, an 18 by 8 board.
            if (Terminate)
            {
                StopDemoTimer();
                MarkError();
            }
            else
            {
                if (Shisen.Properties.Settings.Default.size != 2)
                {
                    x6ToolStripMenuItem.IsChecked = false;
                    x12ToolStripMenuItem.IsChecked = false;
                    x14ToolStripMenuItem.IsChecked = false;
                    x16ToolStripMenuItem.IsChecked = false;
                    Shisen.Properties.Settings.Default.size = 2;
                    Shisen.Properties.Settings.Default.Save();
                    if (!LoadGame)
                    {
                        this.Cursor = System.Windows.Input.Cursors.Wait;
                        SetSize(18, 8, true);
                        ChangeSize(18, 8);
                        this.Cursor = System.Windows.Input.Cursors.Arrow;
                    }
                }
                x8ToolStripMenuItem.IsChecked = true;
                SetTitle(Shisen.Properties.Settings.Default.Language);
            }
        }

        public void X12ToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            // Selects size code 3, a 24 by 12 board.
            if (Terminate)
            {
                StopDemoTimer();
                MarkError();
            }
            else
            {
                if (Shisen.Properties.Settings.Default.size != 3)
                {
                    x6ToolStripMenuItem.IsChecked = false;
                    x8ToolStripMenuItem.IsChecked = false;
                    x14ToolStripMenuItem.IsChecked = false;
                    x16ToolStripMenuItem.IsChecked = false;
                    Shisen.Properties.Settings.Default.size = 3;
                    Shisen.Properties.Settings.Default.Save();
                    if (!LoadGame)
                    {
                        this.Cursor = System.Windows.Input.Cursors.Wait;
                        SetSize(24, 12, true);
                        ChangeSize(24, 12);
                        this.Cursor = System.Windows.Input.Cursors.Arrow;
                    }
                }
                x12ToolStripMenuItem.IsChecked = true;
                SetTitle(Shisen.Properties.Settings.Default.Language);
            }
        }

        /// <summary>
        /// Undo and redo, in the menu and on the toolbar, are enabled exactly when there is a move
        /// to take back or to play again.
        /// </summary>
        public void EnableMenu()
        {
            bool canUndo = CanUndo();
            bool canRedo = CanRedo();
            A123.IsEnabled = canUndo;
            Undo.IsEnabled = canUndo;
            Undo.Opacity = canUndo ? 1 : 0.4;
            A124.IsEnabled = canRedo;
            Redo.IsEnabled = canRedo;
            Redo.Opacity = canRedo ? 1 : 0.4;
        }

        private void NewButton_Click(object sender, MouseButtonEventArgs e)
        {
            // The running idTimer3 is disposed before a new game is dealt.
            this.idTimer3.Dispose();
            this.NewGame();
            this.ShowBoard(true);
        }

        private void UndoButton_Click(object sender, MouseButtonEventArgs e)
        {
            DoUndo();
        }

        private void RedoButton_Click(object sender, MouseButtonEventArgs e)
        {
            DoRedo();
        }

        private void SolvableStripButton_Click(object sender, MouseButtonEventArgs e)
        {
            if (this.Solvable(false))
            {
                solvableDlg dlg = new solvableDlg();
                dlg.ShowDialog();
            }
            else
            {
                NotsolvableDlg dlg = new NotsolvableDlg();
                dlg.ShowDialog();
            }
        }

        private void HofButton_Click(object sender, MouseButtonEventArgs e)
        {
            // High scores are reread into a fresh table of 11 entries before the dialog opens.
            highscore = new HighScore[11];
            HsCount = ReadHighScores();
            // The dialog holds the clock and only its OK button releases it; however it closes,
            // the clock is held as it was before.
            bool held = PauseTimer;
            HofDlg hofDlg = new HofDlg(highScoreFocusItem);
            hofDlg.ShowDialog();
            PauseTimer = held;
        }

        private void HintButton_Click(object sender, MouseButtonEventArgs e)
        {
            GetHint_R();
        }

        /// <summary>
        /// The next larger board, or a beep on the largest.
        /// </summary>
        private void SizeplusStripButton_Click(object sender, MouseButtonEventArgs e)
        {
            switch (Settings.Default.size)
            {
                case 1: X8ToolStripMenuItem_Click(null, null); break;
                case 2: X12ToolStripMenuItem_Click(null, null); break;
                case 3: X14ToolStripMenuItem_Click(null, null); break;
                case 4: X16ToolStripMenuItem_Click(null, null); break;
                default: MarkError(); break;
            }
        }

        /// <summary>
        /// The next smaller board, or a beep on the smallest.
        /// </summary>
        private void SizeminusStripButton_Click(object sender, MouseButtonEventArgs e)
        {
            switch (Settings.Default.size)
            {
                case 5: X14ToolStripMenuItem_Click(null, null); break;
                case 4: X12ToolStripMenuItem_Click(null, null); break;
                case 3: X8ToolStripMenuItem_Click(null, null); break;
                case 2: X6ToolStripMenuItem_Click(null, null); break;
                default: MarkError(); break;
            }
        }

        private void AnimatedStripButton_Click(object sender, MouseButtonEventArgs e)
        {
            AnimatedLinksToolStripMenuItem_Click(null, null);
        }

        private void StandardStripButton_Click(object sender, MouseButtonEventArgs e)
        {
            NormalToolStripMenuItem_Click(null, null);
        }

        private void GravityStripButton_Click(object sender, MouseButtonEventArgs e)
        {
            GravityToolStripMenuItem_Click(null, null);
        }

        private void FallStripButton_Click(object sender, MouseButtonEventArgs e)
        {
            FallModeToolStripMenuItem_Click(null, null);
        }

        private void AttractionStripButton_Click(object sender, MouseButtonEventArgs e)
        {
            AttractionModeToolStripMenuItem_Click(null, null);
        }

        /// <summary>
        /// A button that is on gets a frame.
        /// </summary>
        private static void SetButton(System.Windows.Shapes.Rectangle button, bool on)
        {
            button.Stroke = on ? Brushes.Red : null;
        }

        public void SetStdButton(bool on)
        {
            SetButton(standardStripButton, on);
        }

        public void SetGravButton(bool on)
        {
            SetButton(gravityStripButton, on);
        }

        public void SetFallButton(bool on)
        {
            SetButton(fallStripButton, on);
        }

        public void SetAttrButton(bool on)
        {
            SetButton(attractionStripButton, on);
        }

        public void SetAnimButton(bool on)
        {
            SetButton(animatedStripButton, on);
        }

        /// <summary>
        /// The program's name, the mode and the board size, in that language.
        /// </summary>
        public void SetTitle(string language)
        {
            int mode = Settings.Default.gameMode;
            if (mode < 1 || mode > 4)
                mode = 1;
            int size = Settings.Default.size;
            if (size < 1 || size > 5)
                size = 2;
            Title = ShiNLS.GetString(0, language) + " - " + ShiNLS.GetString(59 + mode, language) + " - " + ShiNLS.GetString(163 + size, language);
        }

        /// <summary>
        /// The built-in picture as the background; stores background choice 1.
        /// </summary>
        void AsamaBackground()
        {
            A1391.IsChecked = true;
            A1392.IsChecked = false;
            A1393.IsChecked = false;
            UseLoadedBmp = false;
            Settings.Default.backGround = 1;
            Settings.Default.Save();
            panel.Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/Resources/Asama.png")));
        }

        /// <summary>
        /// The player's own picture as the background, asked for when none is set; stores
        /// background choice 2. Cancelling the question leaves the background as it is.
        /// </summary>
        void LoadedBackground()
        {
            if (!File.Exists(Settings.Default.backGrounBitmap) && LoadBackgroundBitmapToolStripMenuItem_Click(null, null) != 0)
                return;
            A1391.IsChecked = false;
            A1392.IsChecked = true;
            A1393.IsChecked = false;
            UseLoadedBmp = true;
            Settings.Default.backGround = 2;
            Settings.Default.Save();
            panel.Background = new ImageBrush(new BitmapImage(new Uri(Settings.Default.backGrounBitmap)));
        }

        /// <summary>
        /// Ctrl+P and the Pause key: the tiles hide and the clock stops until the next call.
        /// </summary>
        void PauseStripMenuItem_Click(object sender, EventArgs e)
        {
            Paused = !Paused;
            if (Paused)
                HideTiles();
            else
                ShowTiles();
            SetPauseStatus();
        }

        /// <summary>
        /// A take, an undo, a redo, a restart, a load and a save first end a pause as the Pause
        /// key does, so ShowTiles puts back the depths HideTiles saved for this same board.
        /// </summary>
        void EndPause()
        {
            if (Paused)
                PauseStripMenuItem_Click(null, null);
        }

        /// <summary>
        /// The status line shows text 34 while the game is paused, and text 0 otherwise.
        /// </summary>
        void SetPauseStatus()
        {
            string text = ShiNLS.GetString(Paused ? 34 : 0, ShiNLS.curLanguage);
            toolStripStatusLabel3.Text = text;
            toolStripStatusLabel3.ToolTip = text;
        }

        void Zoom_Changed(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Settings.Default.zoomValue = zoom.Value;
            Settings.Default.Save();
            SetCameraFieldOfView(myViewport.ActualWidth, myViewport.ActualHeight);
        }

        void MyViewportChange(object sender, SizeChangedEventArgs e)
        {
            SetCameraFieldOfView(e.NewSize.Width, e.NewSize.Height);
        }

        /// <summary>
        /// Fits the nx by ny board with its outer ring of path cells into a viewport of that size,
        /// widened by the zoom slider's value. Nothing is fitted before the viewport has a size.
        /// </summary>
        public void SetCameraFieldOfView(double width, double height)
        {
            if (width <= 0 || height <= 0)
                return;
            double boardWidth = (nx + 2) * (2 * x + x / 80);
            double boardHeight = (ny + 2) * (2 * y + y / 80);
            double seen = Math.Max(boardWidth, boardHeight * width / height) / zoom.Value;
            myOCamera.Width = seen;
            myPCamera.FieldOfView = 2 * Math.Atan(seen / 2 / myPCamera.Position.Z) * 180 / Math.PI;
        }

        private void SaveButton_Click(object sender, MouseButtonEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog
            {
                Filter = ShiNLS.GetString(105, ShiNLS.curLanguage) + "|*.shi",
                Title = ShiNLS.GetString(13, ShiNLS.curLanguage)
            };
            if (dlg.ShowDialog() == true)
            {
                using (BinaryWriter bw = new BinaryWriter(File.Create(dlg.FileName)))
                {
                    SaveBoard(bw);
                }
            }
        }

        private void LoadButton_Click(object sender, MouseButtonEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog
            {
                Filter = ShiNLS.GetString(105, ShiNLS.curLanguage) + "|*.shi",
                Title = ShiNLS.GetString(12, ShiNLS.curLanguage)
            };
            if (dlg.ShowDialog() != true)
                return;
            using (BinaryReader br = new BinaryReader(File.OpenRead(dlg.FileName)))
            {
                if (LoadBoard(br) == 2)
                {
                    MarkError();
                    MessageBox.Show(this, ShiNLS.GetString(104, ShiNLS.curLanguage), ShiNLS.GetString(0, ShiNLS.curLanguage));
                }
            }
        }

        private void LicenseItem_Click(object sender, RoutedEventArgs e)
        {
            SmallDlg.ShowText(ShiNLS.GetString(196, ShiNLS.curLanguage), ShiNLS.GetString(114, ShiNLS.curLanguage));
        }

        private void AboutItem_Click_1(object sender, RoutedEventArgs e)
        {
            AboutBox aboutBox = new AboutBox(this);
            aboutBox.ShowDialog();
        }

        /// <summary>
        /// How to play, and the keys.
        /// </summary>
        public void Call_Help()
        {
            SmallDlg.ShowText(ShiNLS.GetStringHead(155, ShiNLS.curLanguage), ShiNLS.GetString(115, ShiNLS.curLanguage));
        }
    }
}
