/*
 * Poses a 3D figure by applying each joint's change of angle to the transforms of that joint's
 * meshes, orbits the camera with the mouse, and maps a clicked mesh to a named body part.
 * LastSlider holds the angle last applied to each joint, and servos[2] holds it for the chest
 * servo, so each call turns the meshes only by the difference from that stored angle. Nested
 * joints are handled by first unwinding the joints above to zero, rotating about a fixed pivot,
 * then putting those joints back in reverse order. Save_All_Brushes records every model's brush by
 * position, Reset_All_Brushes puts them back, and HitTestDown calls the reset before it reports a
 * hit. MoveModel moves one slider, chosen by MovingModel, by a cursor offset and clamps the
 * result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.IO.Ports;
using Microsoft.Win32;
namespace WPFPriviRel
{
    public partial class PrimalJeepPositionEditWindow : Window
    {
        /// <summary>
        /// Turns the four handr meshes about the Z axis through a fixed pivot to reach angle p. The
        /// shoulder, arm and elbow joints are first set to zero, so the pivot is used while they
        /// sit at rest. They are then set back to their stored angles.
        /// </summary>
        private void RotateHandRight( double p)
        {
            double q;
            // The rotation is the previous angle minus the new one, so raising the angle turns the
            // meshes the negative way. For example, with LastSlider[17] = 10 and p = 25, q is -15,
            // and the hand turns -15 degrees.
            q = LastSlider[17] - p;
            // With no change, no matrix is touched and LastSlider[17] keeps its value.
            if (q == 0)
            {
            }
            else
            {
                // These three stored angles are read before the unwinding calls below, then handed
                // back to those same methods to restore the pose.
                double lus;
                lus = LastSlider[14];
                double lfa;
                lfa = LastSlider[15];
                double rig;
                rig = LastSlider[16];
                // Unwinds from the outermost joint inward: shoulder, then arm, then elbow.
                RotateShoulderRight (0);
                RotateArmRight(0);
                RotateElbowRight(0);
                Matrix3D matrix3D;
                matrix3D = handr00_Matrix.Matrix;
                // The WPF Quaternion takes its angle in degrees. All four hand parts get the same
                // axis, angle and pivot, so they move as one rigid piece.
                matrix3D.RotateAt(new Quaternion(new Vector3D(0, 0, 1), q), new Point3D(-86.428, 185.396, 0));
                handr00_Matrix.Matrix = matrix3D;
                Matrix3D matrix3D1;
                matrix3D1 = handr01_Matrix.Matrix;
                matrix3D1.RotateAt(new Quaternion(new Vector3D(0, 0, 1), q), new Point3D(-86.428, 185.396, 0));
                handr01_Matrix.Matrix = matrix3D1;
                Matrix3D matrix3D2;
                matrix3D2 = handr02_Matrix.Matrix;
                matrix3D2.RotateAt(new Quaternion(new Vector3D(0, 0, 1), q),new Point3D(-86.428, 185.396, 0));
                handr02_Matrix.Matrix = matrix3D2;
                Matrix3D matrix3D3;
                matrix3D3 = handr03_Matrix.Matrix;
                matrix3D3.RotateAt(new Quaternion(new Vector3D(0, 0, 1), q), new Point3D(-86.428, 185.396, 0));
                handr03_Matrix.Matrix = matrix3D3;
                // Restores the joints in the reverse order of unwinding: elbow, then arm, then
                // shoulder. Each joint is re-applied on top of the inner joints it carries.
                RotateElbowRight(rig);
                RotateArmRight(lfa);
                RotateShoulderRight(lus);
                // The new angle is stored only after the matrices have changed, so the next call
                // measures its delta from the pose actually shown.
                LastSlider[17] = p;
            }
        }
        /// <summary>
        /// Tilts the whole chest group about the X axis through the upper chest pivot to reach
        /// angle p. Nine matrices are turned, chest00 among them. No other joint is unwound first,
        /// and LastSlider[18] records the new angle.
        /// </summary>
        private void RotateChest00(double p)
        {
            double t;
            // A delta of previous minus new means returning to zero turns by the stored angle. For
            // example, going from 12 to 0 gives t = 12, and going back from 0 to 12 gives t = -12.
            t = LastSlider[18] - p;
            if (t == 0)
            {
            }
            else
            {
                Matrix3D matrix3D;
                matrix3D = chest00_Matrix.Matrix;
                // Each matrix is read, rotated in place and written back, because Matrix3D is a
                // struct and RotateAt changes only the local copy.
                matrix3D.RotateAt(new Quaternion(new Vector3D(1, 0, 0), t), new Point3D(0, 270.231, 3.536));
                chest00_Matrix.Matrix = matrix3D;
                Matrix3D matrix3D1;
                matrix3D1 = chest01_Matrix.Matrix;
                matrix3D1.RotateAt(new Quaternion(new Vector3D(1, 0, 0), t),new Point3D(0, 270.231, 3.536));
                chest01_Matrix.Matrix = matrix3D1;
                Matrix3D matrix3D2;
                matrix3D2 = chest02_Matrix.Matrix;
                matrix3D2.RotateAt(new Quaternion(new Vector3D(1, 0, 0), t), new Point3D(0, 270.231, 3.536));
                chest02_Matrix.Matrix = matrix3D2;
                Matrix3D matrix3D3;
                matrix3D3 = chestr03_Matrix.Matrix;
                matrix3D3.RotateAt(new Quaternion(new Vector3D(1, 0, 0), t), new Point3D(0, 270.231, 3.536));
                chestr03_Matrix.Matrix = matrix3D3;
                Matrix3D matrix3D4;
                matrix3D4 = chestr04_Matrix.Matrix;
                matrix3D4.RotateAt(new Quaternion(new Vector3D(1, 0, 0), t), new Point3D(0, 270.231, 3.536));
                chestr04_Matrix.Matrix = matrix3D4;
                Matrix3D matrix3D5;
                matrix3D5 = chestr05_Matrix.Matrix;
                matrix3D5.RotateAt(new Quaternion(new Vector3D(1, 0, 0), t), new Point3D(0, 270.231, 3.536));
                chestr05_Matrix.Matrix = matrix3D5;
                Matrix3D matrix3D6;
                matrix3D6 = chestl03_Matrix.Matrix;
                matrix3D6.RotateAt(new Quaternion(new Vector3D(1, 0, 0), t), new Point3D(0, 270.231, 3.536));
                chestl03_Matrix.Matrix = matrix3D6;
                Matrix3D matrix3D7;
                matrix3D7 = chestl04_Matrix.Matrix;
                matrix3D7.RotateAt(new Quaternion(new Vector3D(1, 0, 0), t),new Point3D(0, 270.231, 3.536));
                chestl04_Matrix.Matrix = matrix3D7;
                Matrix3D matrix3D8;
                matrix3D8 = chestl05_Matrix.Matrix;
                matrix3D8.RotateAt(new Quaternion(new Vector3D(1, 0, 0), t), new Point3D(0, 270.231, 3.536));
                chestl05_Matrix.Matrix = matrix3D8;
                // Updating this value is what lets RotateChest01 and ServoChest unwind this joint
                // with a call of zero and later restore it.
                LastSlider[18] = p;
            }
        }
        /// <summary>
        /// Tilts the lower chest group about the X axis through a lower pivot to reach angle p. The
        /// same meshes are turned as in RotateChest00, except chest00. The chest00 tilt is removed
        /// first and applied again afterwards, so it stays on top of this one.
        /// </summary>
        private void RotateChest01( double p)
        {
            double wen;
            // The sign rule is the same as in the other joints: previous minus new. For example,
            // going from 0 to 30 gives wen = -30.
            wen = LastSlider[19] - p;
            if (wen == 0)
            {
            }
            else
            {
                // This must be read before RotateChest00(0), which sets LastSlider[18] to 0.
                double ant;
                ant = LastSlider[18];
                // Removes the upper tilt, so this rotation is applied to the unbent chest about
                // its fixed pivot.
                RotateChest00(0);
                Matrix3D matrix3D;
                matrix3D = chest01_Matrix.Matrix;
                // This pivot sits lower and further forward than the chest00 pivot, so the lower
                // group hinges about a different point.
                matrix3D.RotateAt(new Quaternion(new Vector3D(1, 0, 0),wen), new Point3D(0, 225.839, 23.736));
                chest01_Matrix.Matrix = matrix3D;
                Matrix3D matrix3D1;
                matrix3D1 = chest02_Matrix.Matrix;
                matrix3D1.RotateAt(new Quaternion(new Vector3D(1, 0, 0), wen), new Point3D(0, 225.839, 23.736));
                chest02_Matrix.Matrix = matrix3D1;
                Matrix3D matrix3D2;
                matrix3D2 = chestr03_Matrix.Matrix;
                matrix3D2.RotateAt(new Quaternion(new Vector3D(1, 0, 0), wen), new Point3D(0, 225.839, 23.736));
                chestr03_Matrix.Matrix = matrix3D2;
                Matrix3D matrix3D3;
                matrix3D3 = chestr04_Matrix.Matrix;
                matrix3D3.RotateAt(new Quaternion(new Vector3D(1, 0, 0), wen), new Point3D(0, 225.839, 23.736));
                chestr04_Matrix.Matrix = matrix3D3;
                Matrix3D matrix3D4;
                matrix3D4 = chestr05_Matrix.Matrix;
                matrix3D4.RotateAt(new Quaternion(new Vector3D(1, 0, 0), wen),new Point3D(0, 225.839, 23.736));
                chestr05_Matrix.Matrix = matrix3D4;
                Matrix3D matrix3D5;
                matrix3D5 = chestl03_Matrix.Matrix;
                matrix3D5.RotateAt(new Quaternion(new Vector3D(1, 0, 0), wen),new Point3D(0, 225.839, 23.736));
                chestl03_Matrix.Matrix = matrix3D5;
                Matrix3D matrix3D6;
                matrix3D6 = chestl04_Matrix.Matrix;
                matrix3D6.RotateAt(new Quaternion(new Vector3D(1, 0, 0), wen), new Point3D(0, 225.839, 23.736));
                chestl04_Matrix.Matrix = matrix3D6;
                Matrix3D matrix3D7;
                matrix3D7 = chestl05_Matrix.Matrix;
                matrix3D7.RotateAt(new Quaternion(new Vector3D(1, 0, 0), wen), new Point3D(0, 225.839, 23.736));
                chestl05_Matrix.Matrix = matrix3D7;
                // Re-applies the upper tilt with a delta of 0 - ant. If ant was 0, this call and
                // the one that unwound it both do nothing.
                RotateChest00(ant);
                LastSlider[19] = p;
            }
        }
        /// <summary>
        /// Swings the left chest parts (chestl03 to chestl05) and the right chest parts (chestr03
        /// to chestr05) about the Z axis in opposite directions. Each side turns about its own
        /// pivot, mirrored across x = 0, to reach angle. Both chest tilts are removed first and
        /// restored after. The stored angle lives in servos[2], not in LastSlider.
        /// </summary>
        private void ServoChest(double angle)
        {
            double trs;
            // For example, with servos[2] = 0 and angle = 20, trs is -20: the left parts turn +20
            // degrees and the right parts turn -20 degrees.
            trs = servos[2] - angle;
            if (trs == 0)
            {
            }
            else
            {
                // Both tilt angles are read before the zeroing calls, which overwrite
                // LastSlider[18] and LastSlider[19].
                double fre;
                fre = LastSlider[18];
                double gab;
                gab = LastSlider[19];
                // Chest00 is zeroed first. RotateChest01(0) then unwinds its own tilt, and its
                // inner calls to RotateChest00 do nothing, because that angle is already 0.
                RotateChest00(0);
                RotateChest01(0);
                Matrix3D matrix3D;
                matrix3D = chestl03_Matrix.Matrix;
                // The left side turns by -trs about a pivot at x = 26.003, which mirrors the right
                // side's +trs about x = -25.997.
                matrix3D.RotateAt(new Quaternion(new Vector3D(0, 0, 1), -trs), new Point3D(26.003, 261.259, 0));
                chestl03_Matrix.Matrix = matrix3D;
                Matrix3D matrix3D1;
                matrix3D1 = chestl04_Matrix.Matrix;
                matrix3D1.RotateAt(new Quaternion(new Vector3D(0, 0, 1), -trs), new Point3D(26.003, 261.259, 0));
                chestl04_Matrix.Matrix = matrix3D1;
                Matrix3D matrix3D2;
                matrix3D2 = chestl05_Matrix.Matrix;
                matrix3D2.RotateAt(new Quaternion(new Vector3D(0, 0, 1), -trs), new Point3D(26.003, 261.259, 0));
                chestl05_Matrix.Matrix = matrix3D2;
                Matrix3D matrix3D3;
                matrix3D3 = chestr03_Matrix.Matrix;
                matrix3D3.RotateAt(new Quaternion(new Vector3D(0, 0, 1), trs),new Point3D(-25.997, 261.259, 0));
                chestr03_Matrix.Matrix = matrix3D3;
                Matrix3D matrix3D4;
                matrix3D4 = chestr04_Matrix.Matrix;
                matrix3D4.RotateAt(new Quaternion(new Vector3D(0, 0, 1), trs), new Point3D(-25.997, 261.259, 0));
                chestr04_Matrix.Matrix = matrix3D4;
                Matrix3D matrix3D5;
                matrix3D5 = chestr05_Matrix.Matrix;
                matrix3D5.RotateAt(new Quaternion(new Vector3D(0, 0, 1), trs), new Point3D(-25.997, 261.259, 0));
                chestr05_Matrix.Matrix = matrix3D5;
                // Restores in reverse: the lower tilt first, while chest00 still reads 0, then the
                // upper tilt on top of it.
                RotateChest01(gab);
                RotateChest00(fre);
                // Stored last, so a repeated call with the same angle gives trs = 0 and does
                // nothing.
                servos[2] = angle;
            }
        }
        /// <summary>
        /// Orbits the perspective camera around the point (0, 0, -15) by the mouse movement since
        /// the last call. Horizontal movement turns it about the Y axis and vertical movement about
        /// the X axis, one degree per unit of cursor movement. The camera is kept aimed at that
        /// point.
        /// </summary>
        private void MoveCamera(Point Cursor_Pos) {
            PerspectiveCamera camera= ModelView.Camera as PerspectiveCamera;
            // The yaw angle is the old X minus the new X. For example, a cursor moving from X =
            // 100 to 110 turns the camera -10 degrees about the Y axis.
            AxisAngleRotation3D myRotation3D_X= new AxisAngleRotation3D(new Vector3D(0, 1, 0), LastCursorPosition.X - Cursor_Pos.X);
            // Rotating about a centre moves the camera along a circle around (0, 0, -15), not
            // around the origin, so its distance to that point stays the same.
            RotateTransform3D myRotate_X = new RotateTransform3D(myRotation3D_X, new Point3D(0, 0, -15));
            Matrix3D matrix_X= myRotate_X.Value;
            Point3D pos_X = camera.Position;
            Point3D newpos_X= matrix_X.Transform(pos_X);
            camera.Position = newpos_X;
            // Aims the camera back at the orbit centre after it has moved. UpDirection is left
            // unchanged.
            camera.LookDirection = new Point3D(0, 0, -15) - newpos_X;
            // The pitch step starts from the position already yawed above and turns it about the
            // world X axis.
            AxisAngleRotation3D myRotation3D_Y = new AxisAngleRotation3D(new Vector3D(1, 0, 0), LastCursorPosition.Y - Cursor_Pos.Y);
            RotateTransform3D myRotate_Y = new RotateTransform3D(myRotation3D_Y, new Point3D(0, 0, -15));
            Matrix3D matrix_Y = myRotate_Y.Value;
            Point3D pos_Y = camera.Position;
            Point3D newpos_Y = matrix_Y.Transform(pos_Y);
            camera.Position = newpos_Y;
            camera.LookDirection = new Point3D(0, 0, -15) - newpos_Y;
            // Stores the cursor, so the next call rotates only by the new movement and not by the
            // total since the drag began.
            LastCursorPosition = Cursor_Pos;
        }
        /// <summary>
        /// Hit-test callback that restores all model brushes, then checks the mesh that was hit
        /// against known groups of visuals. It names the matching body part to Select_Organ and
        /// returns Stop, so the first matching hit ends the search. A mesh that matches no group
        /// returns Continue, and the test moves on to the next hit.
        /// </summary>
        private HitTestResultBehavior HitTestDown(HitTestResult result)
        {
            // Visuals are compared by reference against the named fields. The first group with a
            // match decides which part name is passed on.
            RayMeshGeometry3DHitTestResult geometry_result = result as RayMeshGeometry3DHitTestResult;
            ModelVisual3D visual_clicked = geometry_result.VisualHit as ModelVisual3D;
            // Runs on every hit, matching or not, so any earlier highlight is cleared before a new
            // part is chosen.
            Reset_All_Brushes();
            if (visual_clicked == shoulderl00 || visual_clicked == shoulderl01 || visual_clicked == shoulderl02 ||
                visual_clicked == shoulderl03 || visual_clicked == shoulderl04)
            {
                Select_Organ("Shoulder_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_clicked == arml00 || visual_clicked == arml01 || visual_clicked == arml02 ||
                visual_clicked == arml03 || visual_clicked == arml04 || visual_clicked == arml05 ||
                visual_clicked == arml06 || visual_clicked == arml07 || visual_clicked == arml08 || visual_clicked == arml09)
            {
                Select_Organ("Arm_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_clicked == handl00 || visual_clicked == handl01 || visual_clicked == handl02 ||
                visual_clicked == handl03)
            {
                Select_Organ("Hand_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_clicked == shoulderr00 || visual_clicked == shoulderr01 || visual_clicked == shoulderr02 ||
                visual_clicked == shoulderr03 || visual_clicked == shoulderr04)
            {
                Select_Organ("Shoulder_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_clicked == armr00 || visual_clicked == armr01 || visual_clicked == armr02 ||
                visual_clicked == armr03 || visual_clicked == armr04 || visual_clicked == armr05 ||
                visual_clicked == armr06 || visual_clicked == armr07 || visual_clicked == armr08 || visual_clicked == armr09)
            {
                Select_Organ("Arm_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_clicked == handr00 || visual_clicked == handr01 || visual_clicked == handr02 ||
                visual_clicked == handr03)
            {
                Select_Organ("Hand_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_clicked == bottoml00 || visual_clicked == bottoml01)
            {
                Select_Organ("Bottom_Left");
                return HitTestResultBehavior.Stop;
            }
             else if (visual_clicked == thighl00 || visual_clicked == thighl01)
            {
                Select_Organ("Thigh_Left");
                return HitTestResultBehavior.Stop;
            }
             else if (visual_clicked == legl00 || visual_clicked == legl01 || visual_clicked == legl02 ||
                visual_clicked == legl03 || visual_clicked == legl04 || visual_clicked == kneel00)
            {
                // The knee mesh kneel00 counts as part of the left leg, and kneer00 below counts
                // as part of the right leg.
                Select_Organ("Leg_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_clicked == ankell00 || visual_clicked == ankell01)
            {
                Select_Organ("Ankel_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_clicked == footl00 || visual_clicked == footl01 || visual_clicked == footl02 ||
                visual_clicked == footl03 || visual_clicked == footl04)
            {
                Select_Organ("Foot_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_clicked == bottomr00 || visual_clicked == bottomr01)
            {
                Select_Organ("Bottom_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_clicked == thighr00 || visual_clicked == thighr01)
            {
                Select_Organ("Thigh_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_clicked == legr00 || visual_clicked == legr01 || visual_clicked == legr02 ||
               visual_clicked == legr03 || visual_clicked == legr04 || visual_clicked == kneer00)
            {
                Select_Organ("Leg_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_clicked == ankelr00 || visual_clicked == ankelr01)
            {
                Select_Organ("Ankel_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_clicked == footr00 || visual_clicked == footr01 || visual_clicked == footr02 ||
               visual_clicked == footr03 || visual_clicked == footr04)
            {
                Select_Organ("Foot_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_clicked == tirel00 || visual_clicked == tirel01)
            {
                Select_Organ("Tire_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_clicked == tirer00 || visual_clicked == tirer01)
            {
                Select_Organ("Tire_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_clicked == elbowl00 || visual_clicked == elbowl01 || visual_clicked == elbowl02 || visual_clicked == elbowl03)
            {
                Select_Organ("Elbow_Left");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_clicked == elbowr00 || visual_clicked == elbowr01 || visual_clicked == elbowr02 || visual_clicked == elbowr03)
            {
                Select_Organ("Elbow_Right");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_clicked == body00 || visual_clicked == chest00 || visual_clicked == body01 || visual_clicked == body02 || visual_clicked == body03 || visual_clicked == body04)
            {
                // The body meshes and chest00 all select the upper chest joint.
                Select_Organ("Chest00");
                return HitTestResultBehavior.Stop;
            }
            else if (visual_clicked == chest01 || visual_clicked == chest02 || visual_clicked == chestr03 || visual_clicked == chestr04 || visual_clicked == chestl03 || visual_clicked == chestl04)
            {
                // These six chest meshes select the lower chest joint.
                Select_Organ("Chest01");
                return HitTestResultBehavior.Stop;
            }
            else return HitTestResultBehavior.Continue;
        }
        /// <summary>
        /// Subtracts CursorPos from one slider's value, chosen by MovingModel, and clamps the
        /// result. Most sliders are clamped to 0..250 and the two tire sliders to -100..100. If
        /// MovingModel matches no case, nothing changes.
        /// </summary>
        private void MoveModel(int CursorPos) {
            double x;double result;
            // Each MovingModel string drives the slider named in its branch, which does not always
            // match the string. For example, "BottomLeft" drives LeftThighSlider and "ElbowRight"
            // drives HeadSlider.
            if (MovingModel == "BottomLeft")
            {
                x = CursorPos;
                result = LeftThighSlider.Value;
                // The same clamp pattern is used in each branch. For example, with a value of 240
                // and CursorPos = -20, the result 260 becomes 250. With a value of 10 and
                // CursorPos = 30, the result -20 becomes 0.
                if ((result - x) <= 250 && (result - x) >= 0)
                    LeftThighSlider.Value = result - x;
                else if ((result - x) > 250)
                    LeftThighSlider.Value = 250;
                else if ((result - x) < 0)
                    LeftThighSlider.Value = 0;
            }
            else if (MovingModel == "ThighLeft")
            {
                x = CursorPos;
                result = LeftLegSlider.Value;
                if ((result - x) <= 250 && (result - x) >= 0)
                    LeftLegSlider.Value = result - x;
                else if ((result - x) > 250)
                    LeftLegSlider.Value = 250;
                else if ((result - x) < 0)
                    LeftLegSlider.Value = 0;
            }
            else if (MovingModel == "LegLeft")
            {
                x = CursorPos;
                result = LeftAnkleSlider.Value;
                if ((result - x) <= 250 && (result - x) >= 0)
                    LeftAnkleSlider.Value = result - x;
                else if ((result - x) > 250)
                    LeftAnkleSlider.Value = 250;
                else if ((result - x) < 0)
                    LeftAnkleSlider.Value = 0;
            }
            else if (MovingModel == "AnkelLeft")
            {
                x = CursorPos;
                result = RightThighSlider.Value;
                if ((result - x) <= 250 && (result - x) >= 0)
                    RightThighSlider.Value = result - x;
                else if ((result - x) > 250)
                    RightThighSlider.Value = 250;
                else if ((result - x) < 0)
                    RightThighSlider.Value = 0;
            }
            else if (MovingModel == "FootLeft")
            {
                x = CursorPos;
                result = RightLegSlider.Value;
                if ((result - x) <= 250 && (result - x) >= 0)
                    RightLegSlider.Value = result - x;
                else if ((result - x) > 250)
                    RightLegSlider.Value = 250;
                else if ((result - x) < 0)
                    RightLegSlider.Value = 0;
            }
            else if (MovingModel == "BottomRight")
            {
                x = CursorPos;
                result = RightAnkleSlider.Value;
                if ((result - x) <= 250 && (result - x) >= 0)
                    RightAnkleSlider.Value = result - x;
                else if ((result - x) > 250)
                    RightAnkleSlider.Value = 250;
                else if ((result - x) < 0)
                    RightAnkleSlider.Value = 0;
            }
            else if (MovingModel == "ThighRight")
            {
                x = CursorPos;
                result = LeftArmSlider.Value;
                if ((result - x) <= 250 && (result - x) >= 0)
                    LeftArmSlider.Value = result - x;
                else if ((result - x) > 250)
                    LeftArmSlider.Value = 250;
                else if ((result - x) < 0)
                    LeftArmSlider.Value = 0;
            }
            else if (MovingModel == "LegRight")
            {
                x = CursorPos;
                result = RightArmSlider.Value;
                if ((result - x) <= 250 && (result - x) >= 0)
                    RightArmSlider.Value = result - x;
                else if ((result - x) > 250)
                    RightArmSlider.Value = 250;
                else if ((result - x) < 0)
                    RightArmSlider.Value = 0;
            }
            else if (MovingModel == "AnkelRight")
            {
                x = CursorPos;
                result = LeftBottomSlider.Value;
                if ((result - x) <= 250 && (result - x) >= 0)
                    LeftBottomSlider.Value = result - x;
                else if ((result - x) > 250)
                    LeftBottomSlider.Value = 250;
                else if ((result - x) < 0)
                    LeftBottomSlider.Value = 0;
            }
            else if (MovingModel == "FootRight")
            {
                x = CursorPos;
                result = LeftFootSlider.Value;
                if ((result - x) <= 250 && (result - x) >= 0)
                    LeftFootSlider.Value = result - x;
                else if ((result - x) > 250)
                    LeftFootSlider.Value = 250;
                else if ((result - x) < 0)
                    LeftFootSlider.Value = 0;
            }
            else if (MovingModel == "ShoulderLeft")
            {
                x = CursorPos;
                result = RightBottomSlider.Value;
                if ((result - x) <= 250 && (result - x) >= 0)
                    RightBottomSlider.Value = result - x;
                else if ((result - x) > 250)
                    RightBottomSlider.Value = 250;
                else if ((result - x) < 0)
                    RightBottomSlider.Value = 0;
            }
            else if (MovingModel == "ArmLeft")
            {
                x = CursorPos;
                result = RightFootSlider.Value;
                if ((result - x) <= 250 && (result - x) >= 0)
                    RightFootSlider.Value = result - x;
                else if ((result - x) > 250)
                    RightFootSlider.Value = 250;
                else if ((result - x) < 0)
                    RightFootSlider.Value = 0;
            }
            else if (MovingModel == "ElbowLeft")
            {
                x = CursorPos;
                result = BackArmLeftSlider.Value;
                if ((result - x) <= 250 && (result - x) >= 0)
                    BackArmLeftSlider.Value = result - x;
                else if ((result - x) > 250)
                    BackArmLeftSlider.Value = 250;
                else if ((result - x) < 0)
                    BackArmLeftSlider.Value = 0;
            }
            else if (MovingModel == "HandLeft")
            {
                x = CursorPos;
                result = LeftHandSlider.Value;
                // This branch alone adds the offset instead of subtracting it. For example, a
                // value of 100 with CursorPos = 5 gives 105.
                if ((result + x) <= 250 && (result + x) >= 0)
                    LeftHandSlider.Value = result + x;
                else if ((result + x) > 250)
                    LeftHandSlider.Value = 250;
                else if ((result + x) < 0)
                    LeftHandSlider.Value = 0;
            }
            else if (MovingModel == "ShoulderRight")
            {
                x = CursorPos;
                result = BackArmRightSlider.Value;
                if ((result - x) <= 250 && (result - x) >= 0)
                    BackArmRightSlider.Value = result - x;
                else if ((result - x) > 250)
                    BackArmRightSlider.Value = 250;
                else if ((result - x) < 0)
                    BackArmRightSlider.Value = 0;
            }
            else if (MovingModel == "ArmRight")
            {
                x = CursorPos;
                result = RightHandSlider.Value;
                if ((result - x) <= 250 && (result - x) >= 0)
                    RightHandSlider.Value = result - x;
                else if ((result - x) > 250)
                    RightHandSlider.Value = 250;
                else if ((result - x) < 0)
                    RightHandSlider.Value = 0;
            }
            else if (MovingModel == "ElbowRight")
            {
                x = CursorPos;
                result = HeadSlider.Value;
                if ((result - x) <= 250 && (result - x) >= 0)
                    HeadSlider.Value = result - x;
                else if ((result - x) > 250)
                    HeadSlider.Value = 250;
                else if ((result - x) < 0)
                    HeadSlider.Value = 0;
            }
            else if (MovingModel == "HandRight")
            {
                x = CursorPos;
                result = Extra_Adaptor_Slider17.Value;
                if ((result - x) <= 250 && (result - x) >= 0)
                    Extra_Adaptor_Slider17.Value = result - x;
                else if ((result - x) > 250)
                    Extra_Adaptor_Slider17.Value = 250;
                else if ((result - x) < 0)
                    Extra_Adaptor_Slider17.Value = 0;
            }
            else if (MovingModel == "Chest00")
            {
                x = CursorPos;
                result = Extra_Adaptor_Slider18.Value;
                if ((result - x) <= 250 && (result - x) >= 0)
                    Extra_Adaptor_Slider18.Value = result - x;
                else if ((result - x) > 250)
                    Extra_Adaptor_Slider18.Value = 250;
                else if ((result - x) < 0)
                    Extra_Adaptor_Slider18.Value = 0;
            }
            else if (MovingModel == "Chest01")
            {
                x = CursorPos;
                result = Extra_Adaptor_Slider19.Value;
                if ((result - x) <= 250 && (result - x) >= 0)
                    Extra_Adaptor_Slider19.Value = result - x;
                else if ((result - x) > 250)
                    Extra_Adaptor_Slider19.Value = 250;
                else if ((result - x) < 0)
                    Extra_Adaptor_Slider19.Value = 0;
            }
            else if (MovingModel == "TireLeft")
            {
                x = CursorPos;
                result = Extra_Adaptor_Slider20.Value;
                // The tire sliders allow negative values. For example, a value of -90 with
                // CursorPos = 20 gives -110, which is clamped to -100.
                if ((result - x) <= 100 && (result - x) >= -100)
                    Extra_Adaptor_Slider20.Value = result - x;
                else if ((result - x) > 100)
                    Extra_Adaptor_Slider20.Value = 100;
                else if ((result - x) < -100)
                    Extra_Adaptor_Slider20.Value = -100;
            }
            else if (MovingModel == "TireRight")
            {
                x = CursorPos;
                result = Extra_Adaptor_Slider21.Value;
                if ((result - x) <= 100 && (result - x) >= -100)
                    Extra_Adaptor_Slider21.Value = result - x;
                else if ((result - x) > 100)
                    Extra_Adaptor_Slider21.Value = 100;
                else if ((result - x) < -100)
                    Extra_Adaptor_Slider21.Value = -100;
            }
        }

        /// <summary>
        /// Sets the foreground of 24 text elements to one shared brush. The brush is parsed once
        /// from the ARGB string.
        /// </summary>
        private void Reset_All_Textblock()
        {
            // BrushConverter turns a "#AARRGGBB" string into a Brush. Parsing it once lets every
            // element share the same brush object.
            BrushConverter cv = new BrushConverter();
            Brush brush = (Brush)cv.ConvertFromString("#FFD2CFCF");
            Head_TextBlock.Foreground = brush;
            RightShoulder_TextBlock.Foreground = brush;
            RightUpperArm_TextBlock.Foreground = brush;
            RightHand_TextBlock.Foreground = brush;
            LeftShoulder_TextBlock.Foreground = brush;
            LeftUpperArm_TextBlock.Foreground = brush;
            LeftHand_TextBlock.Foreground = brush;
            RightBottom_TextBlock.Foreground = brush;
            RightThigh_TextBlock.Foreground = brush;
            RightLeg_TextBlock.Foreground = brush;
            RightAnkel_TextBlock.Foreground = brush;
            RightFoot_TextBlock.Foreground = brush;
            LeftBottom_TextBlock.Foreground = brush;
            LeftThigh_TextBlock.Foreground = brush;
            LeftLeg_TextBlock.Foreground = brush;
            LeftAnkel_TextBlock.Foreground = brush;
            LeftFoot_TextBlock.Foreground = brush;
            Extra_Adaptor17.Foreground = brush;
            Extra_Adaptor18.Foreground = brush;
            Extra_Adaptor19.Foreground = brush;
            Extra_Adaptor20.Foreground = brush;
            Extra_Adaptor21.Foreground = brush;
            Extra_Adaptor22.Foreground = brush;
            Extra_Adaptor23.Foreground = brush;
        }
        /// <summary>
        /// Appends each child model's diffuse brush to Model_Brush in child order.
        /// Reset_All_Brushes reads that list by the same index, so this must run before any reset,
        /// while the children are in the same order. Every child must be a ModelVisual3D whose
        /// content is a GeometryModel3D with a DiffuseMaterial, or a cast here yields null.
        /// </summary>
        private void Save_All_Brushes() {
            for(int o = 0; o < RootGeometryContainer.Children.Count; o++)
            {
                ModelVisual3D currentModel = RootGeometryContainer.Children[o] as ModelVisual3D;
                GeometryModel3D geometry_model = currentModel.Content as GeometryModel3D;
                DiffuseMaterial geometry_material= geometry_model.Material as DiffuseMaterial;
                // Each call appends again without clearing the list. Reset_All_Brushes reads only
                // the first entries, one per child.
                Model_Brush.Add(geometry_material.Brush);
            }
        }
        /// <summary>
        /// Puts back each child's brush from Model_Brush by position, removing any brush set on a
        /// model since Save_All_Brushes ran.
        /// </summary>
        private void Reset_All_Brushes()
        {
            for (int o = 0; o < RootGeometryContainer.Children.Count; o++)
            {
                ModelVisual3D currentModel = RootGeometryContainer.Children[o] as ModelVisual3D;
                GeometryModel3D geometry_model = currentModel.Content as GeometryModel3D;
                DiffuseMaterial geometry_material = geometry_model.Material as DiffuseMaterial;
                // Model_Brush[o] must exist for every child. A list shorter than Children.Count
                // makes the index throw.
                geometry_material.Brush= Model_Brush[o] ;
            }
        }
    }
}
