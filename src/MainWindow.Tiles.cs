/*
 * Turns mouse and touch input on the 3D viewport into tile clicks, places tiles on the board grid,
 * and builds the tile faces from a tile-set bitmap. Button presses and touch taps hit-test the
 * viewport. Each tile's front face carries its index in myCubes as its name value, which HTResult
 * and RightHTResult parse; TileClick and RightTileClick then pass that tile's placement to
 * LeftMouseClicked or RightMouseClicked. A touch held for 700 ms becomes a right click: a
 * thread-pool timer hands the hit test back to the dispatcher. CreateBrush slices the chosen
 * bitmap into 45 face brushes and calls Reload when the tile height changes; ChangeTileSet applies
 * the brushes, and ShowBoard and Reload fly tiles to the grid positions from TilePos.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using System.IO.Compression;
using System.Threading;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Media;
using System.Windows.Controls;

namespace Shisen
{
    /// <summary>
    /// Hit testing, tile positions and markers, tile-set brushes, and showing the board.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Ends a touch begun in MyViewport_TouchDown. The release is either a tap or the end of a
        /// hold that has already produced a right click.
        /// </summary>
        private void MyViewport_TouchUp(object sender, TouchEventArgs e)
        {
            TouchPoint touchPos = e.GetTouchPoint(myViewport);
            PointHitTestParameters hitParams = new PointHitTestParameters(new System.Windows.Point(touchPos.Position.X, touchPos.Position.Y));

            // Disposing the hold timer stops it from firing later, so a release before 700 ms is
            // handled as a tap below.
            if (TouchHoldTimer != null) {TouchHoldTimer.Dispose(); }

            // When RightTouch has already run for this touch, the hold was used as a right click
            // and must not also select the tile.
            if (TouchHoldTimerFired)
            { return; }
            // A tap that the hold timer has not turned into a right click is a left click.
            VisualTreeHelper.HitTest(myViewport, null, HTResult, hitParams);
        }
        // if we don't get TouchUp before the timer expires, TouchHold will be called
        private void TouchHold(object obj)
        {            
            // The state object is the PointHitTestParameters that TouchDown gave the Timer. This
            // runs on a thread-pool thread, which may not touch the viewport, so the hit test is
            // posted to the window's dispatcher.
            PointHitTestParameters hp = (PointHitTestParameters)obj;
            try
            {
                // Any exception from posting is ignored, so a hold that cannot be posted gives no
                // click.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new touchDelegate(RightTouch), hp);
            }
            catch
            {                
            }
        }
        // RightTouch is invoked after the hold timer expires
        private void RightTouch(PointHitTestParameters pp)
        {
            // Runs on the UI thread. Setting the flag makes the coming TouchUp do nothing, so a
            // hold yields a right click and no left click.
            TouchHoldTimer.Dispose();
            TouchHoldTimerFired = true;
            VisualTreeHelper.HitTest(myViewport, null, RightHTResult, pp);
        }

        private void MyViewport_TouchDown(object sender, TouchEventArgs e)
        {
            TouchPoint touchPos = e.GetTouchPoint(myViewport);
            PointHitTestParameters hitParams = new PointHitTestParameters(new System.Windows.Point(touchPos.Position.X, touchPos.Position.Y));
            // The flag is reset for each new touch. The timer fires once after 700 ms (period
            // Infinite) and carries the hit point as its state; TouchUp disposes it if the finger
            // lifts first.
            TouchHoldTimerFired = false;
            TouchHoldTimer = new Timer(new TimerCallback(TouchHold), hitParams, 700, Timeout.Infinite);
            // Marking the touch handled keeps WPF from promoting it to a mouse press, which would
            // run a second hit test through MyViewport_MouseButtonDown.
            e.Handled = true;
        }

        public void MyViewport_MouseButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs args)
        {
            System.Windows.Point location2d = args.GetPosition(myViewport);
            Point3D location = new Point3D(location2d.X, location2d.Y, 0);

            PointHitTestParameters hitParams =
                new PointHitTestParameters(location2d);


            //Perform the hit test
            if (args.LeftButton == MouseButtonState.Pressed)
            {
                try
                {
                    VisualTreeHelper.HitTest(myViewport, null, HTResult, hitParams);
                    args.Handled = true;
                }
                catch 
                {
                    // An exception from the hit test, or from the click handling run inside it,
                    // ends in a beep unless the setting turns beeps off.
                    if (Properties.Settings.Default.suppressBeep == false) { SystemSounds.Beep.Play(); }
                }
            }
            if (args.RightButton == MouseButtonState.Pressed)
            {
                try
                {
                    VisualTreeHelper.HitTest(myViewport, null, RightHTResult, hitParams);
                    args.Handled = true;
                }
                catch 
                { 
                    if (Properties.Settings.Default.suppressBeep == false) { SystemSounds.Beep.Play(); }
                }
            }
        }

        /// <summary>
        /// Called by VisualTreeHelper.HitTest for each visual hit along the ray. Only mesh hits are
        /// used; the model's name value is the decimal index into myCubes written by ShowBoard.
        /// Returning Continue asks WPF to report hits behind this one too.
        /// </summary>
        public HitTestResultBehavior HTResult(System.Windows.Media.HitTestResult rawresult)
        {

            RayHitTestResult rayResult = rawresult as RayHitTestResult;

            if (rayResult != null)
            {

                RayMeshGeometry3DHitTestResult rayMeshResult =
                    rayResult as RayMeshGeometry3DHitTestResult;

                if (rayMeshResult != null)
                {

                    GeometryModel3D gm = rayMeshResult.ModelHit as GeometryModel3D;

                    // this will avoid error from clicking on side of tile
                    if (gm.GetValue(name).ToString().Contains("Side "))
                    {
                        if (Properties.Settings.Default.suppressBeep == false)
                        {
                        }
                    }
                    else
                    {
                        // A name that is not a number shows the exception text in a message box
                        // instead of ending the hit test.
                        try { TileClick(Convert.ToInt32(gm.GetValue(name).ToString())); }
                        catch (FormatException e) { MessageBox.Show(e.ToString()); }
                    }

                }

            }

            return HitTestResultBehavior.Continue;
        }

        /// <summary>
        /// Same path as HTResult, used for the right button and a long touch. Side faces are not
        /// filtered here: a name that does not parse throws inside the try and is ignored.
        /// </summary>
        public HitTestResultBehavior RightHTResult(System.Windows.Media.HitTestResult rawresult)
        {

            RayHitTestResult rayResult = rawresult as RayHitTestResult;

            if (rayResult != null)
            {

                RayMeshGeometry3DHitTestResult rayMeshResult =
                    rayResult as RayMeshGeometry3DHitTestResult;

                if (rayMeshResult != null)
                {

                    GeometryModel3D gm = rayMeshResult.ModelHit as GeometryModel3D;

                    try
                    {
                        RightTileClick(Convert.ToInt32(gm.GetValue(name).ToString()));
                    }
                    catch { }
                }

            }

            return HitTestResultBehavior.Continue;
        }

        /// <summary>
        /// Ordinal must index myCubes. Transform.Value is the current, animated matrix, so a tile
        /// still flying in has a non-zero OffsetZ and the click is dropped until it lands at Z = 0.
        /// The game logic gets the tile's placement, not its index in myCubes.
        /// </summary>
        void TileClick(int Ordinal)
        {            
            if (myCubes[Ordinal].group.Transform.Value.OffsetZ == 0) // not moving
                LeftMouseClicked(myCubes[Ordinal].placement);
        }

        /// <summary>
        /// Uses the same landing check as TileClick and passes the placement to the right-click
        /// handler.
        /// </summary>
        void RightTileClick(int Ordinal)
        {
            // indicate unavailable
            if (myCubes[Ordinal].group.Transform.Value.OffsetZ == 0) // not moving
                RightMouseClicked(myCubes[Ordinal].placement);
        }

        // Get the transformation for this tile
        public TranslateTransform3D TilePos(int ordinal)
        {
            // Ordinals run row by row: with nx = 4, ordinal 9 gives col 1, row 2.
            int col = ordinal % nx;
            int row = ordinal / nx;
            return TilePos(col, row);
        }

        /// <summary>
        /// Column centres are 2x + x/80 apart, a tile width plus a gap of x/80, starting from
        /// -(nx*x) + x so the board sits about X = 0. For nx = 4 and x = 1, col 0 is at -3 and col
        /// 3 at 3.0375. The border columns -1 and nx, outside the board, are pulled 0.7x toward it.
        /// The row argument is not used.
        /// </summary>
        double OffsetX(int col, int row){
            if (col == -1) { return (-(nx * x)) + x + col * ((2 * x) + (x / 80)) + (x * 0.7); }
            else if (col == nx) { return (-(nx * x)) + x + col * ((2 * x) + (x / 80)) - (x * 0.7); }
            else {return (-(nx * x)) + x + col * ((2 * x) + (x / 80));}          
        }

        /// <summary>
        /// Rows count downward from (ny*y) + y with the same pitch rule; row -1 above and row ny
        /// below are moved 0.7y toward the board. For ny = 8 and y = 0.434, row 0 is at 3.906 and
        /// row 1 at 3.906 - 0.873425 = 3.032575. The col argument is not used.
        /// </summary>
        double OffsetY(int col, int row){
            if (row == -1) { return (ny * y) + y - row * ((2 * y) + (y / 80)) - (y * 0.7); }
            else if (row == ny) { return (ny * y) + y - row * ((2 * y) + (y / 80)) + (y * 0.7); }
            else { return (ny * y) + y - row * ((2 * y) + (y / 80)); }
        }

        TranslateTransform3D TilePos(int col, int row)
        {
            // Z is 0 here, the depth TileClick treats as a landed tile.
            return new TranslateTransform3D(new Vector3D(OffsetX(col, row), OffsetY(col, row), 0));
        }

        /// <summary>
        /// Tints the tile's front face green by giving it a material with a green ambient colour
        /// over the same face brush. It then schedules RestoreTileColor for tile tn after twice
        /// GetDelay() milliseconds. The args parameter is not used.
        /// </summary>
        void OnFallColorTileInGreen(int tn, RoutedEventArgs args)
        {
            // Tile values start at 1 while brush indexes start at 0, so tile 1 uses brush[0].
            DiffuseMaterial dm = new DiffuseMaterial(brush[(myCubes[tn].tile) - 1]);
            dm.AmbientColor = Color.FromArgb(255, 0, 255, 0);
            myCubes[tn].side2.Material = dm;

            // Restore timers go into a ring in myRestoreTimer. The counter goes back to 0 once it
            // reaches nx*ny - 1, so slots 0 to nx*ny - 2 are used, and a reused slot loses its
            // older timer reference.
            if (myTimerCtr >= ((nx * ny) - 1))
            {
                myTimerCtr = 0;
            }
            // Holding the Timer in the array keeps it referenced until it fires. A period of 0
            // makes it fire once, and the tile number travels as the state object.
            myRestoreTimer[myTimerCtr++] = new Timer(new TimerCallback(RestoreTileColor), tn,
                GetDelay() * 2, 0);            
        }

        /// <summary>
        /// Runs on a timer thread. VerifyAccess throws when the calling thread does not own the
        /// material; the catch then posts UpdateColor to the dispatcher at Background priority. On
        /// the owning thread the colour is updated directly.
        /// </summary>
        void RestoreTileColor(object tn)
        {
            try 
            { 
                myCubes[(int)tn].side2.Material.VerifyAccess();
                UpdateColor((int)tn);
            }
            catch 
            {
                // Schedule the call on the thread that owns the visual.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new tileDelegate(UpdateColor), tn);

            }                                   
        }
        
        /// <summary>
        /// Builds a fresh material from the tile's brush with a white ambient colour, replacing the
        /// green one set by OnFallColorTileInGreen. Must run on the UI thread.
        /// </summary>
        void UpdateColor(int tn)
        {
            DiffuseMaterial dm = new DiffuseMaterial(brush[(myCubes[tn].tile) - 1]);
            dm.AmbientColor = Color.FromArgb(255, 255, 255, 255);
            myCubes[tn].side2.Material = dm;
        }       
        
        /// <summary>
        /// Markers form a chain headed by firstMarker. With no head, the marker for ordinal becomes
        /// the head. Choosing the head's ordinal again removes and disposes it, like a toggle. Any
        /// other ordinal, including one already marked further down the chain, gets a new marker
        /// model in the scene, added to the chain through Add. A, R, G and B go to OneMarker as the
        /// marker colour.
        /// </summary>
        public void SetSquareMarker(byte A, byte R, byte G, byte B, int ordinal)
        {
            if (firstMarker == null) 
            { 
                firstMarker = new RedMarker(ordinal);
                firstMarker.group = OneMarker(A, R, G, B, ordinal);
                allModels.Children.Add(firstMarker.group);
                return;
            }
            if (firstMarker.ordinal == ordinal) 
            {
                // A failed Remove is ignored so the marker is still disposed, and firstMarker
                // takes whatever Dispose returns.
                try {allModels.Children.Remove(firstMarker.group);} catch {}
                firstMarker=firstMarker.Dispose(firstMarker);                
                return;
            }
            RedMarker newMarker = new RedMarker(ordinal);
            newMarker.group = OneMarker(A, R, G, B, ordinal);
            allModels.Children.Add(newMarker.group);
            firstMarker.Add(newMarker);
        }

        /// <summary>
        /// ResetSquareMarker posts this to the dispatcher when removing a marker fails on the
        /// calling thread.
        /// </summary>
        void RemMarker(RedMarker Marker)
        {
            try { allModels.Children.Remove(Marker.group); } catch { }
            Marker = Marker.Dispose(Marker);
        }

        /// <summary>
        /// Removes Marker's model from the scene and disposes it, returning what Dispose gives so
        /// the caller can store it back; a null Marker returns null. If that throws on the calling
        /// thread, RemMarker runs on the UI thread at Send priority, Wait blocks until it finishes,
        /// and the original Marker is returned.
        /// </summary>
        public MainWindow.RedMarker ResetSquareMarker(RedMarker Marker, int ordinal)
        {
            if (Marker != null) 
            {
                try
                {
                    try { allModels.Children.Remove(Marker.group); }
                    catch { }
                    Marker = Marker.Dispose(Marker);
                    return Marker;
                }
                catch
                {
                    // Schedule the call on the thread that owns the visual.
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Send, new markerDelegate(RemMarker), Marker).Wait();
                    return Marker;
                }
            }
            else return null;
        }

        /// <summary>
        /// Frees the GDI bitmap handle that Bitmap.GetHbitmap creates; CreateBrush calls it once
        /// the image has been turned into a BitmapSource.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Loads the bitmap for tilesetOrdinal (the switch falls back to set 0's image for values
        /// outside 0 to 19), sets the tile height y, and cuts the bitmap into the 45 face brushes
        /// in brush. It then sets the side face materials, either from edge images or from per-set
        /// colours.
        /// </summary>
        public void CreateBrush(int tilesetOrdinal)
        {

            switch (tilesetOrdinal)
            {
                case 0:
                    resourceBitmap = Properties.Resources.B18_256W;
                    break;
                case 1:
                    resourceBitmap = Properties.Resources.B20_256W;
                    break;
                case 2:
                    resourceBitmap = Properties.Resources.CLAS3256;
                    break;
                case 3:
                    resourceBitmap = Properties.Resources.JADE256;
                    break;
                case 4:
                    resourceBitmap = Properties.Resources.MEDIE256;
                    break;
                case 5:
                    resourceBitmap = Properties.Resources.ORG1256;
                    break;
                case 6:
                    resourceBitmap = Properties.Resources.EASYS256;
                    break;
                case 7:
                    resourceBitmap = Properties.Resources.STAIN256;
                    break;
                case 8:
                    resourceBitmap = Properties.Resources.CLAS1256;
                    break;
                case 9:
                    resourceBitmap = Properties.Resources.PLAS256;
                    break;
                case 10:
                    resourceBitmap = Properties.Resources.IVORY256;
                    break;
                case 11:
                    resourceBitmap = Properties.Resources.BONE256;
                    break;
                case 12:
                    resourceBitmap = Properties.Resources.BAMBO256;
                    break;
                case 13:
                    resourceBitmap = Properties.Resources.WALTE256;
                    break;
                case 14:
                    resourceBitmap = Properties.Resources.CELUL256;
                    break;
                case 15:
                    resourceBitmap = Properties.Resources.clear256;
                    break;
                case 16:
                    resourceBitmap = Properties.Resources.ROADS256;
                    break;
                case 17:
                    resourceBitmap = Properties.Resources.SPARTATS;
                    break;
                case 18:
                    resourceBitmap = Properties.Resources.WINGDING;
                    break;
                case 19:
                    resourceBitmap = Properties.Resources.SUBGENIU;
                    break;
                default:
                    resourceBitmap = Properties.Resources.B18_256W;
                    break;
            }
            // Tile set 13 uses a taller tile, y = 0.7, and every other set uses 0.434. Reload runs
            // only when y actually changes, because it rebuilds the meshes and replays the game's
            // moves.
            if (tilesetOrdinal == 13)
            {
                if (y != 0.700000)
                {
                    y = 0.700000;
                    Reload(tilesetOrdinal);
                }
            }
            else if (y != 0.434)
            {
                y = 0.434;
                Reload(tilesetOrdinal);
            }
            // Width and height in pixels of one tile picture in this set's bitmap.
            int nxx = tileXarray[tilesetOrdinal];
            int nyy = tileYarray[tilesetOrdinal];

            // GetHbitmap creates a new GDI bitmap that the caller must free;
            // Imaging.CreateBitmapSourceFromHBitmap turns it into a WPF BitmapSource.
            IntPtr hBitmap = resourceBitmap.GetHbitmap();
            Int32Rect theRectangle = new Int32Rect(0, 0, resourceBitmap.Width, resourceBitmap.Height);
            bi = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, theRectangle, BitmapSizeOptions.FromEmptyOptions());
            // The bitmap source holds its own copy, so the GDI handle is freed at once.
            DeleteObject(hBitmap);

            // The bitmap holds 9 columns by 5 rows of tile pictures split by one-pixel lines:
            // column j starts at x = 1 + j*(nxx + 1) and row i at y = i*(nyy + 1). For nxx = 40,
            // column 2 starts at x = 83 and column 3 at x = 124.
            for (int j = 0; j < 9; j++)
            {
                for (int i = 0; i < 5; i++)
                {
                    int ppx = 1 + j + j * nxx;
                    int ppy = i + i * nyy;
                    CroppedBitmap myCBitmap = new CroppedBitmap();
                    myCBitmap.BeginInit();
                    myCBitmap.Source = bi;
                    myCBitmap.SourceRect = new System.Windows.Int32Rect(ppx, ppy, nxx, nyy);
                    myCBitmap.EndInit();
                    
                    ImageBrush tileBrush = new ImageBrush
                    {
                        ImageSource=myCBitmap
                    };
                    // Brushes are stored row by row, so row 1, column 2 goes to brush[11] and is
                    // drawn for tile value 12.
                    brush[(9 * i) + j] = tileBrush;
                }
            }

            ImageBrush brushLeft11 = new ImageBrush();
            ImageBrush brushBottom11 = new ImageBrush();
            ImageBrush brushTop11 = new ImageBrush();
            ImageBrush brushRight11 = new ImageBrush();

            // Opaque yellow, used for side1 in both image-based branches.
            SolidColorBrush sb3 = new SolidColorBrush(Color.FromArgb(255, 255, 255, 0)) { Opacity = 1.0 };
            // Sets 1, 10 and 11 use the leftSide11-style edge images, and sets 2, 7, 9 and 15 to
            // 19 the plain edge images. Every other ordinal gets solid colours from its TileLeft,
            // TileBottom and TileRight rows, read as alpha, red, green and blue; that branch
            // leaves side1 and side5 as they were.
            switch (tilesetOrdinal)
            {
                case 10:
                case 11:
                case 1: 
                    brushLeft11.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/leftSide11.png"));
                    brushBottom11.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/bottomSide11.png"));
                    brushTop11.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/topSide11.png"));
                    brushRight11.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/rightSide11.png"));
                    side1.Material = new DiffuseMaterial(sb3);

                    side2.Material = side2Material;
                    side3.Material = new DiffuseMaterial(brushBottom11);
                    side4.Material = new DiffuseMaterial(brushRight11);
                    side5.Material = new DiffuseMaterial(brushTop11);
                    side6.Material = new DiffuseMaterial(brushLeft11);
                    break;
                case 2:

                case 7:
                case 9: // scenic plastics
                case 15: // clear
                case 16:
                case 17:
                case 18:
                case 19:
                    brushLeft11.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/leftSide.png"));
                    brushBottom11.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/bottomSide.png"));
                    brushTop11.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/topSide.png"));
                    brushRight11.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/rightSide.png"));
                    side1.Material = new DiffuseMaterial(sb3);

                    side2.Material = side2Material;
                    side3.Material = new DiffuseMaterial(brushBottom11);
                    side4.Material = new DiffuseMaterial(brushRight11);
                    side5.Material = new DiffuseMaterial(brushTop11);
                    side6.Material = new DiffuseMaterial(brushLeft11);
                    break;

                default:

                    myLeftBrush = new SolidColorBrush(Color.FromArgb((byte)TileLeft[tilesetOrdinal, 0],
                        (byte)TileLeft[tilesetOrdinal, 1], (byte)TileLeft[tilesetOrdinal, 2], (byte)TileLeft[tilesetOrdinal, 3]));
                    myBottomBrush = new SolidColorBrush(Color.FromArgb((byte)TileBottom[tilesetOrdinal, 0],
                        (byte)TileBottom[tilesetOrdinal, 1], (byte)TileBottom[tilesetOrdinal, 2], (byte)TileBottom[tilesetOrdinal, 3]));
                    myRightBrush = new SolidColorBrush(Color.FromArgb((byte)TileRight[tilesetOrdinal, 0],
                        (byte)TileRight[tilesetOrdinal, 1], (byte)TileRight[tilesetOrdinal, 2], (byte)TileRight[tilesetOrdinal, 3]));
                    side3.Material = new DiffuseMaterial(myBottomBrush);
                    side4.Material = new DiffuseMaterial(myRightBrush);
                    side6.Material = new DiffuseMaterial(myLeftBrush);

                    side2.Material = side2Material;                    
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the tile meshes for a new tile height while keeping the game. It does nothing
        /// before myCubes exists. Otherwise it empties the redo list, undoes every move so all
        /// tiles are back, redraws, places each tile, then redoes the moves. The redo list is
        /// cleared first so that only the moves just undone are replayed.
        /// </summary>
        void Reload(int tilesetOrdinal)
        {
            if (myCubes == null) { return; }

            while (!(_redo.count() == 0))
               { _redo.removeFirst(); }
            while (CanUndo())
                { DoUndo(); }
            // Tile count from the board size; myCubes must have at least this many entries.
            int NXY = X_tiles() * Y_tiles();

            DrawMeshes(tilesetOrdinal, true);

                for (int i = 0; i < NXY; i++)
                {
                    // With 3D effects off, each tile is placed at its grid position at once, with
                    // no animation.
                    if (Properties.Settings.Default.suppress3D)
                    {
                        cube1TransformGroup = new Transform3DGroup();
                        TranslateTransform3D tt = TilePos(i);
                        cube1TransformGroup.Children.Add(tt);
                    }
                    else
                    {
                        // tile comes out of random place
                        TranslateTransform3D rand = GetRandomFrom(i);

                        // Each axis is animated by its own TranslateTransform3D, and the three are
                        // summed in one group. The tile moves from the random point to its
                        // placement's grid position in GetDelay() milliseconds. Translations add,
                        // so their order in the group does not matter.
                        DoubleAnimation daNewZ = new DoubleAnimation();
                        DoubleAnimation daNewx = new DoubleAnimation();
                        DoubleAnimation daNewy = new DoubleAnimation();

                        daNewx.From = rand.OffsetX;
                        daNewy.From = rand.OffsetY;
                        daNewZ.From = rand.OffsetZ;

                        daNewx.To = TilePos(myCubes[i].placement).OffsetX;
                        daNewy.To = TilePos(myCubes[i].placement).OffsetY;
                        daNewZ.To = TilePos(myCubes[i].placement).OffsetZ;

                        daNewZ.Duration = new Duration(
                           TimeSpan.FromMilliseconds(GetDelay ()));
                        TranslateTransform3D ttz = new TranslateTransform3D();
                        ttz.BeginAnimation(TranslateTransform3D.OffsetZProperty, daNewZ,
                            HandoffBehavior.Compose);

                        daNewx.Duration = new Duration(
                           TimeSpan.FromMilliseconds(GetDelay()));
                        TranslateTransform3D ttx = new TranslateTransform3D();
                        ttx.BeginAnimation(TranslateTransform3D.OffsetXProperty, daNewx,
                            HandoffBehavior.Compose);

                        daNewy.Duration = new Duration(
                           TimeSpan.FromMilliseconds(GetDelay()));
                        TranslateTransform3D tty = new TranslateTransform3D();
                        tty.BeginAnimation(TranslateTransform3D.OffsetYProperty, daNewy,
                            HandoffBehavior.Compose);

                        cube1TransformGroup = new Transform3DGroup();
                        cube1TransformGroup.Children.Add(ttz);
                        cube1TransformGroup.Children.Add(tty);
                        cube1TransformGroup.Children.Add(ttx);
                        myCubes[i].group.Transform = cube1TransformGroup;                   
                    }
                    myCubes[i].group.Transform = cube1TransformGroup;

                    // Every tile gets the shared face meshes just rebuilt by DrawMeshes.
                    myCubes[i].side2.Geometry = side2Plane;
                    myCubes[i].side3.Geometry = side3Plane;
                    myCubes[i].side4.Geometry = side4Plane;
                    myCubes[i].side5.Geometry = side5Plane;
                    myCubes[i].side6.Geometry = side6Plane;
                }
            // Replays the moves that the undo loop above put on the redo list.
            while (CanRedo())
            {
                DoRedo();
            }            
            // Refits the camera to the viewport, since the board's height changes with y.
            SetCameraFieldOfView(myViewport.ActualWidth, myViewport.ActualHeight);
        }

        /// <summary>
        /// Builds the brushes for tile set Ordinal, then gives each tile a front material from
        /// brush[tile - 1]. Each of its five faces is taken out of the tile's group and added
        /// again, so every face appears once in the group. Last, the cursor model gets a fresh
        /// magenta material at 0.4 opacity and is added back.
        /// </summary>
        public void ChangeTileSet(int Ordinal)
        {
            CreateBrush(Ordinal);

            // triggers new tile set

            int NXY = X_tiles() * Y_tiles();
            for (int i = 0; i < NXY; i++)
            {
                myCubes[i].side2.Material = new DiffuseMaterial(brush[(myCubes[i].tile) - 1]);
                try { (myCubes[i].group).Children.Remove(myCubes[i].side2); } catch { };
                (myCubes[i].group).Children.Add(myCubes[i].side2);

                try { (myCubes[i].group).Children.Remove(myCubes[i].side3); } catch { };
                (myCubes[i].group).Children.Add(myCubes[i].side3);

                try { (myCubes[i].group).Children.Remove(myCubes[i].side4); } catch { };
                (myCubes[i].group).Children.Add(myCubes[i].side4);

                try { (myCubes[i].group).Children.Remove(myCubes[i].side5); } catch { };
                (myCubes[i].group).Children.Add(myCubes[i].side5);

                try { (myCubes[i].group).Children.Remove(myCubes[i].side6); } catch { };
                (myCubes[i].group).Children.Add(myCubes[i].side6);
            }
            try { disCursModel.Children.Remove(disCurs); } catch { };
            SolidColorBrush disCursBrush = new SolidColorBrush(Color.FromArgb(255, 255, 0, 255));
            disCursBrush.Opacity = 0.4;
            disCursMaterial = new DiffuseMaterial(disCursBrush);
            disCurs.Material = disCursMaterial;
            disCursModel.Children.Add(disCurs);            
        }

        /// <summary>
        /// Lays out every tile and flies it in. When addPlacement is set or a move can be undone,
        /// each tile's placement is reset to its index and its tile value is read from GetField;
        /// the single | evaluates CanUndo even when addPlacement is true.
        /// </summary>
        public void ShowBoard(bool addPlacement)
        {
            DoubleAnimation daNewZ = new DoubleAnimation();
            DoubleAnimation daNewx = new DoubleAnimation();
            DoubleAnimation daNewy = new DoubleAnimation();
            int NXY = X_tiles() * Y_tiles();

            // put all tiles back up before finally moving to place
            for (int i = 0; i < NXY; i++)
            {
                if ((CanUndo()) | addPlacement)
                {
                    myCubes[i].placement = i;
                    myCubes[i].tile = GetField(i);
                }

                // The name value is the decimal index that HTResult and RightHTResult convert back
                // with Convert.ToInt32.
                myCubes[i].side2.SetValue(name, String.Format("{0}", i));

                myCubes[i].side2.Material = new DiffuseMaterial(brush[(myCubes[i].tile) - 1]);
                try { (myCubes[i].group).Children.Remove(myCubes[i].side2); }
                catch {}
                (myCubes[i].group).Children.Add(myCubes[i].side2);

                    // tile comes out of random place
                    TranslateTransform3D rand = GetRandomFrom(i);

                    // send tile to the selected place
                   
                   
                    daNewx.From = rand.OffsetX;
                    // The same three animation objects serve every tile; only their From and To
                    // values are reset before each BeginAnimation.
                    daNewy.From = rand.OffsetY;
                    daNewZ.From = rand.OffsetZ;

                    daNewx.To = TilePos(i).OffsetX;
                    daNewy.To = TilePos(i).OffsetY;
                    daNewZ.To = TilePos(i).OffsetZ;

                TranslateTransform3D newPos = TilePos(i);
                cube1TransformGroup = new Transform3DGroup();
                cube1TransformGroup.Children.Add(newPos);
                    myCubes[i].group.Transform = cube1TransformGroup;

                    // The Z start replaces the random one with TOONEAR, so every tile starts at
                    // the same depth and comes down to Z = 0, where TileClick accepts clicks.
                    daNewZ.From = TOONEAR;
                    daNewZ.Duration = new Duration(
                       TimeSpan.FromMilliseconds(GetDelay ()));
                    TranslateTransform3D ttz = new TranslateTransform3D();
                    ttz.BeginAnimation(TranslateTransform3D.OffsetZProperty, daNewZ,
                        HandoffBehavior.Compose);

                    daNewx.Duration = new Duration(
                       TimeSpan.FromMilliseconds(GetDelay()));
                    TranslateTransform3D ttx = new TranslateTransform3D();
                    ttx.BeginAnimation(TranslateTransform3D.OffsetXProperty, daNewx,
                        HandoffBehavior.Compose);

                    daNewy.Duration = new Duration(
                       TimeSpan.FromMilliseconds(GetDelay()));
                    TranslateTransform3D tty = new TranslateTransform3D();
                    tty.BeginAnimation(TranslateTransform3D.OffsetYProperty, daNewy,
                        HandoffBehavior.Compose);

                    // This animated group replaces the static one set just above; the three
                    // translations add up, so their order does not change the result.
                    cube1TransformGroup = new Transform3DGroup();
                    cube1TransformGroup.Children.Add(tty);
                    cube1TransformGroup.Children.Add(ttx);
                    cube1TransformGroup.Children.Add(ttz);
                    myCubes[i].group.Transform = cube1TransformGroup;

            }
        }

        /// <summary>
        /// Tears down the board and rebuilds it at xx by yy. It drops the marker chain head,
        /// removes every tile group, starts a new game, removes the lights and cursor, and clears
        /// the viewport and model collections. It then calls Initialize_Component with the new size
        /// and shows or hides the cursor by the mouseKeyboard setting.
        /// </summary>
        public void ChangeSize(int xx, int yy)
        {
            firstMarker = null;
            // Tile groups are found row by row with the current nx and ny, and a failed removal is
            // ignored.
            for (int j = 0; j < ny; j++)
            {
                for (int i = 0; i < nx; i++)
                {
                    try
                    {
                        allModels.Children.Remove(myCubes[(j * nx) + i].group);
                    }
                    catch { }
                }
            }
             NewGame();
             try { allModels.Children.Remove(myAmbLight); } catch { }
             try { allModels.Children.Remove(myDLight); } catch { }
             try { disCursModel.Children.Remove(disCurs); } catch { }
             try { allModels.Children.Remove(disCursModel); } catch { }
             try { myViewport.Children.Clear(); } catch { }
             try { allModels.Children.Clear(); } catch { }             

             // The false argument is passed as given; the scene is rebuilt here after everything
             // above was cleared.
             Initialize_Component(xx, yy, false) ;
             if (Properties.Settings.Default.mouseKeyboard)
             {
                 ShowDisCurs(true);
            }
             else
             {
                ShowDisCurs(false);
             }
        }
    }
}
