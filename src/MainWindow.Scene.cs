/*
 * Builds the 3D tile board for the Shisen-Sho window in WPF. DrawMeshes fills the shared face
 * meshes (six cube sides plus a cursor quad) from the half-extents x, y and z, and on a full draw
 * it also picks the side materials for the tile set. DrawSomeModels sets up both cameras and the
 * lights, and creates one TileCube per grid cell. It then gives each cube's group the shared face
 * models, with only the picture face cloned per cube, and adds everything to the viewport. The
 * suppress3D setting switches between tiles placed at once under the orthographic camera and tiles
 * animated in under the perspective camera.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using System.Windows.Resources;

using System.Windows.Interop;
namespace Shisen
{
	/// <summary>
	/// Shisen-Sho game.
	/// </summary>
	public partial class MainWindow : Window
	{
		#region
		/// <summary>
		/// Builds an nx by ny grid of cubes. Cells are indexed row-major as j*nx+i, so with nx=14
		/// the cell at column 3, row 2 is index 31, and the same index is used for myCubes, the
		/// loaded arrays and GetField.
		/// </summary>
		private void DrawSomeModels(int nx, int ny)
		{
			myViewport.Name="myViewport";
			ModelVisual3D theVisuals = new ModelVisual3D();
			// The perspective camera stands at z=15 and looks mostly down -z with a small +y tilt
			// toward the board. Its x position depends only on whether the grid is 14 wide.
			myPCamera.FarPlaneDistance = 59;
			myPCamera.NearPlaneDistance = 1;
			myPCamera.Position = new System.Windows.Media.Media3D.Point3D(nx == 14? 0.1 : 0.3, -1.0, 15.0);
			myPCamera.LookDirection = new System.Windows.Media.Media3D.Vector3D(0, 1.6, -15);
			myPCamera.UpDirection = new System.Windows.Media.Media3D.Vector3D(0.0, 3.0, 0.0);
			SetCameraFieldOfView(myViewport.ActualWidth, myViewport.ActualHeight);
			// The orthographic camera sits lower and to the left with its own look and up vectors.
			// SwitchCamera decides which of the two cameras the viewport uses.
			myOCamera.FarPlaneDistance = 29;
			myOCamera.NearPlaneDistance = 1;
			myOCamera.Position = new System.Windows.Media.Media3D.Point3D(-2, -3.8, 15);
			myOCamera.LookDirection = new System.Windows.Media.Media3D.Vector3D(2, 4.8, -15);
			myOCamera.UpDirection = new System.Windows.Media.Media3D.Vector3D(0.02, 2, 0.5);
			// A white directional light plus white ambient light. Both are added to allModels only
			// after all the cubes.
			myDLight.Color = Colors.White;
			myDLight.Direction = new Vector3D(7.0, -7.0, -9.0);
			myAmbLight.Color = Colors.White;
			// Labels each mesh and model through the name dependency property. These labels are
			// plain strings and do not affect rendering.
			side1Plane.SetValue(name, "side 1 Plane");
			side2Plane.SetValue(name, "side 2 Plane");
			side3Plane.SetValue(name, "side 3 Plane");
			side4Plane.SetValue(name, "side 4 Plane");
			side5Plane.SetValue(name, "side 5 Plane");
			side6Plane.SetValue(name, "side 6 Plane");
			side1.SetValue(name, "Side 1");
			side2.SetValue(name, "Cube 1  Side 2");
			side3.SetValue(name, "Side 3");
			side4.SetValue(name, "Side 4");
			side5.SetValue(name, "Side 5");
			side6.SetValue(name, "Side 6");
			// The geometries are assigned by reference, so every cube that later gets these face
			// models shares the same mesh objects. A later DrawMeshes resize that refills the
			// planes therefore reshapes every cube at once.
			side2.Geometry = side2Plane;
			side6.Geometry = side6Plane;
			side1.Geometry = side1Plane;
			side3.Geometry = side3Plane;
			side4.Geometry = side4Plane;
			side5.Geometry = side5Plane;

			// The cursor material is opaque magenta in the color but drawn at 40% brush opacity,
			// so the tile face under the cursor quad stays visible.
			SolidColorBrush rubberBrush = new SolidColorBrush(Color.FromArgb(255, 255, 0, 255)) { Opacity=0.4 };
			disCursMaterial = new DiffuseMaterial(rubberBrush);
			disCurs.Material = disCursMaterial;
			disCurs.SetValue(name, "Side 2");
			disCurs.Geometry = disCursPlane;
			disCursModel.Children.Add(disCurs);

			// Replaces any previous cube array with a fresh one of nx*ny entries.
			myCubes = new TileCube[nx*ny];

			for (int j=0; j<ny; j++)
			{
				for (int i=0; i<nx; i++)
				{
					// A loaded game takes both the tile value and the placement from the loaded
					// arrays. A new game takes the tile from GetField, and each cube's placement
					// equals its own index.
					if (LoadGame)
						myCubes[j*nx+i] = new TileCube(j*nx+i, loadedTileForCubes[j*nx+i]) {placement = loadedPlacementForCubes[j*nx+i], tile = loadedTileForCubes[j*nx+i]};
					else
						myCubes[j*nx+i] = new TileCube(j*nx+i, GetField(j*nx+i)) {placement = j*nx+i, tile = GetField(j*nx+i)};

					// With suppress3D the cube is translated straight to TilePos of its placement
					// and nothing animates.
					if (Properties.Settings.Default.suppress3D)
					{
						TranslateTransform3D translation = TilePos(myCubes[j*nx+i].placement);
						cube1TransformGroup = new Transform3DGroup();
						cube1TransformGroup.Children.Add(translation);
						myCubes[j*nx+i].group.Transform = cube1TransformGroup;
					}
					else
					{
						// Otherwise the cube starts at a random translation from GetRandomFrom and
						// moves to TilePos of its placement.
						TranslateTransform3D startTranslation = GetRandomFrom(j*nx+i);

						#region CubeAnim
						DoubleAnimation Dax = new DoubleAnimation();
						DoubleAnimation Day = new DoubleAnimation();
						DoubleAnimation Daz = new DoubleAnimation();
						Day.From = startTranslation.OffsetY;
						Daz.From = startTranslation.OffsetZ;
						Dax.From = startTranslation.OffsetX;
						Day.To = TilePos(myCubes[j*nx+i].placement).OffsetY;
						Daz.To = TilePos(myCubes[j*nx+i].placement).OffsetZ;
						Dax.To = TilePos(myCubes[j*nx+i].placement).OffsetX;
						// Each axis gets its own TranslateTransform3D and its own GetDelay
						// duration. The three offsets can therefore arrive at different times,
						// giving a curved path rather than a straight line.
						Daz.Duration = new Duration(TimeSpan.FromMilliseconds(GetDelay()));
						TranslateTransform3D translationZ = new TranslateTransform3D();
						translationZ.BeginAnimation(TranslateTransform3D.OffsetZProperty, Daz, HandoffBehavior.Compose);
						Dax.Duration = new Duration(TimeSpan.FromMilliseconds(GetDelay()));
						TranslateTransform3D translationX = new TranslateTransform3D();
						translationX.BeginAnimation(TranslateTransform3D.OffsetXProperty, Dax, HandoffBehavior.Compose);
						Day.Duration = new Duration(TimeSpan.FromMilliseconds(GetDelay()));
						TranslateTransform3D translationY = new TranslateTransform3D();
						translationY.BeginAnimation(TranslateTransform3D.OffsetYProperty, Day, HandoffBehavior.Compose);
						#endregion

						// Each of the three translations animates one axis and leaves the other
						// two offsets at zero. Translations commute, so the group's order does not
						// matter and the sum ends exactly at TilePos.
						cube1TransformGroup = new Transform3DGroup();
						cube1TransformGroup.Children.Add(translationZ);
						cube1TransformGroup.Children.Add(translationY);
						cube1TransformGroup.Children.Add(translationX);
						myCubes[j*nx+i].group.Transform = cube1TransformGroup;
					}
				}
			}


			// The same side1, side3, side4, side5 and side6 instances are added to every cube's
			// group. Only side2 is specialised per cube.
			for (int ordinal=0; ordinal<nx*ny; ordinal++)
			{
				myCubes[ordinal].group.Children.Add(side1);
				side2.SetValue(name, string.Format("{0}", ordinal));
				// Tile values are treated as 1-based, so tile 1 uses brush[0] and a tile of 0
				// would index out of range.
				side2.Material = new DiffuseMaterial(brush[myCubes[ordinal].tile-1]);

				// SetTileOrdinal runs only for a new game, after side2 has been given this cube's
				// name and material.
				if (LoadGame == false)
				{
					SetTileOrdinal(ordinal);
				}

				// The clone snapshots side2 with this cube's name and material. The next loop pass
				// can then overwrite the shared side2 without changing cubes that are already
				// built.
				myCubes[ordinal].side2 = side2.Clone();
				myCubes[ordinal].side3 = side3;
				myCubes[ordinal].side4 = side4;
				myCubes[ordinal].side5 = side5;
				myCubes[ordinal].side6 = side6;


				myCubes[ordinal].group.Children.Add(myCubes[ordinal].side2);
				myCubes[ordinal].group.Children.Add(side3);
				myCubes[ordinal].group.Children.Add(side4);
				myCubes[ordinal].group.Children.Add(side5);
				myCubes[ordinal].group.Children.Add(side6);
			}

			// Adds the cube groups to the scene in the same row-major order as their indices.
			for (int j=0; j<ny; j++)
			{
				for (int i=0; i<nx; i++)
				{
					allModels.Children.Add(myCubes[j*nx+i].group);
				}
			}


			// The cursor model and the lights are added after the cubes. The whole group then
			// becomes the content of a new visual that is added to the viewport.
			allModels.Children.Add(disCursModel);
			allModels.Children.Add(myAmbLight);
			allModels.Children.Add(myDLight);
			// The camera is chosen here instead of above, because both cameras are fully
			// configured by this point.
			SwitchCamera();
			theVisuals.Content = allModels;
			myViewport.Children.Add(theVisuals);
		}


		/// <summary>
		/// Points the viewport at the orthographic camera when suppress3D is set, and at the
		/// perspective camera otherwise. It is public so the view can follow a later change of the
		/// setting.
		/// </summary>
		public void SwitchCamera()
		{
			if (Shisen.Properties.Settings.Default.suppress3D)
			{
				myViewport.Camera = myOCamera;
			}
			else
			{
				myViewport.Camera = myPCamera;
			}
		}
		#endregion


		/// <summary>
		/// Each face is written as two triangles from six positions, with the shared corners
		/// duplicated and indices 0 to 5 in order. Add appends, so resizeonly first clears every
		/// collection. Without clearing, a second call would stack a second copy of each face.
		/// </summary>
		private void DrawMeshes(int tsOrdinal, bool resizeonly)
		{
			if (resizeonly)
			{
				side1Plane.Positions.Clear();
				side1Plane.TriangleIndices.Clear();
				side1Plane.Normals.Clear();
				side1Plane.TextureCoordinates.Clear();

				side2Plane.Positions.Clear();
				side2Plane.TriangleIndices.Clear();
				side2Plane.Normals.Clear();
				side2Plane.TextureCoordinates.Clear();

				side3Plane.Positions.Clear();
				side3Plane.TriangleIndices.Clear();
				side3Plane.Normals.Clear();
				side3Plane.TextureCoordinates.Clear();

				side4Plane.Positions.Clear();
				side4Plane.TriangleIndices.Clear();
				side4Plane.Normals.Clear();
				side4Plane.TextureCoordinates.Clear();

				side5Plane.Positions.Clear();
				side5Plane.TriangleIndices.Clear();
				side5Plane.Normals.Clear();
				side5Plane.TextureCoordinates.Clear();

				side6Plane.Positions.Clear();
				side6Plane.TriangleIndices.Clear();
				side6Plane.Normals.Clear();
				side6Plane.TextureCoordinates.Clear();

				disCursPlane.Positions.Clear();
				disCursPlane.TriangleIndices.Clear();
				disCursPlane.Normals.Clear();
				disCursPlane.TextureCoordinates.Clear();
			}

			// Front !!!
			side1Plane.Positions.Add(new Point3D(-x, -y, -z));
			// Face at z=-z with normal (0,0,-1). Its corners run (-x,-y), (-x,y), (x,y), which is
			// counter-clockwise when seen from -z, so WPF treats that side as the front.
			side1Plane.Positions.Add(new Point3D(-x, y, -z));
			side1Plane.Positions.Add(new Point3D(x, y, -z));
			side1Plane.Positions.Add(new Point3D(x, y, -z));
			side1Plane.Positions.Add(new Point3D(x, -y, -z));
			side1Plane.Positions.Add(new Point3D(-x, -y, -z));
			side1Plane.TriangleIndices.Add(0);
			side1Plane.TriangleIndices.Add(1);
			side1Plane.TriangleIndices.Add(2);
			side1Plane.TriangleIndices.Add(3);
			side1Plane.TriangleIndices.Add(4);
			side1Plane.TriangleIndices.Add(5);
			side1Plane.Normals.Add(new Vector3D(0, 0, -1));
			side1Plane.Normals.Add(new Vector3D(0, 0, -1));
			side1Plane.Normals.Add(new Vector3D(0, 0, -1));
			side1Plane.Normals.Add(new Vector3D(0, 0, -1));
			side1Plane.Normals.Add(new Vector3D(0, 0, -1));
			side1Plane.Normals.Add(new Vector3D(0, 0, -1));
			side1Plane.TextureCoordinates.Add(new System.Windows.Point(1, 0));
			side1Plane.TextureCoordinates.Add(new System.Windows.Point(1, 1));
			side1Plane.TextureCoordinates.Add(new System.Windows.Point(0, 1));
			side1Plane.TextureCoordinates.Add(new System.Windows.Point(0, 1));
			side1Plane.TextureCoordinates.Add(new System.Windows.Point(0, 0));
			side1Plane.TextureCoordinates.Add(new System.Windows.Point(1, 0));


			// BACK !!! 2
			side2Plane.Positions.Add(new Point3D(-x, -y, z));
			// Face at z=+z, wound counter-clockwise as seen from +z. This is the face that gets
			// the per-cube tile brush. Texture v grows downward, so the bottom corners get v=1 to
			// keep the picture upright.
			side2Plane.Positions.Add(new Point3D(x, -y, z));
			side2Plane.Positions.Add(new Point3D(x, y, z));
			side2Plane.Positions.Add(new Point3D(x, y, z));
			side2Plane.Positions.Add(new Point3D(-x, y, z));
			side2Plane.Positions.Add(new Point3D(-x, -y, z));
			side2Plane.TriangleIndices.Add(0);
			side2Plane.TriangleIndices.Add(1);
			side2Plane.TriangleIndices.Add(2);
			side2Plane.TriangleIndices.Add(3);
			side2Plane.TriangleIndices.Add(4);
			side2Plane.TriangleIndices.Add(5);
			side2Plane.Normals.Add(new Vector3D(0, 0, 1));
			side2Plane.Normals.Add(new Vector3D(0, 0, 1));
			side2Plane.Normals.Add(new Vector3D(0, 0, 1));
			side2Plane.Normals.Add(new Vector3D(0, 0, 1));
			side2Plane.Normals.Add(new Vector3D(0, 0, 1));
			side2Plane.Normals.Add(new Vector3D(0, 0, 1));
			side2Plane.TextureCoordinates.Add(new System.Windows.Point(0, 1));
			side2Plane.TextureCoordinates.Add(new System.Windows.Point(1, 1));
			side2Plane.TextureCoordinates.Add(new System.Windows.Point(1, 0));
			side2Plane.TextureCoordinates.Add(new System.Windows.Point(1, 0));
			side2Plane.TextureCoordinates.Add(new System.Windows.Point(0, 0));
			side2Plane.TextureCoordinates.Add(new System.Windows.Point(0, 1));

			// Bottom 3
			side3Plane.Positions.Add(new Point3D(-x, -y, -z));
			// Face at y=-y with normal (0,-1,0). It receives the bottom-side material.
			side3Plane.Positions.Add(new Point3D(x, -y, -z));
			side3Plane.Positions.Add(new Point3D(x, -y, z));
			side3Plane.Positions.Add(new Point3D(x, -y, z));
			side3Plane.Positions.Add(new Point3D(-x, -y, z));
			side3Plane.Positions.Add(new Point3D(-x, -y, -z));
			side3Plane.TriangleIndices.Add(0);
			side3Plane.TriangleIndices.Add(1);
			side3Plane.TriangleIndices.Add(2);
			side3Plane.TriangleIndices.Add(3);
			side3Plane.TriangleIndices.Add(4);
			side3Plane.TriangleIndices.Add(5);
			side3Plane.Normals.Add(new Vector3D(0, -1, 0));
			side3Plane.Normals.Add(new Vector3D(0, -1, 0));
			side3Plane.Normals.Add(new Vector3D(0, -1, 0));
			side3Plane.Normals.Add(new Vector3D(0, -1, 0));
			side3Plane.Normals.Add(new Vector3D(0, -1, 0));
			side3Plane.Normals.Add(new Vector3D(0, -1, 0));
			side3Plane.TextureCoordinates.Add(new System.Windows.Point(0, 0));
			side3Plane.TextureCoordinates.Add(new System.Windows.Point(1, 0));
			side3Plane.TextureCoordinates.Add(new System.Windows.Point(1, 1));
			side3Plane.TextureCoordinates.Add(new System.Windows.Point(1, 1));
			side3Plane.TextureCoordinates.Add(new System.Windows.Point(0, 1));
			side3Plane.TextureCoordinates.Add(new System.Windows.Point(0, 0));

			// Right 4
			side4Plane.Positions.Add(new Point3D(x, -y, -z));
			// Face at x=+x with normal (1,0,0). It receives the right-side material.
			side4Plane.Positions.Add(new Point3D(x, y, -z));
			side4Plane.Positions.Add(new Point3D(x, y, z));
			side4Plane.Positions.Add(new Point3D(x, y, z));
			side4Plane.Positions.Add(new Point3D(x, -y, z));
			side4Plane.Positions.Add(new Point3D(x, -y, -z));
			side4Plane.TriangleIndices.Add(0);
			side4Plane.TriangleIndices.Add(1);
			side4Plane.TriangleIndices.Add(2);
			side4Plane.TriangleIndices.Add(3);
			side4Plane.TriangleIndices.Add(4);
			side4Plane.TriangleIndices.Add(5);
			side4Plane.Normals.Add(new Vector3D(1, 0, 0));
			side4Plane.Normals.Add(new Vector3D(1, 0, 0));
			side4Plane.Normals.Add(new Vector3D(1, 0, 0));
			side4Plane.Normals.Add(new Vector3D(1, 0, 0));
			side4Plane.Normals.Add(new Vector3D(1, 0, 0));
			side4Plane.Normals.Add(new Vector3D(1, 0, 0));
			side4Plane.TextureCoordinates.Add(new System.Windows.Point(1, 0));
			side4Plane.TextureCoordinates.Add(new System.Windows.Point(1, 1));
			side4Plane.TextureCoordinates.Add(new System.Windows.Point(0, 1));
			side4Plane.TextureCoordinates.Add(new System.Windows.Point(0, 1));
			side4Plane.TextureCoordinates.Add(new System.Windows.Point(0, 0));
			side4Plane.TextureCoordinates.Add(new System.Windows.Point(1, 0));



			// Up 5
			side5Plane.Positions.Add(new Point3D(x, y, -z));
			// Face at y=+y with normal (0,1,0). Only the first tile-set group below gives it a
			// material.
			side5Plane.Positions.Add(new Point3D(-x, y, -z));
			side5Plane.Positions.Add(new Point3D(-x, y, z));
			side5Plane.Positions.Add(new Point3D(-x, y, z));
			side5Plane.Positions.Add(new Point3D(x, y, z));
			side5Plane.Positions.Add(new Point3D(x, y, -z));
			side5Plane.TriangleIndices.Add(0);
			side5Plane.TriangleIndices.Add(1);
			side5Plane.TriangleIndices.Add(2);
			side5Plane.TriangleIndices.Add(3);
			side5Plane.TriangleIndices.Add(4);
			side5Plane.TriangleIndices.Add(5);
			side5Plane.Normals.Add(new Vector3D(0, 1, 0));
			side5Plane.Normals.Add(new Vector3D(0, 1, 0));
			side5Plane.Normals.Add(new Vector3D(0, 1, 0));
			side5Plane.Normals.Add(new Vector3D(0, 1, 0));
			side5Plane.Normals.Add(new Vector3D(0, 1, 0));
			side5Plane.Normals.Add(new Vector3D(0, 1, 0));
			side5Plane.TextureCoordinates.Add(new System.Windows.Point(1, 1));
			side5Plane.TextureCoordinates.Add(new System.Windows.Point(0, 1));
			side5Plane.TextureCoordinates.Add(new System.Windows.Point(0, 0));
			side5Plane.TextureCoordinates.Add(new System.Windows.Point(0, 0));
			side5Plane.TextureCoordinates.Add(new System.Windows.Point(1, 0));
			side5Plane.TextureCoordinates.Add(new System.Windows.Point(1, 1));



			// Left 6
			side6Plane.Positions.Add(new Point3D(-x, y, -z));
			// Face at x=-x with normal (-1,0,0). It receives the left-side material.
			side6Plane.Positions.Add(new Point3D(-x, -y, -z));
			side6Plane.Positions.Add(new Point3D(-x, -y, z));
			side6Plane.Positions.Add(new Point3D(-x, -y, z));
			side6Plane.Positions.Add(new Point3D(-x, y, z));
			side6Plane.Positions.Add(new Point3D(-x, y, -z));
			side6Plane.TriangleIndices.Add(0);
			side6Plane.TriangleIndices.Add(1);
			side6Plane.TriangleIndices.Add(2);
			side6Plane.TriangleIndices.Add(3);
			side6Plane.TriangleIndices.Add(4);
			side6Plane.TriangleIndices.Add(5);
			side6Plane.Normals.Add(new Vector3D(-1, 0, 0));
			side6Plane.Normals.Add(new Vector3D(-1, 0, 0));
			side6Plane.Normals.Add(new Vector3D(-1, 0, 0));
			side6Plane.Normals.Add(new Vector3D(-1, 0, 0));
			side6Plane.Normals.Add(new Vector3D(-1, 0, 0));
			side6Plane.Normals.Add(new Vector3D(-1, 0, 0));
			side6Plane.TextureCoordinates.Add(new System.Windows.Point(0, 1));
			side6Plane.TextureCoordinates.Add(new System.Windows.Point(0, 0));
			side6Plane.TextureCoordinates.Add(new System.Windows.Point(1, 0));
			side6Plane.TextureCoordinates.Add(new System.Windows.Point(1, 0));
			side6Plane.TextureCoordinates.Add(new System.Windows.Point(1, 1));
			side6Plane.TextureCoordinates.Add(new System.Windows.Point(0, 1));

			// The cursor quad copies the +z face but sits at 1.2 times z, so with z=0.5 it lies at
			// 0.6, just outside the tile face. It is drawn over that face instead of sharing its
			// depth.
			disCursPlane.Positions.Add(new Point3D(-x, -y, z *1.2));
			disCursPlane.Positions.Add(new Point3D(x, -y, z * 1.2));
			disCursPlane.Positions.Add(new Point3D(x, y, z *1.2));
			disCursPlane.Positions.Add(new Point3D(x, y, z * 1.2));
			disCursPlane.Positions.Add(new Point3D(-x, y, z *1.2));
			disCursPlane.Positions.Add(new Point3D(-x, -y, z*1.2));
			disCursPlane.TriangleIndices.Add(0);
			disCursPlane.TriangleIndices.Add(1);
			disCursPlane.TriangleIndices.Add(2);
			disCursPlane.TriangleIndices.Add(3);
			disCursPlane.TriangleIndices.Add(4);
			disCursPlane.TriangleIndices.Add(5);
			disCursPlane.Normals.Add(new Vector3D(0, 0, 1));
			disCursPlane.Normals.Add(new Vector3D(0, 0, 1));
			disCursPlane.Normals.Add(new Vector3D(0, 0, 1));
			disCursPlane.Normals.Add(new Vector3D(0, 0, 1));
			disCursPlane.Normals.Add(new Vector3D(0, 0, 1));
			disCursPlane.Normals.Add(new Vector3D(0, 0, 1));
			disCursPlane.TextureCoordinates.Add(new System.Windows.Point(0, 1));
			disCursPlane.TextureCoordinates.Add(new System.Windows.Point(1, 1));
			disCursPlane.TextureCoordinates.Add(new System.Windows.Point(1, 0));
			disCursPlane.TextureCoordinates.Add(new System.Windows.Point(1, 0));
			disCursPlane.TextureCoordinates.Add(new System.Windows.Point(0, 0));
			disCursPlane.TextureCoordinates.Add(new System.Windows.Point(0, 1));

			// These brushes are created on every call but used only on a full draw.
			ImageBrush freesideBrush = new ImageBrush();
			ImageBrush freesidebottomBrush = new ImageBrush();
			ImageBrush freesiderightBrush = new ImageBrush();

			// A resize-only call leaves all the materials as they were and rebuilds just the
			// geometry.
			if (resizeonly == false)
			{
				switch (tsOrdinal)
				{
					// Tile sets 1, 10 and 11 use the "11" side images, and the top face reuses the
					// right-side image. side2 keeps whatever material it already had.
					case 1:
					case 10:
					case 11:
						freesideBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/leftSide11.png"));
						freesidebottomBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/bottomSide11.png"));
						freesiderightBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/rightSide11.png"));

						side3.Material = new DiffuseMaterial(freesidebottomBrush);
						side4.Material = new DiffuseMaterial(freesiderightBrush);
						side5.Material = new DiffuseMaterial(freesiderightBrush);
						side6.Material = new DiffuseMaterial(freesideBrush);
						break;

					// Tile sets 2, 7, 9 and 15 to 18 use the plain side images and reset side2 to
					// side2Material. They leave the top face's material unchanged.
					case 2:
					case 7:
					case 9:
					case 15:
					case 16:
					case 17:
					case 18:
						freesideBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/leftSide.png"));
						freesidebottomBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/bottomSide.png"));
						freesiderightBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/rightSide.png"));

						side2.Material = side2Material;
						side3.Material = new DiffuseMaterial(freesidebottomBrush);
						side4.Material = new DiffuseMaterial(freesiderightBrush);
						side6.Material = new DiffuseMaterial(freesideBrush);
						break;
					default:
						// Every other tile set gets solid colors from row tsOrdinal of TileLeft,
						// TileBottom and TileRight, with columns 0 to 3 used as alpha, red, green
						// and blue. Each value passes through a byte cast, so only its low 8 bits
						// reach the color.
						myLeftBrush = new SolidColorBrush(Color.FromArgb((byte)TileLeft[tsOrdinal, 0], (byte)TileLeft[tsOrdinal, 1], (byte)TileLeft[tsOrdinal, 2], (byte)TileLeft[tsOrdinal, 3]));
						myBottomBrush = new SolidColorBrush(Color.FromArgb((byte)TileBottom[tsOrdinal, 0], (byte)TileBottom[tsOrdinal, 1], (byte)TileBottom[tsOrdinal, 2], (byte)TileBottom[tsOrdinal, 3]));
						myRightBrush = new SolidColorBrush(Color.FromArgb((byte)TileRight[tsOrdinal, 0], (byte)TileRight[tsOrdinal, 1], (byte)TileRight[tsOrdinal, 2], (byte)TileRight[tsOrdinal, 3]));
						side3.Material = new DiffuseMaterial(myBottomBrush);
						side4.Material = new DiffuseMaterial(myRightBrush);
						side6.Material = new DiffuseMaterial(myLeftBrush);
						side2.Material = side2Material;
						break;
				}
			}
		}

	}
}
