/*
 * Animates the 3D tiles of a WPF scene and draws link paths and markers as flat, translucent
 * meshes. Removal slides a tile's cube in depth. Restoring flies it back from one of eight side
 * offsets, and moving glides it between grid cells. With the suppress3D setting, removal and
 * restore become instant placements instead. Cubes in myCubes carry a grid placement and a model
 * group whose Transform is replaced on each change, and all models live in allModels. OneLink
 * builds a path group, ShowLink adds it to allModels, and HideLink removes and empties it.
 * OneMarker also sets the shared field z that OneLink reads afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using System.Timers;
using System.Media;
using System.Xml.Serialization;
using Shisen.Properties;

namespace Shisen
{
    //
    // Removing, restoring and moving tiles; links and markers.
    //
    public partial class MainWindow : Window
    {
        // *************** Methods for moving tiles ***************
        // Remove the tiles hit by the players
        public void TileMadeMove(int tile1, int tile2)
        {
            // Each tile goes through RemoveTile on its own, tile1 first, so each gets its own
            // animation or, with suppress3D, its own instant placement.
            RemoveTile(tile1);
            RemoveTile(tile2);
        }

        /// <summary>
        /// Remove one tile
        /// </summary>
        /// <param name="Ordinal" type="int">
        /// <para>
        /// The tile to be removed
        /// </para>
        /// </param>
        public void RemoveTile(int Ordinal) {
            // The instant path keeps the cube in allModels and only relocates it: grid X and Y
            // from TilePos, with Z replaced by TOONEAR. The return skips all animation setup.
            if (Shisen.Properties.Settings.Default.suppress3D)
            {
                TranslateTransform3D tilePos = TilePos(myCubes[Ordinal].placement);
                tilePos.OffsetZ = TOONEAR;

                Transform3DGroup hiddenTransformGroup = new Transform3DGroup();
                hiddenTransformGroup.Children.Add(tilePos);
                // Assigning a new Transform discards any translations still animating from an
                // earlier move or restore of this cube.
                myCubes[Ordinal].group.Transform = hiddenTransformGroup;
                return;
            }

            // Each axis gets its own animation on its own fresh TranslateTransform3D. The group
            // below adds them on top of the tile's grid position, so the offsets are relative to
            // where the tile sits.
            DoubleAnimation flyZAnimation = new DoubleAnimation();
            DoubleAnimation flyYAnimation = new DoubleAnimation();
            DoubleAnimation flyXAnimation = new DoubleAnimation();
            // Only Z has an explicit From. Y and X animate from the new transform's base value of
            // 0, so X ends where it started and Y drifts by 20 with gravity or 5 without.
            flyZAnimation.From = 0;
            // GravityFlag picks the depth target: TOOFAR with gravity, otherwise TOONEAR.
            if (GravityFlag() == true)
            {
                flyZAnimation.To = TOOFAR;
                flyYAnimation.To = 20;
                flyXAnimation.To = 0;
            }
            else
            {
                flyZAnimation.To = TOONEAR;
                flyYAnimation.To = 5;
                flyXAnimation.To = 0;
            }
            
            // Animate its departure
            flyZAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(GetDelay()));
            TranslateTransform3D flyZ = new TranslateTransform3D();
            flyZ.BeginAnimation(TranslateTransform3D.OffsetZProperty, flyZAnimation);
            flyYAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(GetDelay()));
            TranslateTransform3D flyY = new TranslateTransform3D();
            flyY.BeginAnimation(TranslateTransform3D.OffsetYProperty, flyYAnimation);
            flyXAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(GetDelay()));
            TranslateTransform3D flyX = new TranslateTransform3D();
            flyX.BeginAnimation(TranslateTransform3D.OffsetXProperty, flyXAnimation);
            Transform3DGroup cube1TransformGroup = new Transform3DGroup();
            // Translations add regardless of their order in the group, so the tile starts at its
            // grid position plus zero offsets and moves away from there.
            cube1TransformGroup.Children.Add(TilePos(myCubes[Ordinal].placement));
            cube1TransformGroup.Children.Add(flyZ);
            cube1TransformGroup.Children.Add(flyY);
            cube1TransformGroup.Children.Add(flyX);
            // The cube stays in the scene after this; only its transform carries it out of place.
            myCubes[Ordinal].group.Transform = cube1TransformGroup;

        }
        // Draws the path of a link from up to four co-ord pairs. Stops at the first one that = -2
        public Model3DGroup OneLink(Link lnk)
        {
            GeometryModel3D[] mdl = new GeometryModel3D[4];
            {
                // The returned group holds two end markers followed by up to three segment strips.
                // The caller passes it to ShowLink and later to HideLink.
                Model3DGroup Tile = new Model3DGroup();
                Tile.Children.Add(OneMarker(255, 0, 255, 0, lnk.y2 * X_tiles() + lnk.x2));
                Tile.Children.Add(OneMarker(255, 0, 255, 0, lnk.y1 * X_tiles() + lnk.x1));
                Point3D pt0 = new Point3D();
                Point3D pt1Outer = new Point3D();
                Point3D pt2Outer = new Point3D();
                Point3D pt3 = new Point3D();
                int ordinal;
                int NumberOfSides = 4;
                MeshGeometry3D[] triangleMesh = new MeshGeometry3D[4];
                // Segments sit at z*1.3. For size setting 3, z is .20 and the strip depth is .26.
                pt0.Z = z * 1.3;
                pt1Outer.Z = z * 1.3;
                pt2Outer.Z = z * 1.3;
                pt3.Z = z * 1.3;
                SolidColorBrush brush1 = new SolidColorBrush();
                if (Settings.Default.animatedLinks)
                {
                    ColorAnimation colorAnimation = new ColorAnimation();
                    colorAnimation.From = Colors.Red;
                    colorAnimation.To = Colors.Yellow;
                    colorAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(250));
                    colorAnimation.AutoReverse = true;
                    colorAnimation.RepeatBehavior = RepeatBehavior.Forever;
                    brush1.BeginAnimation(SolidColorBrush.ColorProperty, colorAnimation);
                }
                brush1.Color = Color.FromArgb(255, 255, 255, 0);
                brush1.Opacity = .7;
                DiffuseMaterial material = new DiffuseMaterial(brush1);
                // At most three segments are built, from linkPath[0] through linkPath[3]. The loop
                // stops at the first point after the current one whose x is -2. Example: points A,
                // B, C followed by -2 give two strips; if linkPath[1].x is -2, only the two
                // markers are drawn.
                for (ordinal = 0; ordinal < 3; ordinal++)
                {
                    if (lnk.linkPath[ordinal + 1].x == -2)
                        break;
                    // OffsetX and OffsetY turn grid coordinates into scene coordinates, so the
                    // comparisons below work in scene units.
                    pt0.X = OffsetX(lnk.linkPath[ordinal].x, lnk.linkPath[ordinal].y);
                    pt0.Y = OffsetY(lnk.linkPath[ordinal].x, lnk.linkPath[ordinal].y);
                    pt2Outer.X = OffsetX(lnk.linkPath[ordinal + 1].x, lnk.linkPath[ordinal + 1].y);
                    pt2Outer.Y = OffsetY(lnk.linkPath[ordinal + 1].x, lnk.linkPath[ordinal + 1].y);
                    // Equal scene X means a vertical segment. Any pair whose X differs goes to the
                    // horizontal branches.
                    if (pt0.X == pt2Outer.X)
                    {
                        // Every branch builds a strip 2*w wide centred on the segment, with w =
                        // x/NumberOfSides, and extends it w past the end point so strips meet and
                        // overlap at corners. Upward case: pt0 = start-(w,0), pt1 = start+(w,0),
                        // pt2 = end+(w,w), pt3 = end+(-w,w).
                        if (pt0.Y < pt2Outer.Y)
                        {
                            pt1Outer.X = pt0.X;
                            pt1Outer.Y = pt0.Y;
                            pt0.X -= x / NumberOfSides;
                            pt1Outer.X += (x / NumberOfSides);
                            pt3.X = pt2Outer.X;
                            pt3.Y = pt2Outer.Y;
                            pt2Outer.X += x / NumberOfSides;
                            pt2Outer.Y += x / NumberOfSides;
                            pt3.X -= x / NumberOfSides;
                            pt3.Y += x / NumberOfSides;
                        }
                        else
                        {
                            // Downward case: pt0 = start-(w,0), pt1 = end+(-w,-w), pt2 =
                            // end+(w,-w), pt3 = start+(w,0). The order differs from the upward
                            // case so both triangles still wind counter-clockwise seen from +Z.
                            pt3.X = pt0.X;
                            pt3.Y = pt0.Y;
                            pt0.X -= x / NumberOfSides;
                            pt3.X += x / NumberOfSides;
                            pt1Outer.X = pt2Outer.X;
                            pt1Outer.Y = pt2Outer.Y;
                            pt1Outer.Y -= x / NumberOfSides;
                            pt2Outer.X += x / NumberOfSides;
                            pt2Outer.Y -= x / NumberOfSides;
                            pt1Outer.X -= x / NumberOfSides;
                        }
                    }
                    else
                    {
                        // Rightward case: pt0 = start-(0,w), pt3 = start+(0,w), pt1 = end+(w,-w),
                        // pt2 = end+(w,w).
                        if (pt2Outer.X > pt0.X)
                        {
                            pt3.X = pt0.X;
                            pt3.Y = pt0.Y;
                            pt0.Y -= x / NumberOfSides;
                            pt3.Y += x / NumberOfSides;
                            pt1Outer.X = pt2Outer.X;
                            pt1Outer.X += x / NumberOfSides;
                            pt1Outer.Y = pt2Outer.Y;
                            pt1Outer.Y -= x / NumberOfSides;
                            pt2Outer.Y += x / NumberOfSides;
                            pt2Outer.X += x / NumberOfSides;
                        }
                        else
                        {
                            // Leftward case: pt0 = start+(0,w), pt3 = start-(0,w), pt1 =
                            // end+(-w,w), pt2 = end+(-w,-w). It mirrors the rightward case so the
                            // winding stays counter-clockwise from +Z.
                            pt3.X = pt0.X;
                            pt3.Y = pt0.Y;
                            pt0.Y += (x / NumberOfSides);
                            pt3.Y -= x / NumberOfSides;
                            pt1Outer.X = pt2Outer.X;
                            pt1Outer.Y = pt2Outer.Y;
                            pt1Outer.X -= x / NumberOfSides;
                            pt1Outer.Y += x / NumberOfSides;
                            pt2Outer.Y -= x / NumberOfSides;
                            pt2Outer.X -= x / NumberOfSides;
                        }
                    }
                    // The strip is two unshared triangles, 0-1-2 and 2-3-0, with +Z normals.
                    // Point3D is a value type, so reusing the four locals on the next segment
                    // leaves earlier meshes unchanged.
                    triangleMesh[ordinal] = new MeshGeometry3D();
                    triangleMesh[ordinal].Positions.Add(pt0);
                    triangleMesh[ordinal].Positions.Add(pt1Outer);
                    triangleMesh[ordinal].Positions.Add(pt2Outer);
                    triangleMesh[ordinal].Positions.Add(pt2Outer);
                    triangleMesh[ordinal].Positions.Add(pt3);
                    triangleMesh[ordinal].Positions.Add(pt0);
                    triangleMesh[ordinal].TriangleIndices.Add(0);
                    triangleMesh[ordinal].TriangleIndices.Add(1);
                    triangleMesh[ordinal].TriangleIndices.Add(2);
                    triangleMesh[ordinal].TriangleIndices.Add(3);
                    triangleMesh[ordinal].TriangleIndices.Add(4);
                    triangleMesh[ordinal].TriangleIndices.Add(5);
                    triangleMesh[ordinal].Normals.Add(new Vector3D(0, 0, 1));
                    triangleMesh[ordinal].Normals.Add(new Vector3D(0, 0, 1));
                    triangleMesh[ordinal].Normals.Add(new Vector3D(0, 0, 1));
                    triangleMesh[ordinal].Normals.Add(new Vector3D(0, 0, 1));
                    triangleMesh[ordinal].Normals.Add(new Vector3D(0, 0, 1));
                    triangleMesh[ordinal].Normals.Add(new Vector3D(0, 0, 1));
                    triangleMesh[ordinal].TextureCoordinates.Add(new Point(0, 0));
                    triangleMesh[ordinal].TextureCoordinates.Add(new Point(1, 0));
                    triangleMesh[ordinal].TextureCoordinates.Add(new Point(1, 1));
                    triangleMesh[ordinal].TextureCoordinates.Add(new Point(1, 1));
                    triangleMesh[ordinal].TextureCoordinates.Add(new Point(0, 1));
                    triangleMesh[ordinal].TextureCoordinates.Add(new Point(0, 0));
                    mdl[ordinal] = new GeometryModel3D()
                    {
                        Material = material,
                        Geometry = triangleMesh[ordinal]
                    };
                    // Every segment carries the same label under the name property, like the side
                    // labels OneMarker sets.
                    mdl[ordinal].SetValue(name, "Side ?");
                    Tile.Children.Add(mdl[ordinal]);
                }
                return Tile;
            }
        }
        public Model3DGroup ShowLink(Model3DGroup grp)
        {
            // A null argument still yields a group in the scene, so the caller always has
            // something to hand to HideLink later.
            if (grp == null)
                grp = new Model3DGroup();
            allModels.Children.Add(grp);
            return grp;
        }
        public void HideLink(Model3DGroup grp)
        {
            // Each step has its own try block, so the clear still runs when removal throws. With a
            // null group both steps throw, the exceptions are swallowed, and nothing changes.
            // Because the group is emptied, showing it again displays nothing until it is
            // refilled.
            try
            {
                allModels.Children.Remove(grp);
            }
            catch { }
            try
            {
                grp.Children.Clear();
            }
            catch { }
        }

        public Model3DGroup OneMarker(byte A, byte R, byte G, byte B, int ordinal)
        {
            // The marker is a hollow frame of four flat rectangles at local Z 0. The left and
            // right strips span the full height between ±x and ±x*2/3. The top and bottom strips
            // fill the gap between them from ±y*2/3 to ±y. Each rectangle is two triangles wound
            // counter-clockwise from +Z to match the normals.
            Model3DGroup group0 = new Model3DGroup();
            GeometryModel3D Left = new GeometryModel3D();
            GeometryModel3D Top = new GeometryModel3D();
            GeometryModel3D Bottom = new GeometryModel3D();
            GeometryModel3D Right = new GeometryModel3D();
            MeshGeometry3D TriangleMeshLeft = new MeshGeometry3D();
            MeshGeometry3D TriangleMeshTop = new MeshGeometry3D();
            MeshGeometry3D TriangleMeshBottom = new MeshGeometry3D();
            MeshGeometry3D TriangleMeshRight = new MeshGeometry3D();
            // The size setting also sets the shared field z, used both for the marker lift here
            // and for link depth in OneLink. Values outside 1 to 5 behave like 4.
            switch (Shisen.Properties.Settings.Default.size)
            {
                case 1: // tiny
                    z = .30; break;
                case 2: // small
                    z = .25; break;
                case 3: // medium
                    z = .20; break;
                case 4: // large
                    z = .18; break;
                case 5: // gigantic
                    z = .15; break;
                default:
                    z = .18; break;
            }
            // The base brush color is the ARGB passed in; OneLink passes opaque green. When
            // animatedLinks is set, the color pulses between yellow and that color every 250 ms,
            // back and forth, indefinitely.
            SolidColorBrush mediaBrush = new SolidColorBrush(Color.FromArgb(A, R, G, B));
            if (Shisen.Properties.Settings.Default.animatedLinks)
            {
                ColorAnimation colorAnimation = new ColorAnimation();
                colorAnimation.From = Color.FromArgb(255, 255, 255, 0);
                colorAnimation.To = Color.FromArgb(A, R, G, B);
                colorAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(250));
                colorAnimation.AutoReverse = true;
                colorAnimation.RepeatBehavior = RepeatBehavior.Forever;
                mediaBrush.BeginAnimation(SolidColorBrush.ColorProperty, colorAnimation);
            }
            mediaBrush.Opacity = .7;
            DiffuseMaterial material = new DiffuseMaterial(mediaBrush);
            // Left

            TriangleMeshLeft.Positions.Add(new Point3D(-x, -y, 0));
            TriangleMeshLeft.Positions.Add(new Point3D(-x * 2 / 3, -y, 0));
            TriangleMeshLeft.Positions.Add(new Point3D(-x * 2 / 3, y, 0));

            TriangleMeshLeft.Positions.Add(new Point3D(-x * 2 / 3, y, 0));
            TriangleMeshLeft.Positions.Add(new Point3D(-x, y, 0));
            TriangleMeshLeft.Positions.Add(new Point3D(-x, -y, 0));

            TriangleMeshLeft.TriangleIndices.Add(0);
            TriangleMeshLeft.TriangleIndices.Add(1);
            TriangleMeshLeft.TriangleIndices.Add(2);
            TriangleMeshLeft.TriangleIndices.Add(3);
            TriangleMeshLeft.TriangleIndices.Add(4);
            TriangleMeshLeft.TriangleIndices.Add(5);
            TriangleMeshLeft.Normals.Add(new Vector3D(0, 0, 1));
            TriangleMeshLeft.Normals.Add(new Vector3D(0, 0, 1));
            TriangleMeshLeft.Normals.Add(new Vector3D(0, 0, 1));
            TriangleMeshLeft.Normals.Add(new Vector3D(0, 0, 1));
            TriangleMeshLeft.Normals.Add(new Vector3D(0, 0, 1));
            TriangleMeshLeft.Normals.Add(new Vector3D(0, 0, 1));
            TriangleMeshLeft.TextureCoordinates.Add(new Point(0, 0));
            TriangleMeshLeft.TextureCoordinates.Add(new Point(1, 0));
            TriangleMeshLeft.TextureCoordinates.Add(new Point(1, 1));
            TriangleMeshLeft.TextureCoordinates.Add(new Point(1, 1));
            TriangleMeshLeft.TextureCoordinates.Add(new Point(0, 1));
            TriangleMeshLeft.TextureCoordinates.Add(new Point(0, 0));

            // Top

            TriangleMeshTop.Positions.Add(new Point3D(-x * 2 / 3, y * 2 / 3, 0));
            TriangleMeshTop.Positions.Add(new Point3D(x * 2 / 3, y * 2 / 3, 0));
            TriangleMeshTop.Positions.Add(new Point3D(x * 2 / 3, y, 0));

            TriangleMeshTop.Positions.Add(new Point3D(x * 2 / 3, y, 0));
            TriangleMeshTop.Positions.Add(new Point3D(-x * 2 / 3, y, 0));
            TriangleMeshTop.Positions.Add(new Point3D(-x * 2 / 3, y * 2 / 3, 0));

            TriangleMeshTop.TriangleIndices.Add(0);
            TriangleMeshTop.TriangleIndices.Add(1);
            TriangleMeshTop.TriangleIndices.Add(2);
            TriangleMeshTop.TriangleIndices.Add(3);
            TriangleMeshTop.TriangleIndices.Add(4);
            TriangleMeshTop.TriangleIndices.Add(5);
            TriangleMeshTop.Normals.Add(new Vector3D(0, 0, 1));
            TriangleMeshTop.Normals.Add(new Vector3D(0, 0, 1));
            TriangleMeshTop.Normals.Add(new Vector3D(0, 0, 1));
            TriangleMeshTop.Normals.Add(new Vector3D(0, 0, 1));
            TriangleMeshTop.Normals.Add(new Vector3D(0, 0, 1));
            TriangleMeshTop.Normals.Add(new Vector3D(0, 0, 1));
            TriangleMeshTop.TextureCoordinates.Add(new Point(0, 0));
            TriangleMeshTop.TextureCoordinates.Add(new Point(1, 0));
            TriangleMeshTop.TextureCoordinates.Add(new Point(1, 1));
            TriangleMeshTop.TextureCoordinates.Add(new Point(1, 1));
            TriangleMeshTop.TextureCoordinates.Add(new Point(0, 1));
            TriangleMeshTop.TextureCoordinates.Add(new Point(0, 0));

            // Bottom

            TriangleMeshBottom.Positions.Add(new Point3D(-x * 2 / 3, -y, 0));
            TriangleMeshBottom.Positions.Add(new Point3D(x * 2 / 3, -y, 0));
            TriangleMeshBottom.Positions.Add(new Point3D(x * 2 / 3, -y * 2 / 3, 0));

            TriangleMeshBottom.Positions.Add(new Point3D(x * 2 / 3, -y * 2 / 3, 0));
            TriangleMeshBottom.Positions.Add(new Point3D(-x * 2 / 3, -y * 2 / 3, 0));
            TriangleMeshBottom.Positions.Add(new Point3D(-x * 2 / 3, -y, 0));

            TriangleMeshBottom.TriangleIndices.Add(0);
            TriangleMeshBottom.TriangleIndices.Add(1);
            TriangleMeshBottom.TriangleIndices.Add(2);
            TriangleMeshBottom.TriangleIndices.Add(3);
            TriangleMeshBottom.TriangleIndices.Add(4);
            TriangleMeshBottom.TriangleIndices.Add(5);
            TriangleMeshBottom.Normals.Add(new Vector3D(0, 0, 1));
            TriangleMeshBottom.Normals.Add(new Vector3D(0, 0, 1));
            TriangleMeshBottom.Normals.Add(new Vector3D(0, 0, 1));
            TriangleMeshBottom.Normals.Add(new Vector3D(0, 0, 1));
            TriangleMeshBottom.Normals.Add(new Vector3D(0, 0, 1));
            TriangleMeshBottom.Normals.Add(new Vector3D(0, 0, 1));
            TriangleMeshBottom.TextureCoordinates.Add(new Point(0, 0));
            TriangleMeshBottom.TextureCoordinates.Add(new Point(1, 0));
            TriangleMeshBottom.TextureCoordinates.Add(new Point(1, 1));
            TriangleMeshBottom.TextureCoordinates.Add(new Point(1, 1));
            TriangleMeshBottom.TextureCoordinates.Add(new Point(0, 1));
            TriangleMeshBottom.TextureCoordinates.Add(new Point(0, 0));

            // Right

            TriangleMeshRight.Positions.Add(new Point3D(x * 2 / 3, -y, 0));
            TriangleMeshRight.Positions.Add(new Point3D(x, -y, 0));
            TriangleMeshRight.Positions.Add(new Point3D(x, y, 0));

            TriangleMeshRight.Positions.Add(new Point3D(x, y, 0));
            TriangleMeshRight.Positions.Add(new Point3D(x * 2 / 3, y, 0));
            TriangleMeshRight.Positions.Add(new Point3D(x * 2 / 3, -y, 0));

            TriangleMeshRight.TriangleIndices.Add(0);
            TriangleMeshRight.TriangleIndices.Add(1);
            TriangleMeshRight.TriangleIndices.Add(2);
            TriangleMeshRight.TriangleIndices.Add(3);
            TriangleMeshRight.TriangleIndices.Add(4);
            TriangleMeshRight.TriangleIndices.Add(5);
            TriangleMeshRight.Normals.Add(new Vector3D(0, 0, 1));
            TriangleMeshRight.Normals.Add(new Vector3D(0, 0, 1));
            TriangleMeshRight.Normals.Add(new Vector3D(0, 0, 1));
            TriangleMeshRight.Normals.Add(new Vector3D(0, 0, 1));
            TriangleMeshRight.Normals.Add(new Vector3D(0, 0, 1));
            TriangleMeshRight.Normals.Add(new Vector3D(0, 0, 1));
            TriangleMeshRight.TextureCoordinates.Add(new Point(0, 0));
            TriangleMeshRight.TextureCoordinates.Add(new Point(1, 0));
            TriangleMeshRight.TextureCoordinates.Add(new Point(1, 1));
            TriangleMeshRight.TextureCoordinates.Add(new Point(1, 1));
            TriangleMeshRight.TextureCoordinates.Add(new Point(0, 1));
            TriangleMeshRight.TextureCoordinates.Add(new Point(0, 0));


            // The four sides share one material, so a single brush animation drives the whole
            // frame.
            Left.SetValue(name, "Side L");
            Top.SetValue(name, "Side T");
            Bottom.SetValue(name, "Side B");
            Right.SetValue(name, "Side R");
            Left.Geometry = TriangleMeshLeft;
            Top.Geometry = TriangleMeshTop;
            Bottom.Geometry = TriangleMeshBottom;
            Right.Geometry = TriangleMeshRight;
            Left.Material = material;
            Top.Material = material;
            Bottom.Material = material;
            Right.Material = material;

            group0.Children.Add(Left);
            group0.Children.Add(Top);
            group0.Children.Add(Bottom);
            group0.Children.Add(Right);

            // ordinal here is a grid cell index, not a cube index. The frame sits over that cell,
            // raised by z + 0.2 above TilePos's depth; for size 2 that is .25 + .2 = .45.
            TranslateTransform3D RedMarkerPosition = TilePos(ordinal);
            RedMarkerPosition.OffsetZ += z + 0.2;
            group0.Transform = RedMarkerPosition;

            return group0;
        }

        //
        //	Put back the blocks that the computer solved for us
        //
        public void RestoreTile(int placement, int ordinal)
        {
            // The instant path puts the cube back at its grid X and Y with Z 0. It stores the
            // group in the shared field cube1TransformGroup, which MoveTile and LoadBoard also
            // overwrite.
            if (Shisen.Properties.Settings.Default.suppress3D)
            {
                TranslateTransform3D tilePositionInGrid = TilePos(myCubes[ordinal].placement);
                tilePositionInGrid.OffsetZ = 0;
                cube1TransformGroup = new Transform3DGroup();
                cube1TransformGroup.Children.Add(tilePositionInGrid);
                myCubes[ordinal].group.Transform = cube1TransformGroup;
                return;
            }

            // The start offset depends only on ordinal, so the same cube always flies in from the
            // same side.
            TranslateTransform3D resurectionLocation = GetRandomFrom(ordinal);
            DoubleAnimation flyZAnimation = new DoubleAnimation();
            DoubleAnimation flyYAnimation = new DoubleAnimation();
            DoubleAnimation flyXAnimation = new DoubleAnimation();
            flyZAnimation.To = 0;
            if (GravityFlag() == true)
            {
                flyZAnimation.From = TOOFAR;
            }
            else
            {
                flyZAnimation.From = TOONEAR;
            }
            // X and Y start at the absolute offset from GetRandomFrom.
            flyXAnimation.From = resurectionLocation.OffsetX;
            flyYAnimation.From = resurectionLocation.OffsetY;
            flyZAnimation.From = resurectionLocation.OffsetZ;
            // The targets are absolute grid positions from TilePos of the cube's current
            // placement, so the flight ends exactly on the tile's cell.
            flyXAnimation.To = TilePos(myCubes[ordinal].placement).OffsetX;
            flyYAnimation.To = TilePos(myCubes[ordinal].placement).OffsetY;
            flyZAnimation.To = TilePos(myCubes[ordinal].placement).OffsetZ;
            flyZAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(GetDelay()));
            TranslateTransform3D flyZ = new TranslateTransform3D();
            flyZ.BeginAnimation(TranslateTransform3D.OffsetZProperty, flyZAnimation, HandoffBehavior.Compose);
            flyXAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(GetDelay()));
            TranslateTransform3D flyX = new TranslateTransform3D();
            flyX.BeginAnimation(TranslateTransform3D.OffsetXProperty, flyXAnimation, HandoffBehavior.Compose);
            flyYAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(GetDelay()));
            TranslateTransform3D flyY = new TranslateTransform3D();
            flyY.BeginAnimation(TranslateTransform3D.OffsetYProperty, flyYAnimation, HandoffBehavior.Compose);
            // No TilePos child is added here, unlike RemoveTile. The animated values are already
            // absolute, and adding the grid position as well would land the tile at twice its
            // offset.
            cube1TransformGroup = new Transform3DGroup();
            cube1TransformGroup.Children.Add(flyZ);
            cube1TransformGroup.Children.Add(flyY);
            cube1TransformGroup.Children.Add(flyX);
            myCubes[ordinal].group.Transform = cube1TransformGroup;

        }

        //	Get a 3D point at the side or corner from which to fly a resurrected block
        private TranslateTransform3D GetRandomFrom(int ordinal)
        {
            // Each array is an {X, Y} start offset in scene units. Only its index in
            // DirectionArray decides when it is used.
            int[] NW = new int[2] { -4, -4 };
            int[] W = new int[2] { -4, 0 };
            int[] N = new int[2] { 0, 4 };
            int[] NE = new int[2] { 4, 4 };
            int[] E = new int[2] { 4, 0 };
            int[] SE = new int[2] { 4, -4 };
            int[] S = new int[2] { 0, -4 };
            int[] SW = new int[2] { -4, 4 };
            int[][] DirectionArray = new int[8][] { NW, W, N, NE, E, SE, S, SW };
            TranslateTransform3D temp = new TranslateTransform3D(0, 0, 0);
            // Cubes cycle through the eight offsets by ordinal: 13 % 8 = 5 selects {4, -4}. A
            // negative ordinal gives a negative remainder in C#, and indexing with it throws
            // IndexOutOfRangeException.
            int direction = ordinal % 8;
            temp.OffsetX = DirectionArray[direction][0];
            temp.OffsetY = DirectionArray[direction][1];
            // Every start point gets the same depth, TOONEAR.
            temp.OffsetZ = TOONEAR;
            return temp;
        }

        public void MoveTileGreen(int toX, int toY, int tileOrdinal, int nx)
        {
            // OnFallColorTileInGreen runs first, with null as its second argument, and the same
            // move as MoveTile follows.
            OnFallColorTileInGreen(tileOrdinal, null);
            MoveTile(toX, toY, tileOrdinal, nx);
        }

        // Move a tile
        //
        //	Animate a tile from one place to another
        //
        public void MoveTile(int toX, int toY, int tileOrdinal, int nx)
        {
            int oldOrdinal = myCubes[tileOrdinal].placement;
            int speed = GetDelay();
            // placement switches to the destination at once, before the animation ends, so other
            // code sees the new cell during the glide. nx is the row width: with nx = 8, toX = 3
            // and toY = 2 the cell is 19.
            myCubes[tileOrdinal].placement = toY * nx + toX;
            if (Terminate == true)
            {
                speed = GetDelay() / 3;
            }
            else
            {
                speed = GetDelay();
            }
            // A stop (50) given while the demo's link showed stays a stop.
            if (pauseDemo != 50)
                pauseDemo = 2;
            // Both ends come from TilePos, so X and Y are animated in absolute scene coordinates
            // from the old cell to the new one.
            DoubleAnimation moveAnimationX = new DoubleAnimation()
            {
                From = TilePos(oldOrdinal).OffsetX,
                To = TilePos((toY) * nx + (toX)).OffsetX,
                Duration = new Duration(TimeSpan.FromMilliseconds(speed))
            };
            TranslateTransform3D moveTileX = new TranslateTransform3D();
            moveTileX.BeginAnimation(TranslateTransform3D.OffsetXProperty, moveAnimationX);
            DoubleAnimation moveAnimationY = new DoubleAnimation()
            {
                From = TilePos(oldOrdinal).OffsetY,
                To = TilePos((toY) * nx + (toX)).OffsetY,
                Duration = new Duration(TimeSpan.FromMilliseconds(speed))
            };
            TranslateTransform3D moveTileY = new TranslateTransform3D();
            moveTileY.BeginAnimation(TranslateTransform3D.OffsetYProperty, moveAnimationY);
            // The new group holds only X and Y translations. Any depth the cube had from an
            // earlier transform, such as a loaded Z order, is not carried over.
            cube1TransformGroup = new Transform3DGroup();
            cube1TransformGroup.Children.Add(moveTileX);
            cube1TransformGroup.Children.Add(moveTileY);
            myCubes[tileOrdinal].group.Transform = cube1TransformGroup;
        }

        //
        //	Construct the 3D model that will hold the viewport
        //
        public void LoadBoard(int siz, int oldSize)
        {
            ModelVisual3D modelVisual = new ModelVisual3D();
            // A new board starts with no first marker selected.
            firstMarker = null;
            // Old cubes are looked up by index up to oldSize. Each removal is guarded, so a
            // missing entry or index does not stop the loop.
            for (int a = 0; a < oldSize; a++)
            {
                try
                {
                    allModels.Children.Remove(myCubes[a].group);
                }
                catch { }
            }
            // The lights are taken out of allModels along with the cubes.
            try
            {
                allModels.Children.Remove(myAmbLight);
            }
            catch { }
            try
            {
                allModels.Children.Remove(myDLight);
            }
            catch { }
            modelVisual.Content = allModels;
            try
            {
                myViewport.Children.Remove(modelVisual);
            }
            catch { }
            // These clears empty the viewport and allModels whatever the guarded removals above
            // managed to do.
            myViewport.Children.Clear();
            allModels.Children.Clear();
            // InitializeComp runs before the loop below. That loop reads myCubes and
            // loadedZorderForCubes at indices 0 through siz-1, so both must hold at least siz
            // entries at that point.
            InitializeComp(siz, false);
            for (int a = 0; a < siz; a++)
            {
                TranslateTransform3D flyZ = TilePos(myCubes[a].placement);
                // Each cube gets its grid X and Y from TilePos, but its depth from
                // loadedZorderForCubes. The cube therefore appears at the stored depth rather than
                // at TilePos's own Z.
                flyZ.OffsetZ = loadedZorderForCubes[a];

                cube1TransformGroup = new Transform3DGroup();
                cube1TransformGroup.Children.Add(flyZ);
                myCubes[a].group.Transform = cube1TransformGroup;
            }
            // The mouseKeyboard setting is passed straight to ShowDisCurs as its argument.
            if (Shisen.Properties.Settings.Default.mouseKeyboard == true)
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
