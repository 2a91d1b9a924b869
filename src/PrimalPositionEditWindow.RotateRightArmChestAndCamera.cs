/*
 * Poses the right arm, elbow and hand and two chest joints of a 3D model by rotating the transform
 * matrices of their meshes, orbits the camera with the mouse, and maps a picked mesh to a part
 * name. Each joint's current angle is kept in LastSlider (indices 14 to 19) or servos[2], and
 * every rotate method turns its meshes by the difference between that stored angle and the new
 * one, then stores the new one. A joint that hangs on other joints first sets those to 0, rotates
 * about its fixed pivot, and then restores them from the child joint outward to the root.
 * MoveCamera keeps LastCursorPosition as its only state between calls, and HitTestDown selects a
 * part by comparing the hit visual with the model's mesh fields.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Controls;
using HidSharp;

namespace WPFPriviRel
{
    public partial class PrimalPositionEditWindow : Window
    {
        /// <summary>
        /// Sets the right arm joint to angle p in degrees, moving the arm, elbow and hand meshes
        /// together so the lower arm follows the arm.
        /// </summary>
        void RotateArmRight(double p) 
        {
            // The step is old minus new, so the total rotation applied so far is always minus the
            // stored angle. For example, going from 10 to 30 gives Delta = -20, and the total
            // becomes -30 degrees.
            double Delta = LastSlider[15] - p;
            // Exact comparison. An unchanged angle skips the shoulder zero-and-restore calls and
            // the matrix work entirely.
            if (Delta == 0) return;


            // Saved before the shoulder is set to 0, because the stored value is needed afterwards
            // to put the shoulder back.
            double ShoulderAngle = LastSlider[14];

 
            // The arm pivot below is a constant point. It matches the joint only while the parent
            // shoulder is at 0, so the shoulder is taken to 0 first.
            RotateShoulderRight(0);
         

            // Matrix3D is a value type, so M is a copy, and each rotated copy has to be assigned
            // back or the mesh does not move.
            Matrix3D M = this.armr00_Matrix.Matrix;
            // RotateAt appends a rotation of Delta degrees about the z axis through the arm pivot
            // after the mesh's existing transform. The same step repeats for every mesh of the
            // chain.
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), Delta), new Point3D(-64.501, 278.231, 0));
            armr00_Matrix.Matrix = M;

            M = this.armr01_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), Delta), new Point3D(-64.501, 278.231, 0));
            this.armr01_Matrix.Matrix = M;

            M = this.armr02_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), Delta), new Point3D(-64.501, 278.231, 0));
            this.armr02_Matrix.Matrix = M;

            M = this.armr03_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), Delta), new Point3D(-64.501, 278.231, 0));
            this.armr03_Matrix.Matrix = M;

            M = this.armr04_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), Delta), new Point3D(-64.501, 278.231, 0));
            this.armr04_Matrix.Matrix = M;

            M = this.armr05_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), Delta), new Point3D(-64.501, 278.231, 0));
            this.armr05_Matrix.Matrix = M;

            M = this.armr06_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), Delta), new Point3D(-64.501, 278.231, 0));
            this.armr06_Matrix.Matrix = M;

            M = this.armr07_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), Delta), new Point3D(-64.501, 278.231, 0));
            this.armr07_Matrix.Matrix = M;
            M = this.armr08_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), Delta), new Point3D(-64.501, 278.231, 0));
            this.armr08_Matrix.Matrix = M;
            M = this.armr09_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), Delta), new Point3D(-64.501, 278.231, 0));
            this.armr09_Matrix.Matrix = M;



            // The elbow and hand meshes get the same rotation so they stay attached to the rotated
            // upper arm.
            M = this.elbowr00_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), Delta), new Point3D(-64.501, 278.231, 0));
            this.elbowr00_Matrix.Matrix = M;
            M = this.elbowr01_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), Delta), new Point3D(-64.501, 278.231, 0));
            this.elbowr01_Matrix.Matrix = M;
            M = this.elbowr02_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), Delta), new Point3D(-64.501, 278.231, 0));
            this.elbowr02_Matrix.Matrix = M;
            M = this.elbowr03_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), Delta), new Point3D(-64.501, 278.231, 0));
            this.elbowr03_Matrix.Matrix = M;




            M = this.handr00_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), Delta), new Point3D(-64.501, 278.231, 0));
            this.handr00_Matrix.Matrix = M;
            M = this.handr01_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), Delta), new Point3D(-64.501, 278.231, 0));
            this.handr01_Matrix.Matrix = M;
            M = this.handr02_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), Delta), new Point3D(-64.501, 278.231, 0));
            this.handr02_Matrix.Matrix = M;
            M = this.handr03_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), Delta), new Point3D(-64.501, 278.231, 0));
            this.handr03_Matrix.Matrix = M;



            // Re-applies the saved shoulder angle on top of the new arm pose.
            RotateShoulderRight(ShoulderAngle);
          

            // Written last, so the next call measures its Delta from this angle.
            LastSlider[15] = p;
        }

        /// <summary>
        /// Sets the right elbow to angle p, rotating only the elbow and hand meshes about the y
        /// axis.
        /// </summary>
        void RotateElbowRight(double p) 
        {
            double Delta = LastSlider[16] - p;
            if (Delta == 0) return;

            // Both parent angles are saved because both parents are zeroed and later re-applied.
            double ShoulderAngle = LastSlider[14];
            double ArmAngle = LastSlider[15];

      
            // Parents are zeroed from the shoulder outward. They are restored in the opposite
            // order at the end.
            RotateShoulderRight(0);
            RotateArmRight(0);



            Matrix3D M = this.elbowr00_Matrix.Matrix;
            // With the y axis as rotation axis, the y component of the centre has no effect. Only
            // x = -63.428 and z = -15.188 place the pivot.
            M.RotateAt(new Quaternion(new Vector3D(0, 1, 0), Delta), new Point3D(-63.428, 0, -15.188));
            this.elbowr00_Matrix.Matrix = M;
            M = this.elbowr01_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 1, 0), Delta), new Point3D(-63.428, 0, -15.188));
            this.elbowr01_Matrix.Matrix = M;
            M = this.elbowr02_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 1, 0), Delta), new Point3D(-63.428, 0, -15.188));
            this.elbowr02_Matrix.Matrix = M;
            M = this.elbowr03_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 1, 0), Delta), new Point3D(-63.428, 0, -15.188));
            this.elbowr03_Matrix.Matrix = M;


            M = this.handr00_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 1, 0), Delta), new Point3D(-63.428, 0, -15.188));
            this.handr00_Matrix.Matrix = M;
            M = this.handr01_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 1, 0), Delta), new Point3D(-63.428, 0, -15.188));
            this.handr01_Matrix.Matrix = M;
            M = this.handr02_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 1, 0), Delta), new Point3D(-63.428, 0, -15.188));
            this.handr02_Matrix.Matrix = M;
            M = this.handr03_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 1, 0), Delta), new Point3D(-63.428, 0, -15.188));
            this.handr03_Matrix.Matrix = M;


            // Restores the arm before the shoulder, the reverse of the zeroing order, so each
            // joint is re-applied in its own unrotated frame before its parent moves it.
            RotateArmRight(ArmAngle);
            RotateShoulderRight(ShoulderAngle);


            // Stored after the parents are back, so later calls see the new elbow angle.
            LastSlider[16] = p;
        }


        /// <summary>
        /// Sets the right hand to angle p. All three parents are taken to 0, so the hand pivot, a
        /// constant point, matches the wrist.
        /// </summary>
        void RotateHandRight(double p) 
        {
            double Delta = LastSlider[17] - p;
            if (Delta == 0) return;

            double ShoulderAngle = LastSlider[14];
            double ArmAngle = LastSlider[15];
            double ElbowAngle = LastSlider[16];


            RotateShoulderRight(0);
            RotateArmRight(0);
            RotateElbowRight(0);



            Matrix3D M = this.handr00_Matrix.Matrix;
            // The hand pivot at (-86.428, 185.396, 0) is also a constant point, valid only while
            // shoulder, arm and elbow are at 0.
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), Delta), new Point3D(-86.428, 185.396, 0));
            this.handr00_Matrix.Matrix = M;
            M = this.handr01_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), Delta), new Point3D(-86.428, 185.396, 0));
            this.handr01_Matrix.Matrix = M;
            M = this.handr02_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), Delta), new Point3D(-86.428, 185.396, 0));
            this.handr02_Matrix.Matrix = M;
            M = this.handr03_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), Delta), new Point3D(-86.428, 185.396, 0));
            this.handr03_Matrix.Matrix = M;


            // Parents come back from the elbow up to the shoulder, using the values saved before
            // zeroing.
            RotateElbowRight(ElbowAngle);
            RotateArmRight(ArmAngle);
            RotateShoulderRight(ShoulderAngle);


            LastSlider[17] = p;
        }

        /// <summary>
        /// Root chest joint. It has no parent to zero, and it tilts every chest mesh about the x
        /// axis.
        /// </summary>
        void RotateChest00(double p) 
        {
            double Delta = LastSlider[18] - p;
            if (Delta == 0) return;

            Matrix3D M = this.chest00_Matrix.Matrix;
            // The pivot line runs along x, so only y = 270.231 and z = 3.536 matter. The same
            // rotation is applied to all nine chest meshes, both sides included.
            M.RotateAt(new Quaternion(new Vector3D(1, 0, 0), Delta), new Point3D(0, 270.231, 3.536));
            this.chest00_Matrix.Matrix = M;
            M = this.chest01_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(1, 0, 0), Delta), new Point3D(0, 270.231, 3.536));
            this.chest01_Matrix.Matrix = M;
            M = this.chest02_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(1, 0, 0), Delta), new Point3D(0, 270.231, 3.536));
            this.chest02_Matrix.Matrix = M;
            M = this.chestr03_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(1, 0, 0), Delta), new Point3D(0, 270.231, 3.536));
            this.chestr03_Matrix.Matrix = M;
            M = this.chestr04_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(1, 0, 0), Delta), new Point3D(0, 270.231, 3.536));
            this.chestr04_Matrix.Matrix = M;
            M = this.chestr05_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(1, 0, 0), Delta), new Point3D(0, 270.231, 3.536));
            this.chestr05_Matrix.Matrix = M;
            M = this.chestl03_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(1, 0, 0), Delta), new Point3D(0, 270.231, 3.536));
            this.chestl03_Matrix.Matrix = M;
            M = this.chestl04_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(1, 0, 0), Delta), new Point3D(0, 270.231, 3.536));
            this.chestl04_Matrix.Matrix = M;
            M = this.chestl05_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(1, 0, 0), Delta), new Point3D(0, 270.231, 3.536));
            this.chestl05_Matrix.Matrix = M;






            // Stored so the dependent chest methods can read and restore this angle.
            LastSlider[18] = p;
        }

        /// <summary>
        /// Second chest joint. It rotates the chest meshes other than chest00 about a lower x-axis
        /// pivot at (0, 225.839, 23.736).
        /// </summary>
        void RotateChest01(double p)
        {
            double Delta = LastSlider[19] - p;
            if (Delta == 0) return;

            double Angle00 = LastSlider[18];
        
            // After this call LastSlider[18] is 0, so the pivot below matches the unrotated model.
            RotateChest00(0);
         
            Matrix3D M = this.chest01_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(1, 0, 0), Delta), new Point3D(0, 225.839, 23.736));
            this.chest01_Matrix.Matrix = M;
            M = this.chest02_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(1, 0, 0), Delta), new Point3D(0, 225.839, 23.736));
            this.chest02_Matrix.Matrix = M;
            M = this.chestr03_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(1, 0, 0), Delta), new Point3D(0, 225.839, 23.736));
            this.chestr03_Matrix.Matrix = M;
            M = this.chestr04_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(1, 0, 0), Delta), new Point3D(0, 225.839, 23.736));
            this.chestr04_Matrix.Matrix = M;
            M = this.chestr05_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(1, 0, 0), Delta), new Point3D(0, 225.839, 23.736));
            this.chestr05_Matrix.Matrix = M;
            M = this.chestl03_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(1, 0, 0), Delta), new Point3D(0, 225.839, 23.736));
            this.chestl03_Matrix.Matrix = M;
            M = this.chestl04_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(1, 0, 0), Delta), new Point3D(0, 225.839, 23.736));
            this.chestl04_Matrix.Matrix = M;
            M = this.chestl05_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(1, 0, 0), Delta), new Point3D(0, 225.839, 23.736));
            this.chestl05_Matrix.Matrix = M;

          
            // Re-applies the root tilt, so chest01's rotation ends up inside the root's frame.
            RotateChest00(Angle00);
          

            LastSlider[19] = p;
        }

        /// <summary>
        /// Spreads the two side chest groups in mirror image. Its angle is kept in servos[2], not
        /// in LastSlider.
        /// </summary>
        void ServoChest(double p) 
        {
            double Delta = servos[2] - p;
            if (Delta == 0) return;

            double Angle00 = LastSlider[18];
            double Angle01 = LastSlider[19];

       
            // Trace: RotateChest00(0) sets LastSlider[18] to 0. RotateChest01(0) then reads
            // Angle00 = 0, so its own inner RotateChest00 calls find Delta = 0 and return at once.
            RotateChest00(0);
            RotateChest01(0);
      


            Matrix3D M = this.chestl03_Matrix.Matrix;
            // The left group turns by -Delta about a pivot at x = 26.003, and the right group
            // turns by +Delta about x = -25.997. Equal and opposite turns about mirrored pivots
            // keep the two sides symmetric.
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), -Delta), new Point3D(26.003, 261.259, 0));
            this.chestl03_Matrix.Matrix = M;
            M = this.chestl04_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), -Delta), new Point3D(26.003, 261.259, 0));
            this.chestl04_Matrix.Matrix = M;
            M = this.chestl05_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), -Delta), new Point3D(26.003, 261.259, 0));
            this.chestl05_Matrix.Matrix = M;


            M = this.chestr03_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), Delta), new Point3D(-25.997, 261.259, 0));
            this.chestr03_Matrix.Matrix = M;
            M = this.chestr04_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), Delta), new Point3D(-25.997, 261.259, 0));
            this.chestr04_Matrix.Matrix = M;
            M = this.chestr05_Matrix.Matrix;
            M.RotateAt(new Quaternion(new Vector3D(0, 0, 1), Delta), new Point3D(-25.997, 261.259, 0));
            this.chestr05_Matrix.Matrix = M;


            // The child is restored first. While RotateChest01 runs, LastSlider[18] is still 0, so
            // its inner chest00 calls do nothing, and RotateChest00 then tilts everything
            // together.
            RotateChest01(Angle01);
            RotateChest00(Angle00);


            // Recorded last, so the next servo step is measured from p.
            servos[2] = p;
        }

        //鼠标操作，三维坐标旋转矩阵
        void MoveCamera(Point Cursor_Pos) 
        {
            // Orbits the camera about the point (0, 0, -15) by the cursor movement since the last
            // call, one degree per unit moved. ModelView.Camera must be a PerspectiveCamera, or
            // the cast throws InvalidCastException.
            PerspectiveCamera myPerspectiveCamera = (PerspectiveCamera)ModelView.Camera;
            // Horizontal movement turns about the y axis. For example, moving the cursor 5 units
            // right gives 0 - 5 = -5 degrees.
            AxisAngleRotation3D myAxisAngleRotation3d = new AxisAngleRotation3D(new Vector3D(0, 1, 0), LastCursorPosition.X - Cursor_Pos.X);
            RotateTransform3D myRotateTransform3D = new RotateTransform3D(myAxisAngleRotation3d, new Point3D(0, 0, -15));
            Matrix3D NowMatrix = myRotateTransform3D.Value;
            Point3D p = myPerspectiveCamera.Position;
            Point3D tp = NowMatrix.Transform(p);

            myPerspectiveCamera.Position = tp;
            // Aiming at the orbit centre after each turn keeps that point in the middle of the
            // view.
            myPerspectiveCamera.LookDirection = new Point3D(0, 0, -15) - tp;

            // The vertical turn about the world x axis starts from the position already moved by
            // the horizontal turn, so the two turns are chained, not applied independently.
            myAxisAngleRotation3d = new AxisAngleRotation3D(new Vector3D(1, 0, 0), LastCursorPosition.Y - Cursor_Pos.Y);
            myRotateTransform3D = new RotateTransform3D(myAxisAngleRotation3d, new Point3D(0, 0, -15));
            NowMatrix = myRotateTransform3D.Value;
            p = myPerspectiveCamera.Position;
            tp = NowMatrix.Transform(p);
            myPerspectiveCamera.Position = tp;
            myPerspectiveCamera.LookDirection = new Point3D(0, 0, -15) - tp;
            // Stored so each call applies only the movement since the previous one. The field must
            // hold the start position before the first call, or the first move jumps by the whole
            // distance from that stored position.
            LastCursorPosition = Cursor_Pos;
        }


        


        //鼠标检测与选取的
        private HitTestResultBehavior HitTestDown(HitTestResult result)
        {
            // Each result is expected to be a mesh ray hit, whose VisualHit is compared by
            // reference with the model's ModelVisual3D fields.
            RayMeshGeometry3DHitTestResult rayResult = result as RayMeshGeometry3DHitTestResult;
            ModelVisual3D modelHit = rayResult.VisualHit as ModelVisual3D;

            // Runs on every callback, before any match, so the highlight of an earlier pick is
            // cleared even when this hit selects nothing.
            Reset_All_Brushes();

            #region
            // Stop ends the hit test at the first result that belongs to a known part. Later
            // results along the same ray are never seen.
            if (modelHit == shoulderl00 || modelHit == shoulderl01 || modelHit == shoulderl02 || modelHit == shoulderl03 || modelHit == shoulderl04)
            {
                Select_Organ("Shoulder_Left");
                return HitTestResultBehavior.Stop;
            }
            if (modelHit == arml00 || modelHit == arml01 || modelHit == arml02 || modelHit == arml03 || modelHit == arml04 || modelHit == arml05 || modelHit == arml06 || modelHit == arml07 || modelHit == arml08 || modelHit == arml09 )
            {
                Select_Organ("Arm_Left");
                return HitTestResultBehavior.Stop;
            }
            if (modelHit == handl00 || modelHit == handl01 || modelHit == handl02 || modelHit == handl03)
            {
                Select_Organ("Hand_Left");
                return HitTestResultBehavior.Stop;
            }
            if (modelHit == shoulderr00 || modelHit == shoulderr01 || modelHit == shoulderr02 || modelHit == shoulderr03 || modelHit == shoulderr04)
            {
                Select_Organ("Shoulder_Right");
                return HitTestResultBehavior.Stop;
            }
            if (modelHit == armr00 || modelHit == armr01 || modelHit == armr02 || modelHit == armr03 || modelHit == armr04 || modelHit == armr05 || modelHit == armr06 || modelHit == armr07 || modelHit == armr08 || modelHit == armr09 )
            {
                Select_Organ("Arm_Right");
                return HitTestResultBehavior.Stop;
            }
            if (modelHit == handr00 || modelHit == handr01 || modelHit == handr02 || modelHit == handr03 )
            {
                Select_Organ("Hand_Right");
                return HitTestResultBehavior.Stop;
            }

            if (modelHit == bottoml00 || modelHit == bottoml01)
            {
                Select_Organ("Bottom_Left");
                return HitTestResultBehavior.Stop;
            }
            if (modelHit == thighl00 || modelHit == thighl01)
            {
                Select_Organ("Thigh_Left");
                return HitTestResultBehavior.Stop;
            }
            // The knee mesh is grouped with the leg, so picking the knee selects the leg.
            if (modelHit == legl00 || modelHit == legl01 || modelHit == legl02 || modelHit == legl03 || modelHit == legl04  || modelHit == kneel00)
            {
                Select_Organ("Leg_Left");
                return HitTestResultBehavior.Stop;
            }
            if (modelHit == ankell00 || modelHit == ankell01 )
            {
                Select_Organ("Ankel_Left");
                return HitTestResultBehavior.Stop;
            }
            if (modelHit == footl00 || modelHit == footl01 || modelHit == footl02 || modelHit == footl03 || modelHit == footl04  )
            {
                Select_Organ("Foot_Left");
                return HitTestResultBehavior.Stop;
            }
            if (modelHit == bottomr00 || modelHit == bottomr01)
            {
                Select_Organ("Bottom_Right");
                return HitTestResultBehavior.Stop;
            }
            if (modelHit == thighr00 || modelHit == thighr01)
            {
                Select_Organ("Thigh_Right");
                return HitTestResultBehavior.Stop;
            }
            if (modelHit == legr00 || modelHit == legr01 || modelHit == legr02 || modelHit == legr03 || modelHit == legr04 || modelHit == kneer00)
            {
                Select_Organ("Leg_Right");
                return HitTestResultBehavior.Stop;
            }
            if (modelHit == ankelr00 || modelHit == ankelr01)
            {
                Select_Organ("Ankel_Right");
                return HitTestResultBehavior.Stop;
            }
            if (modelHit == footr00 || modelHit == footr01 || modelHit == footr02 || modelHit == footr03 || modelHit == footr04 )
            {
                Select_Organ("Foot_Right");
                return HitTestResultBehavior.Stop;
            }
            if (modelHit == tirel00 || modelHit == tirel01)
            {
                Select_Organ("Tire_Left");
                return HitTestResultBehavior.Stop;
            }
            if (modelHit == tirer00 || modelHit == tirer01)
            {
                Select_Organ("Tire_Right");
                return HitTestResultBehavior.Stop;
            }
            if (modelHit == elbowl00 || modelHit == elbowl01 || modelHit == elbowl02 || modelHit == elbowl03)
            {
                Select_Organ("Elbow_Left");
                return HitTestResultBehavior.Stop;
            }
            if (modelHit == elbowr00 || modelHit == elbowr01 || modelHit == elbowr02 || modelHit == elbowr03)
            {
                Select_Organ("Elbow_Right");
                return HitTestResultBehavior.Stop;
            }

            // The body meshes are grouped with chest00 and select the same part as the root chest
            // joint.
            if (modelHit == body00 || modelHit == chest00 || modelHit == body01 || modelHit == body02 || modelHit == body03 || modelHit == body04)
            {
                Select_Organ("Chest00");
                return HitTestResultBehavior.Stop;
            }
            // chest01 and the side meshes 03 and 04 select Chest01, the part rotated by the second
            // chest joint.
            if (modelHit == chest01 || modelHit == chest02 || modelHit == chestr03 || modelHit == chestr04 || modelHit == chestl03 || modelHit == chestl04 )
            {
                Select_Organ("Chest01");
                return HitTestResultBehavior.Stop;
            }
            #endregion

            // A result that matches no listed mesh asks the hit test to go on to the next result
            // along the ray.
            return HitTestResultBehavior.Continue;
        }
    }
}
