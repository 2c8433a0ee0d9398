/*
 * Keeps the 3D scene parts of the main window and moves a translucent magenta keyboard cursor over
 * the tile grid. It hides the tiles and brings them back by changing their depth, runs the
 * first-start language detection, and fills every menu and toolbar text from ShiNLS in the chosen
 * language. The constructor runs these in a fixed order: window setup and touch hookup, FirstRun,
 * SetMenus, CreateBrush, SetTitle, Board, SetSize, and last Show_Board, which builds the grid and
 * shows or hides the cursor. The cursor methods check their bounds against X_tiles() and Y_tiles()
 * and then go through MoveDisCurs, which finds each cell by the row-major index row * width +
 * column. HideTiles stores each cube's depth in loadedZorderForCubes, and ShowTiles reads those
 * depths back, so HideTiles must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using Shisen.Properties;

namespace Shisen
{
/// <summary>
/// The scene fields, the keyboard cursor, the constructor and the menu texts.
/// </summary>
public partial class MainWindow : Window
{
///////////////////////////////////////////////////////////////////
  #region Options
    public int VATTRACT = -4;		// value for compress
    public int HATTRACT = -5;
    public int FROMTO = -3;		// Marker for selected cube incl. link path
    public int GREEN   = 254;		// Marker for a solved cube
    public int TOOFAR   = -45;
    /// <summary>
    /// Depth given to the cursor by ShowDisCurs(false) and to every tile by HideTiles; depth 0 is
    /// where ShowDisCurs(true) puts the cursor.
    /// </summary>
    public int TOONEAR = 25;

		/// <summary>
		/// Reads the animatedLinks setting on every access, so changing the setting changes the
		/// image path from then on without a restart: true gives the green link image, false the
		/// red one.
		/// </summary>
		public string MyBitmap
		{
			get
			{
				string bitmap = "";
				if (Shisen.Properties.Settings.Default.animatedLinks == true)
				{
					bitmap = "Resources/GreenLink60.png";
				}
				else
				{
					bitmap = "Resources/Redlink60.png";
				}
				return (bitmap);
			}
		}

    BList _undo = new BList();
    BList _redo = new BList();

    /// <summary>
    /// One model, mesh and material per cube face; disCurs, disCursPlane and disCursMaterial belong
    /// to the separate cursor model.
    /// </summary>
    private GeometryModel3D side1 = new GeometryModel3D();
    private GeometryModel3D side2 = new GeometryModel3D();
    private GeometryModel3D side3 = new GeometryModel3D();
    private GeometryModel3D side4 = new GeometryModel3D();
    private GeometryModel3D side5 = new GeometryModel3D();
    private GeometryModel3D side6 = new GeometryModel3D();
    private GeometryModel3D disCurs = new GeometryModel3D();

    private PerspectiveCamera myPCamera = new PerspectiveCamera();
    private OrthographicCamera myOCamera = new OrthographicCamera();
    private DirectionalLight myDLight = new DirectionalLight();
    private AmbientLight myAmbLight = new AmbientLight();
    /// <summary>
    /// MoveDisCurs replaces this group on every move and sets it as the cursor model's transform.
    /// </summary>
    private Transform3DGroup cube1TransformGroup = new Transform3DGroup();
    private Model3DGroup allModels = new Model3DGroup();
    private Model3DGroup cubeModel_1 = new Model3DGroup();
    private Model3DGroup disCursModel = new Model3DGroup();
    private MeshGeometry3D side1Plane = new MeshGeometry3D();
    private MeshGeometry3D side2Plane = new MeshGeometry3D();
    private MeshGeometry3D side3Plane = new MeshGeometry3D();
    private MeshGeometry3D side4Plane = new MeshGeometry3D();
    private MeshGeometry3D side5Plane = new MeshGeometry3D();
    private MeshGeometry3D side6Plane = new MeshGeometry3D();
    private MeshGeometry3D disCursPlane = new MeshGeometry3D();
    private DiffuseMaterial side1Material = new DiffuseMaterial();
    private DiffuseMaterial side2Material = new DiffuseMaterial();
    private DiffuseMaterial side3Material = new DiffuseMaterial();
    private DiffuseMaterial side4Material = new DiffuseMaterial();
    private DiffuseMaterial side5Material = new DiffuseMaterial();
    private DiffuseMaterial side6Material = new DiffuseMaterial();
    private DiffuseMaterial disCursMaterial = new DiffuseMaterial();
    /// <summary>
    /// Fixed at 45 slots, so any index from 45 up throws.
    /// </summary>
    public ImageBrush[] brush = new ImageBrush[45];
// faces

    // center of cube xyz = 0.0
    // cube size
    public double x = 0.31;
    public double y = 0.434;
    public double z = 0.25;    // z = tile depth
    DependencyProperty name = DependencyProperty.Register(
                    "Name", typeof(string),
                    typeof(GeometryModel3D),
                    new PropertyMetadata("(Noname)"));
    public ImageBrush BkimageBrush = new ImageBrush();
    #endregion

    /// <summary>
    /// Stores the target cell, gives the cursor a new 40% opaque magenta material and animates it
    /// from its current x/y offset to the cell's TilePos. nx is the row width, so on a 16-wide
    /// board the cell (3, 2) is index 2 * 16 + 3 = 35.
    /// </summary>
    public void MoveDisCurs(int newX, int newY, int nx) {
			disCursX = newX;
			disCursY = newY;
			SolidColorBrush disCursBrush2 = new SolidColorBrush(Color.FromArgb(255, 255, 0, 255));
			disCursBrush2.Opacity = 0.4;
			try
			{
				// Taking disCurs out before adding it again keeps the child list from holding the
				// cursor twice; the empty catch covers the case where it is not yet a child.
				this.disCursModel.Children.Remove(this.disCurs);
			}
			catch (Exception)
			{
			}

			disCursMaterial = new DiffuseMaterial(disCursBrush2);
			disCurs.Material = disCursMaterial;
			this.disCursModel.Children.Add(this.disCurs);
/////////////////////////////////////////////////
			double oldX = this.disCursModel.Transform.Value.OffsetX;
			double oldY = this.disCursModel.Transform.Value.OffsetY;
			// make animated transform
			DoubleAnimation animOldX = new DoubleAnimation
			{
				From= oldX,
				To = TilePos(newY * nx + newX).OffsetX,
				// one tile move should take about one th of 
				// a second
				Duration = TimeSpan.FromMilliseconds(GetDelay() / 3)
			};
			// Each animation drives one property of its own TranslateTransform3D. The group adds
			// the two offsets, and each transform is 0 on the other axis, so the sum is the target
			// (x, y).
			TranslateTransform3D translateTransformX = new TranslateTransform3D();
			translateTransformX.BeginAnimation(TranslateTransform3D.OffsetXProperty, animOldX);

			DoubleAnimation animOldY = new DoubleAnimation
			{
				From = oldY,
				To = TilePos(newY * nx + newX).OffsetY,
				// one tile move should take about one th of 
				// a second
				Duration = TimeSpan.FromMilliseconds(GetDelay()/3)
			};
			TranslateTransform3D translateTransformY = new TranslateTransform3D();
			translateTransformY.BeginAnimation(TranslateTransform3D.OffsetYProperty, animOldY);

			// Sets the field, not a local. The new group has no z offset, so after a move the
			// cursor sits at depth 0 whatever ShowDisCurs set before.
			this.cube1TransformGroup = new Transform3DGroup();
			this.cube1TransformGroup.Children.Add(translateTransformX);
			this.cube1TransformGroup.Children.Add(translateTransformY);
			this.disCursModel.Transform = this.cube1TransformGroup;
		}

		/// <summary>
		/// Left, Right, Up and Down share one pattern: move one cell if the edge is not reached, or
		/// else beep unless suppressBeep is set. The right and bottom edges are X_tiles() - 1 and
		/// Y_tiles() - 1.
		/// </summary>
		private void DisCursLeft()
		{
			if (disCursX > 0)
			{
				MoveDisCurs(disCursX - 1, disCursY, X_tiles());
			}
			else
			{
				// play Beep sound
				if (!Shisen.Properties.Settings.Default.suppressBeep)
				{
					System.Media.SystemSounds.Beep.Play();
				}
			}
		}

		private void DisCursRight()
		{
			if (disCursX < X_tiles() - 1)
			{
				MoveDisCurs(disCursX + 1, disCursY, X_tiles());
			}
			else
			{
				// play Beep sound
				if (!Shisen.Properties.Settings.Default.suppressBeep)
				{
					System.Media.SystemSounds.Beep.Play();
				}
			}
		}

		private void DisCursUp()
		{
			if (disCursY > 0)
			{
				MoveDisCurs(disCursX, disCursY - 1, X_tiles());
			}
			else
			{
				// play Beep sound
				if (!Shisen.Properties.Settings.Default.suppressBeep)
				{
					System.Media.SystemSounds.Beep.Play();
				}
			}
		}
		private void DisCursDown()
		{
			if (disCursY < Y_tiles() - 1)
			{
				MoveDisCurs(disCursX, disCursY + 1, X_tiles());
			}
			else
			{
				// play Beep sound
				if (!Shisen.Properties.Settings.Default.suppressBeep)
				{
					System.Media.SystemSounds.Beep.Play();
				}
			}
		}

		/// <summary>
		/// Home moves one step up and to the left. If only one of the two is possible, it takes
		/// that step alone. It beeps only when the cursor is already in the top-left corner.
		/// </summary>
		private void DisCursHome()
		{
			bool horizontal = true;
			bool vertical = true;

			if (disCursX > 0)
			{ horizontal = true; }
			else
			{ horizontal = false; }
			if (disCursY > 0)
			{ vertical = true; }
			else
			{ vertical = false; }
			if (vertical && horizontal)
			{ MoveDisCurs(disCursX - 1, disCursY - 1, X_tiles()); }
			else
			{
				if (vertical)
				{ MoveDisCurs(disCursX, disCursY - 1, X_tiles()); }
				else
				{
					if (horizontal)
					{ MoveDisCurs(disCursX - 1, disCursY, X_tiles()); }
					else
					{
						// play Beep sound
						if (!Shisen.Properties.Settings.Default.suppressBeep)
						{
							System.Media.SystemSounds.Beep.Play();
						}
					}
				}
			}
		}

		/// <summary>
		/// Moves one step down and to the left. If only one of the two is possible it takes that
		/// step alone, so on an 8-row board (0, 5) goes to (0, 6). It beeps only in the bottom-left
		/// corner.
		/// </summary>
		private void DisCursEnd()
		{
			bool horizontal = true;
			bool vertical = true;

			if (disCursX > 0)
			{ horizontal = true; }
			else
			{ horizontal = false; }
			if (disCursY < Y_tiles() - 1)
			{ vertical = true; }
			else
			{ vertical = false; }
			if (vertical && horizontal)
			{ MoveDisCurs(disCursX - 1, disCursY + 1, X_tiles()); }
			else
			{
				if (vertical)
				{ MoveDisCurs(disCursX, disCursY + 1, X_tiles()); }
				else
				{
					if (horizontal)
					{ MoveDisCurs(disCursX - 1, disCursY, X_tiles()); }
					else
					{
						// play Beep sound
						if (!Shisen.Properties.Settings.Default.suppressBeep)
						{
							System.Media.SystemSounds.Beep.Play();
						}
					}
				}
			}
		}

		/// <summary>
		/// Moves one step up and to the right, with the same fallback to a single step; it beeps
		/// only in the top-right corner.
		/// </summary>
		private void DisCursPageUp()
		{
			bool horizontal = true;
			bool vertical = true;

			if (disCursX < X_tiles() - 1)
			{ horizontal = true; }
			else
			{ horizontal = false; }
			if (disCursY > 0)
			{ vertical = true; }
			else
			{ vertical = false; }
			if (vertical && horizontal)
			{ MoveDisCurs(disCursX + 1, disCursY - 1, X_tiles()); }
			else
			{
				if (vertical)
				{ MoveDisCurs(disCursX, disCursY - 1, X_tiles()); }
				else
				{
					if (horizontal)
					{ MoveDisCurs(disCursX + 1, disCursY, X_tiles()); }
					else
					{
						// play Beep sound
						if (!Shisen.Properties.Settings.Default.suppressBeep)
						{
							System.Media.SystemSounds.Beep.Play();
						}
					}
				}
			}
		}

		/// <summary>
		/// Moves one step down and to the right, with the same fallback to a single step; it beeps
		/// only in the bottom-right corner.
		/// </summary>
		private void DisCursNext()
		{
			bool horizontal = true;
			bool vertical = true;

			if (disCursX < X_tiles() - 1)
			{ horizontal = true; }
			else
			{ horizontal = false; }
			if (disCursY < Y_tiles() - 1)
			{ vertical = true; }
			else
			{ vertical = false; }
			if (vertical && horizontal)
			{ MoveDisCurs(disCursX + 1, disCursY + 1, X_tiles()); }
			else
			{
				if (vertical)
				{ MoveDisCurs(disCursX, disCursY + 1, X_tiles()); }
				else
				{
					if (horizontal)
					{ MoveDisCurs(disCursX + 1, disCursY, X_tiles()); }
					else
					{
						// play Beep sound
						if (!Shisen.Properties.Settings.Default.suppressBeep)
						{
							System.Media.SystemSounds.Beep.Play();
						}
					}
				}
			}
		}
		/// <summary>
		/// Puts the cursor straight on its cell with no animation: depth 0 when shown and TOONEAR
		/// when hidden. For example, cursor (3, 2) on a 16-wide board uses TilePos(35).
		/// </summary>
		public void ShowDisCurs(bool show)
		{
			TranslateTransform3D translateTransformDisCurs = TilePos(( disCursY * X_tiles()) + disCursX );
			double depth = (show) ? 0 : TOONEAR;
			TranslateTransform3D translations = new TranslateTransform3D(new Vector3D(translateTransformDisCurs.OffsetX, translateTransformDisCurs.OffsetY, depth));
			// A local that shadows the field of the same name, so the field MoveDisCurs uses stays
			// as it was.
			Transform3DGroup cube1TransformGroup = new Transform3DGroup();
			cube1TransformGroup.Children.Add(translations);
			this.disCursModel.Transform = cube1TransformGroup;
		}
		public void HideTiles()
		{
			int NXY = X_tiles()*Y_tiles();

			// A new array on each call, sized to the current board, so ShowTiles has to run with
			// the same board size.
			loadedZorderForCubes = new int[NXY];
			for (int loop = 0; loop < NXY; loop++)
			{
				if (myCubes[loop].group.Transform.Value.OffsetZ == 0)
				{ loadedZorderForCubes[loop] = 0; }
				else
				{ loadedZorderForCubes[loop] = (int)(myCubes[loop].group.Transform.Value.OffsetZ); }
				// Keeps each tile's x and y and sets only its depth to TOONEAR. Calling HideTiles
				// twice before ShowTiles would store TOONEAR as the saved depth.
				TranslateTransform3D translations = new TranslateTransform3D(new Vector3D(myCubes[loop].group.Transform.Value.OffsetX, myCubes[loop].group.Transform.Value.OffsetY, TOONEAR));
				myCubes[loop].group.Transform = translations;
			}
		}

		/// <summary>
		/// Puts back the depths HideTiles saved. The array must exist and hold at least X_tiles() *
		/// Y_tiles() entries, or indexing fails.
		/// </summary>
		public void ShowTiles()
		{
			for (int loop = 0; loop < (X_tiles() * Y_tiles()); loop++)
			{
				double depth = loadedZorderForCubes[loop];
				TranslateTransform3D translations = new TranslateTransform3D(new Vector3D(myCubes[loop].group.Transform.Value.OffsetX, myCubes[loop].group.Transform.Value.OffsetY, depth));
				myCubes[loop].group.Transform = translations;
			}
		}

    public MainWindow()
    {
        InitializeComponent();
        // Lets the viewport take keyboard focus, so it can receive the cursor keys.
        myViewport.Focusable = true;

				myViewport.TouchDown += new EventHandler<TouchEventArgs>(MyViewport_TouchDown);
				// Runs before SetMenus, so the argument read on the next line is the language
				// FirstRun may just have saved.
				FirstRun();
			SetMenus(Shisen.Properties.Settings.Default.Language);
			CreateBrush(Shisen.Properties.Settings.Default.tileSet);
			SetTitle(ShiNLS.curLanguage);
      ChangeTile = false;   
      Board();    
      SetSize(X_tiles(), Y_tiles(), true);
        Show_Board();
    }

		/// <summary>
		/// The mouseKeyboard setting decides whether the cursor starts at depth 0 or at TOONEAR;
		/// the return value is always 0.
		/// </summary>
		private int Show_Board()
		{
			Initialize_Component(X_tiles(), Y_tiles(), true);
			if (Shisen.Properties.Settings.Default.mouseKeyboard )
			{
				this.ShowDisCurs(true);
			}
			else
			{
				this.ShowDisCurs(false);
			}
			return 0;
		}

		/// <summary>
		/// Works only while the firstRun setting is true, and clears and saves that flag at the
		/// end, so detection happens once. If no list entry matches, the saved Language setting
		/// stays as it was.
		/// </summary>
		private void FirstRun()
		{
			if (Shisen.Properties.Settings.Default.firstRun)
			{
				string localLanguage;
				System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
				// Takes the first two letters of the culture name in upper case, so "zh-CN" gives
				// "ZH", which the next lines map to "CN". A culture name shorter than two
				// characters, such as the invariant culture's, makes Substring throw.
				localLanguage = culture.Name.ToUpper().Substring(0, 2);

				if (localLanguage == "NO")
				{
					localLanguage = "NB";
				}
				if (localLanguage == "ZH")
				{
					localLanguage = "CN";
				}
				for (int loop = 0; loop < ShiNLS.numberOfLanguages; loop++)
				{
					// The match is case-sensitive and checks the whole culture name, the region
					// part included. So "de-DE" matches "DE" and "nb-NO" matches "NO". The prefix
					// above matches too, so "fr-CA" gives "FR". If more than one entry matches,
					// the last one in languageList wins.
					if (culture.Name.Contains(ShiNLS.languageList[loop]) || localLanguage == ShiNLS.languageList[loop])
					{
						localLanguage = ShiNLS.languageList[loop];
						ShiNLS.curLanguage = ShiNLS.languageList[loop];
						// Only a language that differs from the saved one is written to the
						// settings.
						if (ShiNLS.curLanguage != Shisen.Properties.Settings.Default.Language)
						{
							Shisen.Properties.Settings.Default.Language = localLanguage;
							ShiNLS.curLanguage = localLanguage;
						}
					}
				}
				Shisen.Properties.Settings.Default.firstRun = false;
				Shisen.Properties.Settings.Default.Save();
			}
		}

		/// <summary>
		/// A backGround setting outside 1 to 3 leaves the background as it is; CheckMenuItem runs
		/// after the background choice in every case.
		/// </summary>
		private void SetMenus(string Language)
		{
			SetMenuText(Language);
			if (Shisen.Properties.Settings.Default.backGround == 1)
			{ AsamaBackground(); }
			if (Shisen.Properties.Settings.Default.backGround == 2)
			{ LoadedBackground(); }
			if (Shisen.Properties.Settings.Default.backGround == 3)
			{ NoBackground(); }
			CheckMenuItem();
		}

		/// <summary>
		/// Saves the language to the settings on every call, then gives each menu item, tooltip and
		/// the title its text in that language by string number.
		/// </summary>
		private void SetMenuText(string Language)
		{
			ShiNLS.curLanguage = Language;
			Shisen.Properties.Settings.Default.Language = Language;
			Shisen.Properties.Settings.Default.Save();
			SetTitle(Language);
			A11.Header = ShiNLS.GetString(140, ShiNLS.curLanguage);
			A111.Header = ShiNLS.GetString(141, ShiNLS.curLanguage);
			A112.Header = ShiNLS.GetString(142, ShiNLS.curLanguage);
			A113.Header = ShiNLS.GetString(143, ShiNLS.curLanguage);
			A114.Header = ShiNLS.GetString(145, ShiNLS.curLanguage);
			A12.Header = ShiNLS.GetString(146, ShiNLS.curLanguage);
			// These items take their Header from GetStringHead and their InputGestureText from
			// GetStringTail of the same string number.
			A121.Header = ShiNLS.GetStringHead(147, ShiNLS.curLanguage);
			A121.InputGestureText = ShiNLS.GetStringTail(147, ShiNLS.curLanguage);
			A122.Header = ShiNLS.GetStringHead(148, ShiNLS.curLanguage);
			A122.InputGestureText = ShiNLS.GetStringTail(148, ShiNLS.curLanguage);
			A123.Header = ShiNLS.GetStringHead(149, ShiNLS.curLanguage);
			A123.InputGestureText = ShiNLS.GetStringTail(149, ShiNLS.curLanguage);
			A124.Header = ShiNLS.GetStringHead(150, ShiNLS.curLanguage);
			A124.InputGestureText = ShiNLS.GetStringTail(150, ShiNLS.curLanguage);
			A125.Header = ShiNLS.GetStringHead(156, ShiNLS.curLanguage);
			A125.InputGestureText = ShiNLS.GetStringTail(156, ShiNLS.curLanguage);
			A126.Header = ShiNLS.GetStringHead(151, ShiNLS.curLanguage);
			A126.InputGestureText = ShiNLS.GetStringTail(151, ShiNLS.curLanguage); 
			A127.Header = ShiNLS.GetStringHead(152, ShiNLS.curLanguage);
			A127.InputGestureText = ShiNLS.GetStringTail(152, ShiNLS.curLanguage);
			A128.Header = ShiNLS.GetStringHead(153, ShiNLS.curLanguage);
			A128.InputGestureText = ShiNLS.GetStringTail(153, ShiNLS.curLanguage);
			A129.Header = ShiNLS.GetStringHead(154, ShiNLS.curLanguage);
			A129.InputGestureText = ShiNLS.GetStringTail(154, ShiNLS.curLanguage);
			A1211.Header = ShiNLS.GetStringHead(155, ShiNLS.curLanguage);
			A1211.InputGestureText = ShiNLS.GetStringTail(155, ShiNLS.curLanguage);
			A1212.Header = ShiNLS.GetStringHead(158, ShiNLS.curLanguage);
			A1212.InputGestureText = ShiNLS.GetStringTail(158, ShiNLS.curLanguage);
			A1213.Header = ShiNLS.GetString(159, ShiNLS.curLanguage);
			zoom.ToolTip = ShiNLS.GetString(28, ShiNLS.curLanguage);
			A13.Header = ShiNLS.GetString(160, ShiNLS.curLanguage);
			A131.Header = ShiNLS.GetString(161, ShiNLS.curLanguage);
			this.activateMouseKeyboardToolStripMenuItem.Header = ShiNLS.GetString(162, ShiNLS.curLanguage);
			A132.Header = ShiNLS.GetString(163, ShiNLS.curLanguage);
			this.x6ToolStripMenuItem.Header = ShiNLS.GetString(164, ShiNLS.curLanguage);
			this.x8ToolStripMenuItem.Header = ShiNLS.GetString(165, ShiNLS.curLanguage);
			this.x12ToolStripMenuItem.Header = ShiNLS.GetString(166, ShiNLS.curLanguage);
			this.x14ToolStripMenuItem.Header = ShiNLS.GetString(167, ShiNLS.curLanguage);
			this.x16ToolStripMenuItem.Header = ShiNLS.GetString(168, ShiNLS.curLanguage);
			A133.Header = ShiNLS.GetString(169, ShiNLS.curLanguage);
			this.veryFastToolStripMenuItem.Header = ShiNLS.GetString(170, ShiNLS.curLanguage);
			this.fastToolStripMenuItem.Header = ShiNLS.GetString(171, ShiNLS.curLanguage);
			this.mediumToolStripMenuItem.Header = ShiNLS.GetString(172, ShiNLS.curLanguage);
			this.slowToolStripMenuItem.Header = ShiNLS.GetString(173, ShiNLS.curLanguage);
			this.verySlowToolStripMenuItem.Header = ShiNLS.GetString(174, ShiNLS.curLanguage);
			this.Level.Header = ShiNLS.GetString(175, ShiNLS.curLanguage);
			this.eazyToolStripMenuItem.Header = ShiNLS.GetString(176, ShiNLS.curLanguage);
			this.mediumToolStripMenuItem1.Header = ShiNLS.GetString(177, ShiNLS.curLanguage);
			this.hardToolStripMenuItem.Header = ShiNLS.GetString(178, ShiNLS.curLanguage);
			this.disallowUnsolvableGamesToolStripMenuItem.Header = ShiNLS.GetString(179, ShiNLS.curLanguage);
			this.suppress3DDisplayToolStripMenuItem.Header = ShiNLS.GetString(180, ShiNLS.curLanguage);
			this.animatedLinksToolStripMenuItem.Header = ShiNLS.GetString(181, ShiNLS.curLanguage);
			this.suppressbeepToolStripMenuItem.Header = ShiNLS.GetString(182, ShiNLS.curLanguage);
			A139.Header = ShiNLS.GetString(6, ShiNLS.curLanguage);
			A1391.Header = ShiNLS.GetString(183, ShiNLS.curLanguage);
			A1392.Header = ShiNLS.GetString(187, ShiNLS.curLanguage);
			A1393.Header = ShiNLS.GetString(103, ShiNLS.curLanguage);
			normalToolStripMenuItem.Header = ShiNLS.GetString(23, ShiNLS.curLanguage);
			gravityToolStripMenuItem.Header = ShiNLS.GetString(24, ShiNLS.curLanguage);
			fallModeToolStripMenuItem.Header = ShiNLS.GetString(25, ShiNLS.curLanguage);
			attractionModeToolStripMenuItem.Header = ShiNLS.GetString(26, ShiNLS.curLanguage);
			A14.Header = ShiNLS.GetString(188, ShiNLS.curLanguage);
			A141.Header = ShiNLS.GetString(190, ShiNLS.curLanguage);
			A142.Header = ShiNLS.GetString(191, ShiNLS.curLanguage);
			// Tile-set items 2 to 19 get strings 300 to 317; items 0 and 1 are not touched here.
			for (int set = 2; set < 20; set++)
				TileSetItems()[set].Header = ShiNLS.GetString(298 + set, ShiNLS.curLanguage);
			this.A15.Header = ShiNLS.GetString(245, ShiNLS.curLanguage);
			// Every language item is unchecked first, so that after the switch only one stays
			// checked.
			this.A151.IsChecked = false;
			this.A152.IsChecked = false;
			this.A153.IsChecked = false;
			this.A154.IsChecked = false;
			this.A155.IsChecked = false;
			this.A156.IsChecked = false;
			this.A157.IsChecked = false;
			this.A158.IsChecked = false;
			this.A159.IsChecked = false;
			this.A1510.IsChecked = false;
			this.A1511.IsChecked = false;
			this.A1512.IsChecked = false;
			this.A1513.IsChecked = false;
			this.A1514.IsChecked = false;
			this.A1515.IsChecked = false;
			this.A1516.IsChecked = false;
			this.A1517.IsChecked = false;
			this.A1518.IsChecked = false;
			// Each language item reads string 244 in its own language instead of curLanguage, so
			// every entry shows in the language it selects.
			this.A151.Header = ShiNLS.GetString(244, "EN");
			this.A152.Header = ShiNLS.GetString(244, "DE");
			this.A153.Header = ShiNLS.GetString(244, "FR");
			this.A154.Header = ShiNLS.GetString(244, "HU");
			this.A155.Header = ShiNLS.GetString(244, "IT");
			this.A156.Header = ShiNLS.GetString(244, "NO");
			this.A157.Header = ShiNLS.GetString(244, "RU");
			this.A158.Header = ShiNLS.GetString(244, "SE");
			this.A159.Header = ShiNLS.GetString(244, "UZ");
			this.A1510.Header = ShiNLS.GetString(244, "AR");
			this.A1511.Header = ShiNLS.GetString(244, "BN");
			this.A1512.Header = ShiNLS.GetString(244, "CN");
			this.A1513.Header = ShiNLS.GetString(244, "ES");
			this.A1514.Header = ShiNLS.GetString(244, "HI");
			this.A1515.Header = ShiNLS.GetString(244, "JA");
			this.A1516.Header = ShiNLS.GetString(244, "MS");
			this.A1517.Header = ShiNLS.GetString(244, "NL");
			this.A1518.Header = ShiNLS.GetString(244, "PT");
			switch (Language)
			{
				case "EN":
					this.A151.IsChecked= true;
					break;
				case "DE":
					this.A152.IsChecked = true;
					break;
				case "FR":
					this.A153.IsChecked = true;
					break;
				case "HU":
					this.A154.IsChecked = true;
					break;
				case "IT":
					this.A155.IsChecked = true;
					break;
				case "NO":
					this.A156.IsChecked = true;
					break;
				case "RU":
					this.A157.IsChecked = true;
					break;
				case "SE":
					this.A158.IsChecked = true;
					break;
				case "UZ":
					this.A159.IsChecked = true;
					break;
				case "AR":
					this.A1510.IsChecked = true;
					break;
				case "BN":
					this.A1511.IsChecked = true;
					break;
				case "CN":
					this.A1512.IsChecked = true;
					break;
				case "ES":
					this.A1513.IsChecked = true;
					break;
				case "HI":
					this.A1514.IsChecked = true;
					break;
				case "JA":
					this.A1515.IsChecked = true;
					break;
				case "MS":
					this.A1516.IsChecked = true;
					break;
				case "NL":
					this.A1517.IsChecked = true;
					break;
				case "PT":
					this.A1518.IsChecked = true;
					break;
				// Any code without a case, such as an empty or unknown one, ticks the English
				// item.
				default:
					this.A151.IsChecked = true;
					break;
			}
			A16.Header = ShiNLS.GetString(194, ShiNLS.curLanguage);
			A162.Header = ShiNLS.GetString(196, ShiNLS.curLanguage);
			A163.Header = ShiNLS.GetString(197, ShiNLS.curLanguage);
			Load.ToolTip = ShiNLS.GetString(12, ShiNLS.curLanguage);
			Save.ToolTip = ShiNLS.GetString(13, ShiNLS.curLanguage);
			Undo.ToolTip = ShiNLS.GetString(14, ShiNLS.curLanguage);
			Redo.ToolTip = ShiNLS.GetString(15, ShiNLS.curLanguage);
			sizeplusStripButton.ToolTip = ShiNLS.GetString(16, ShiNLS.curLanguage);
			sizeminusStripButton.ToolTip = ShiNLS.GetString(17, ShiNLS.curLanguage);
			Hint.ToolTip = ShiNLS.GetString(18, ShiNLS.curLanguage);
			New.ToolTip = ShiNLS.GetString(19, ShiNLS.curLanguage);
			solvableStripButton.ToolTip = ShiNLS.GetString(20, ShiNLS.curLanguage);
			Hof.ToolTip = ShiNLS.GetString(21, ShiNLS.curLanguage);
			animatedStripButton.ToolTip = ShiNLS.GetString(22, ShiNLS.curLanguage);
			standardStripButton.ToolTip = ShiNLS.GetString(23, ShiNLS.curLanguage);
			gravityStripButton.ToolTip = ShiNLS.GetString(24, ShiNLS.curLanguage);
			fallStripButton.ToolTip = ShiNLS.GetString(25, ShiNLS.curLanguage);
			attractionStripButton.ToolTip = ShiNLS.GetString(26, ShiNLS.curLanguage);
			SetPauseStatus();
		}
  }
}
