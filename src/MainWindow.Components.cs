/*
 * Builds the main window's interface in code and declares shared tables and small data types.
 * InitializeComponent makes a Grid the window content and fills it with a 3D viewport, a zoom
 * slider, a nested menu, rectangles used as toolbar buttons, a canvas and three text blocks.
 * AddMenuItem and AddButton wire each of these to its handler before SetLayout runs. Static fields
 * hold per-tile size and color tables indexed together, plus flags shared by the whole window
 * class. The nested types carry link, move, cube and marker data, and Found in CList.cs copies
 * Link's four path points.
 */
using Microsoft.Win32;
using System;
using System.Drawing;
using System.Security.Cryptography;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using System.Windows.Resources;
using System.Windows.Shapes;

namespace Shisen
{
    public partial class MainWindow : Window
    {
        internal Grid panel;
        internal Viewport3D myViewport;
        internal Slider zoom;
        internal Menu A1;
        internal MenuItem A11, A111, A112, A113, A114;
        internal MenuItem A12, A121, A122, A123, A124, A125, A126, A127, A128, A129, A1211, A1212, A1213;
        internal MenuItem A13, A131, activateMouseKeyboardToolStripMenuItem;
        internal MenuItem A132, x6ToolStripMenuItem, x8ToolStripMenuItem, x12ToolStripMenuItem, x14ToolStripMenuItem, x16ToolStripMenuItem;
        internal MenuItem A133, veryFastToolStripMenuItem, fastToolStripMenuItem, mediumToolStripMenuItem, slowToolStripMenuItem, verySlowToolStripMenuItem;
        internal MenuItem Level, eazyToolStripMenuItem, mediumToolStripMenuItem1, hardToolStripMenuItem;
        internal MenuItem disallowUnsolvableGamesToolStripMenuItem, suppress3DDisplayToolStripMenuItem, animatedLinksToolStripMenuItem, suppressbeepToolStripMenuItem;
        internal MenuItem A139, A1391, A1392, A1393;
        internal MenuItem normalToolStripMenuItem, gravityToolStripMenuItem, fallModeToolStripMenuItem, attractionModeToolStripMenuItem;
        internal MenuItem A14, A141, A142, A143, A144, A145, A146, A147, A148, A149;
        internal MenuItem A1411, A1412, A1413, A1414, A1415, A1416, A1417, A1418, A1419, A1420, A1421;
        internal MenuItem A15, A1510, A1511, A1512, A151, A152, A1513, A153, A1514, A154, A155;
        internal MenuItem A1515, A1516, A1517, A156, A1518, A157, A158, A159;
        internal MenuItem A16, A162, A163;
        internal System.Windows.Shapes.Rectangle rightRect, leftRect;
        internal System.Windows.Shapes.Rectangle New, Undo, Redo, solvableStripButton, Hof, Load, Save;
        internal System.Windows.Shapes.Rectangle sizeplusStripButton, sizeminusStripButton, animatedStripButton;
        internal System.Windows.Shapes.Rectangle standardStripButton, gravityStripButton, fallStripButton, attractionStripButton, Hint;
        internal Canvas myCanvas;
        internal TextBlock label1;
        internal TextBlock toolStripStatusLabel2;
        internal TextBlock toolStripStatusLabel3;

        /// <summary>
        /// Created once by the static initializer and shared by every MainWindow instance.
        /// </summary>
        private static BList _list = new BList();
        /// <summary>
        /// Paired with tileYarray by index. Both hold 20 entries, and TileLeft, TileRight and
        /// TileBottom have 20 rows in the same order, so a new entry means extending all five
        /// arrays together.
        /// </summary>
        private static int[] tileXarray = new int[]
        {
            48, 48, 40, 54, 40, 60, 40, 40, 40, 54,
            44, 55, 56, 100, 52, 57, 38, 57, 54, 54
        };

        private static int[] tileYarray = new int[]
        {
            60, 60, 56, 69, 56, 79, 56, 56, 56, 75,
            65, 80, 77, 215, 71, 77, 54, 77, 73, 73
        };

        //以下顏色對應tileXarray順序依次設定

        public static int[,] TileLeft = new int[,]
        {
            {255, 216, 188, 148},
            {255, 250, 238, 194},
            {255, 197, 208, 198},
            {255, 192, 226, 210},
            {255, 215, 168, 120},
            {255, 195, 205, 196},
            {255, 229, 187, 117},
            {255, 232, 228, 198},
            {255, 217, 169, 121},
            {255, 249, 238, 166},
            {255, 226, 191, 129},
            {255, 216, 198, 140},
            {255, 227, 160, 87},
            {255, 160, 170, 145},
            {255, 255, 178, 0},
            {255, 243, 232, 197},
            {255, 216, 144, 90},
            {255, 243, 232, 197},
            {255, 171, 145, 118},
            {255, 171, 145, 118}
        };

        /// <summary>
        /// Like TileLeft and TileBottom, each row holds four values in the 0 to 255 range with 255
        /// first, and row n belongs to index n of tileXarray.
        /// </summary>
        public static int[,] TileRight = new int[,]
        {
            {255, 173, 142, 114},
            {255, 233, 196, 131},
            {255, 154, 167, 156},
            {255, 121, 160, 139},
            {255, 158, 112, 79},
            {255, 154, 167, 156},
            {255, 204, 156, 95},
            {255, 232, 228, 198},
            {255, 189, 140, 99},
            {255, 249, 238, 166},
            {255, 226, 191, 129},
            {255, 216, 198, 140},
            {255, 183, 107, 57},
            {255, 160, 170, 145},
            {255, 210, 140, 0},
            {255, 243, 232, 197},
            {255, 216, 144, 90},
            {255, 243, 232, 197},
            {255, 171, 145, 118},
            {255, 171, 145, 118}
        };

        public static int[,] TileBottom = new int[,]
        {
            {255, 143, 116, 93},
            {255, 214, 172, 113},
            {255, 126, 137, 127},
            {255, 93, 124, 107},
            {255, 115, 81, 57},
            {255, 126, 137, 127},
            {255, 161, 115, 69},
            {255, 138, 95, 64},
            {255, 138, 96, 67},
            {255, 138, 95, 64},
            {255, 226, 191, 129},
            {255, 216, 198, 140},
            {255, 159, 92, 49},
            {255, 160, 170, 145},
            {255, 184, 118, 0},
            {255, 243, 232, 197},
            {255, 216, 144, 90},
            {255, 243, 232, 197},
            {255, 171, 145, 118},
            {255, 171, 145, 118}
        };

        /// <summary>
        /// These flags are static, so every MainWindow instance reads and writes the same values.
        /// </summary>
        public static bool isFullScreen = false;
        public static bool Paused = false;
        public static int lostDlgResult = 0;
        public static String timerMode = "";
        public static int highScoreFocusItem = 0;
        public static bool UseLoadedBmp = false;
        public struct BdPos
        {
            public int t;           //tile#
            public int m;           //tile misused as mark for showTile etc.
            public int tileOrdinal;//3-dim. part
        }
        public static bool TouchHoldTimerFired = false;


        public delegate void myDelegate();

        public delegate void touchDelegate(PointHitTestParameters td);

        public delegate void opacityDelegate();

        public delegate void tileDelegate(int tn);

        public delegate void moveDelegate(MoveStr mov);

        public delegate void showDelegate(bool show);

        public delegate void linkDelegate(Link link);

        public delegate void markerDelegate(RedMarker m);

        public delegate void textDelegate(string Text);

        /// <summary>
        /// Elements go into the Grid in creation order, and none sets a ZIndex here, so later
        /// children such as the rectangles, canvas and labels draw over the viewport wherever they
        /// overlap. Left and right presses on the viewport reach one handler. Menu entries built
        /// with a null handler only open submenus. Many leaf items share MenuItem_Click, which
        /// receives the clicked item as sender. SetLayout runs last, after every field above has
        /// been assigned.
        /// </summary>
        private void InitializeComponent()
        {
            KeyUp += KeyUpEventHandler;

            panel = new Grid();
            Content = panel;

            myViewport = new Viewport3D();
            myViewport.SizeChanged += MyViewportChange;
            myViewport.MouseLeftButtonDown += MyViewport_MouseButtonDown;
            myViewport.MouseRightButtonDown += MyViewport_MouseButtonDown;
            myViewport.TouchUp += MyViewport_TouchUp;
            panel.Children.Add(myViewport);

            zoom = new Slider();
            zoom.ValueChanged += Zoom_Changed;
            panel.Children.Add(zoom);

            A1 = new Menu();
            A1.Name = "A1";
            panel.Children.Add(A1);

            A11 = AddMenuItem(A1, "A11", null);
            A111 = AddMenuItem(A11, "A111", MenuItem_Click);
            A112 = AddMenuItem(A11, "A112", MenuItem_Click);
            A113 = AddMenuItem(A11, "A113", MenuItem_Click);
            A114 = AddMenuItem(A11, "A114", MenuItem_Click);

            A12 = AddMenuItem(A1, "A12", null);
            A121 = AddMenuItem(A12, "A121", MenuItem_Click);
            A122 = AddMenuItem(A12, "A122", MenuItem_Click);
            A123 = AddMenuItem(A12, "A123", MenuItem_Click);
            A124 = AddMenuItem(A12, "A124", MenuItem_Click);
            A125 = AddMenuItem(A12, "A125", MenuItem_Click);
            A126 = AddMenuItem(A12, "A126", MenuItem_Click);
            A127 = AddMenuItem(A12, "A127", MenuItem_Click);
            A128 = AddMenuItem(A12, "A128", MenuItem_Click);
            A129 = AddMenuItem(A12, "A129", MenuItem_Click);
            A1211 = AddMenuItem(A12, "A1211", MenuItem_Click);
            A1212 = AddMenuItem(A12, "A1212", MenuItem_Click);
            A1213 = AddMenuItem(A12, "A1213", MenuItem_Click);

            A13 = AddMenuItem(A1, "A13", null);
            A131 = AddMenuItem(A13, "A131", null);
            activateMouseKeyboardToolStripMenuItem = AddMenuItem(A131, "activateMouseKeyboardToolStripMenuItem", ActivateMouseKeyboardToolStripMenuItem_Click);
            A132 = AddMenuItem(A13, "A132", null);
            x6ToolStripMenuItem = AddMenuItem(A132, "x6ToolStripMenuItem", X6ToolStripMenuItem_Click);
            x8ToolStripMenuItem = AddMenuItem(A132, "x8ToolStripMenuItem", X8ToolStripMenuItem_Click);
            x12ToolStripMenuItem = AddMenuItem(A132, "x12ToolStripMenuItem", X12ToolStripMenuItem_Click);
            x14ToolStripMenuItem = AddMenuItem(A132, "x14ToolStripMenuItem", X14ToolStripMenuItem_Click);
            x16ToolStripMenuItem = AddMenuItem(A132, "x16ToolStripMenuItem", X16ToolStripMenuItem_Click);
            A133 = AddMenuItem(A13, "A133", null);
            veryFastToolStripMenuItem = AddMenuItem(A133, "veryFastToolStripMenuItem", VeryFastToolStripMenuItem_Click);
            fastToolStripMenuItem = AddMenuItem(A133, "fastToolStripMenuItem", FastToolStripMenuItem_Click);
            mediumToolStripMenuItem = AddMenuItem(A133, "mediumToolStripMenuItem", MediumToolStripMenuItem_Click);
            slowToolStripMenuItem = AddMenuItem(A133, "slowToolStripMenuItem", SlowToolStripMenuItem_Click);
            verySlowToolStripMenuItem = AddMenuItem(A133, "verySlowToolStripMenuItem", VerySlowToolStripMenuItem_Click);
            Level = AddMenuItem(A13, "Level", null);
            eazyToolStripMenuItem = AddMenuItem(Level, "eazyToolStripMenuItem", EazyToolStripMenuItem_Click);
            mediumToolStripMenuItem1 = AddMenuItem(Level, "mediumToolStripMenuItem1", MediumToolStripMenuItem1_Click);
            hardToolStripMenuItem = AddMenuItem(Level, "hardToolStripMenuItem", HardToolStripMenuItem_Click);
            disallowUnsolvableGamesToolStripMenuItem = AddMenuItem(A13, "disallowUnsolvableGamesToolStripMenuItem", DisallowUnsolvableGamesToolStripMenuItem_Click);
            suppress3DDisplayToolStripMenuItem = AddMenuItem(A13, "suppress3DDisplayToolStripMenuItem", Suppress3DDisplayToolStripMenuItem_Click);
            animatedLinksToolStripMenuItem = AddMenuItem(A13, "animatedLinksToolStripMenuItem", AnimatedLinksToolStripMenuItem_Click);
            suppressbeepToolStripMenuItem = AddMenuItem(A13, "suppressbeepToolStripMenuItem", SuppressbeepToolStripMenuItem_Click);
            A139 = AddMenuItem(A13, "A139", null);
            A1391 = AddMenuItem(A139, "A1391", MenuItem_Click);
            A1392 = AddMenuItem(A139, "A1392", MenuItem_Click);
            A1393 = AddMenuItem(A139, "A1393", MenuItem_Click);
            normalToolStripMenuItem = AddMenuItem(A13, "normalToolStripMenuItem", NormalToolStripMenuItem_Click);
            gravityToolStripMenuItem = AddMenuItem(A13, "gravityToolStripMenuItem", GravityToolStripMenuItem_Click);
            fallModeToolStripMenuItem = AddMenuItem(A13, "fallModeToolStripMenuItem", FallModeToolStripMenuItem_Click);
            attractionModeToolStripMenuItem = AddMenuItem(A13, "attractionModeToolStripMenuItem", AttractionModeToolStripMenuItem_Click);

            A14 = AddMenuItem(A1, "A14", null);
            A141 = AddMenuItem(A14, "A141", MenuItem_Click);
            A142 = AddMenuItem(A14, "A142", MenuItem_Click);
            A143 = AddMenuItem(A14, "A143", MenuItem_Click);
            A144 = AddMenuItem(A14, "A144", MenuItem_Click);
            A145 = AddMenuItem(A14, "A145", MenuItem_Click);
            A146 = AddMenuItem(A14, "A146", MenuItem_Click);
            A147 = AddMenuItem(A14, "A147", MenuItem_Click);
            A148 = AddMenuItem(A14, "A148", MenuItem_Click);
            A149 = AddMenuItem(A14, "A149", MenuItem_Click);
            A1411 = AddMenuItem(A14, "A1411", MenuItem_Click);
            A1412 = AddMenuItem(A14, "A1412", MenuItem_Click);
            A1413 = AddMenuItem(A14, "A1413", MenuItem_Click);
            A1414 = AddMenuItem(A14, "A1414", MenuItem_Click);
            A1415 = AddMenuItem(A14, "A1415", MenuItem_Click);
            A1416 = AddMenuItem(A14, "A1416", MenuItem_Click);
            A1417 = AddMenuItem(A14, "A1417", MenuItem_Click);
            A1418 = AddMenuItem(A14, "A1418", MenuItem_Click);
            A1419 = AddMenuItem(A14, "A1419", MenuItem_Click);
            A1420 = AddMenuItem(A14, "A1420", MenuItem_Click);
            A1421 = AddMenuItem(A14, "A1421", MenuItem_Click);

            A15 = AddMenuItem(A1, "A15", null);
            A1510 = AddMenuItem(A15, "A1510", MenuItem_Click);
            A1511 = AddMenuItem(A15, "A1511", MenuItem_Click);
            A1512 = AddMenuItem(A15, "A1512", MenuItem_Click);
            A151 = AddMenuItem(A15, "A151", MenuItem_Click);
            A152 = AddMenuItem(A15, "A152", MenuItem_Click);
            A1513 = AddMenuItem(A15, "A1513", MenuItem_Click);
            A153 = AddMenuItem(A15, "A153", MenuItem_Click);
            A1514 = AddMenuItem(A15, "A1514", MenuItem_Click);
            A154 = AddMenuItem(A15, "A154", MenuItem_Click);
            A155 = AddMenuItem(A15, "A155", MenuItem_Click);
            A1515 = AddMenuItem(A15, "A1515", MenuItem_Click);
            A1516 = AddMenuItem(A15, "A1516", MenuItem_Click);
            A1517 = AddMenuItem(A15, "A1517", MenuItem_Click);
            A156 = AddMenuItem(A15, "A156", MenuItem_Click);
            A1518 = AddMenuItem(A15, "A1518", MenuItem_Click);
            A157 = AddMenuItem(A15, "A157", MenuItem_Click);
            A158 = AddMenuItem(A15, "A158", MenuItem_Click);
            A159 = AddMenuItem(A15, "A159", MenuItem_Click);

            A16 = AddMenuItem(A1, "A16", null);
            A162 = AddMenuItem(A16, "A162", LicenseItem_Click);
            A163 = AddMenuItem(A16, "A163", AboutItem_Click_1);

            rightRect = new System.Windows.Shapes.Rectangle();
            rightRect.Name = "rightRect";
            rightRect.MouseEnter += RightRect_MouseEnter;
            rightRect.MouseLeave += RightRect_MouseLeave;
            panel.Children.Add(rightRect);

            leftRect = new System.Windows.Shapes.Rectangle();
            leftRect.Name = "leftRect";
            leftRect.MouseEnter += LeftRect_MouseEnter;
            leftRect.MouseLeave += LeftRect_MouseLeave;
            panel.Children.Add(leftRect);

            New = AddButton("New", NewButton_Click);
            Undo = AddButton("Undo", UndoButton_Click);
            Redo = AddButton("Redo", RedoButton_Click);
            solvableStripButton = AddButton("solvableStripButton", SolvableStripButton_Click);
            Hof = AddButton("Hof", HofButton_Click);
            Load = AddButton("Load", LoadButton_Click);
            Save = AddButton("Save", SaveButton_Click);
            sizeplusStripButton = AddButton("sizeplusStripButton", SizeplusStripButton_Click);
            sizeminusStripButton = AddButton("sizeminusStripButton", SizeminusStripButton_Click);
            animatedStripButton = AddButton("animatedStripButton", AnimatedStripButton_Click);
            standardStripButton = AddButton("standardStripButton", StandardStripButton_Click);
            gravityStripButton = AddButton("gravityStripButton", GravityStripButton_Click);
            fallStripButton = AddButton("fallStripButton", FallStripButton_Click);
            attractionStripButton = AddButton("attractionStripButton", AttractionStripButton_Click);
            Hint = AddButton("Hint", HintButton_Click);

            myCanvas = new Canvas();
            myCanvas.Name = "myCanvas";
            panel.Children.Add(myCanvas);

            label1 = new TextBlock();
            label1.Name = "label1";
            panel.Children.Add(label1);

            toolStripStatusLabel2 = new TextBlock();
            toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            panel.Children.Add(toolStripStatusLabel2);

            toolStripStatusLabel3 = new TextBlock();
            toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            panel.Children.Add(toolStripStatusLabel3);

            SetLayout();
        }

        /// <summary>
        /// Serves both the top Menu and nested MenuItems, since both are ItemsControls. A null
        /// handler leaves the item with no Click subscription. The returned item becomes a field
        /// and can act as the parent for deeper items.
        /// </summary>
        private static MenuItem AddMenuItem(ItemsControl parent, string name, RoutedEventHandler click)
        {
            MenuItem item = new MenuItem();
            item.Name = name;
            if (click != null)
            {
                item.Click += click;
            }
            parent.Items.Add(item);
            return item;
        }

        /// <summary>
        /// A plain Rectangle stands in for a button, so only a left-button press reaches the
        /// handler. The shape is added to panel at once, so panel must already exist. No size or
        /// fill is set here.
        /// </summary>
        private System.Windows.Shapes.Rectangle AddButton(string name, MouseButtonEventHandler click)
        {
            System.Windows.Shapes.Rectangle button = new System.Windows.Shapes.Rectangle();
            button.Name = name;
            button.MouseLeftButtonDown += click;
            panel.Children.Add(button);
            return button;
        }

        public struct HighScore
        {
            public string name;
            public int seconds;
            public int mode;
            public DateTime date;
        }

        /// <summary>
        /// The constructor maps its arguments in order: tox to toX, toy to toY, to to tileOrdinal,
        /// and nX to nx.
        /// </summary>
        public class MoveStr
        {
            public int toX, toY, tileOrdinal, nx;

            public MoveStr(int tox, int toy, int to, int nX)
            {
                toX = tox;
                toY = toy;
                tileOrdinal = to;
                nx = nX;
            }
        }

        /// <summary>
        /// The constructor always fills linkPath with four zeroed LinkPath values, which Found's
        /// constructor relies on when it copies indexes 0 to 3. groupLnk starts as null.
        /// </summary>
        public class Link
        {
            public int x1;
            public int y1;
            public int x2;
            public int y2;
            public int tile;
            public Model3DGroup groupLnk;
            public LinkPath[] linkPath;

            public Link()
            {
                linkPath = new LinkPath[4];

                linkPath[0] = new LinkPath();
                linkPath[1] = new LinkPath();
                linkPath[2] = new LinkPath();
                linkPath[3] = new LinkPath();
            }
        }

        /// <summary>
        /// The constructor creates an empty group and five empty side models, but it does not add
        /// the sides to the group.
        /// </summary>
        public class TileCube
        {
            public int placement;
            public int tile;
            public Model3DGroup group;
            public GeometryModel3D side2;
            public GeometryModel3D side3;
            public GeometryModel3D side4;
            public GeometryModel3D side5;
            public GeometryModel3D side6;

            public TileCube(int pl, int til)
            {
                this.placement = pl;
                this.tile = til;
                this.group = new Model3DGroup();
                this.side2 = new GeometryModel3D();
                this.side3 = new GeometryModel3D();
                this.side4 = new GeometryModel3D();
                this.side5 = new GeometryModel3D();
                this.side6 = new GeometryModel3D();
            }
        }

        public class RedMarker
        {
            //roter kasten, um die aktuellen Tiles zu highlighten
            public Model3DGroup group;
            //wird gebraucht, um die Platzierung zu berechnen
            public int ordinal;

            public RedMarker next;

            public RedMarker(int ord)
            {
                group = new Model3DGroup();
                ordinal = ord;
            }

            /// <summary>
            /// Recurses down next until it reaches the tail and links rM there, so call depth grows
            /// with the chain length.
            /// </summary>
            public void Add(RedMarker rM)
            {
                if (this.next == null)
                {
                    this.next = rM;
                    return;
                }
                this.next.Add(rM);
            }

            /// <summary>
            /// The incoming rM is overwritten before it is read. The method returns this.next, or
            /// null on the last marker, and the recursive call's return value is unused. For A to B
            /// to C, A.Dispose returns B while the inner calls return C and null. No next link is
            /// cleared.
            /// </summary>
            public RedMarker Dispose(RedMarker rM)
            {
                if (next == null)
                {
                    rM = null;
                }
                else
                {
                    rM = next;
                    next.Dispose(rM);
                }
                return rM;
            }
        }

        /// <summary>
        /// A value type, so copying an array element, as Found does, copies the point instead of
        /// sharing it.
        /// </summary>
        public struct LinkPath
        {
            public int x;
            public int y;
        }

        public struct POINT
        {
            public int x;
            public int y;
        }
    }
}
