/*
 * Poses the left leg of a 3D model and handles the position-reading button and the label clicks of
 * the edit panel. The read button sets FreeCmd to 2 and disables every slider, lock and action
 * button, and each label click passes a fixed key to Select_Organ. The rotate methods turn groups
 * of mesh matrices by the change between a stored angle and the requested one. The stored angles
 * live in LastSlider slots 0 to 3 and in servos[0]. A joint lower in the chain first rotates the
 * joints above it back to zero, turns its own meshes, and then restores those joints, so its fixed
 * pivot and axis stay valid.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace WPFPriviRel
{
    public partial class PositionEditControl : UserControl
    {

        /// <summary>
        /// Sets FreeCmd to 2 and disables all 23 sliders, the Confirm, Cancel and ReadPosition
        /// buttons, and Lock0 through Lock20, so the pose can't be edited while this mode is
        /// active.
        /// </summary>
        private void ReadPositionBtnClicked(object sender, RoutedEventArgs e)
        {
            FreeCmd = 2;
            LeftThighSlider.IsEnabled = false;
            LeftLegSlider.IsEnabled = false;
            LeftAnkleSlider.IsEnabled = false;
            RightThighSlider.IsEnabled = false;
            RightLegSlider.IsEnabled = false;
            RightAnkleSlider.IsEnabled = false;
            LeftArmSlider.IsEnabled = false;
            RightArmSlider.IsEnabled = false;
            LeftBottomSlider.IsEnabled = false;
            LeftFootSlider.IsEnabled = false;
            RightBottomSlider.IsEnabled = false;
            RightFootSlider.IsEnabled = false;
            BackArmLeftSlider.IsEnabled = false;
            LeftHandSlider.IsEnabled = false;
            BackArmRightSlider.IsEnabled = false;
            RightHandSlider.IsEnabled = false;
            HeadSlider.IsEnabled = false;
            Extra_Adaptor_Slider17.IsEnabled = false;
            Extra_Adaptor_Slider18.IsEnabled = false;
            Extra_Adaptor_Slider19.IsEnabled = false;
            Extra_Adaptor_Slider20.IsEnabled = false;
            Extra_Adaptor_Slider21.IsEnabled = false;
            Extra_Adaptor_Slider22.IsEnabled = false;
            Extra_Adaptor_Slider23.IsEnabled = false;
            // ReadPositionButton disables itself as well, and nothing in this handler turns any of
            // these controls back on.
            ConfirmButton.IsEnabled = false;
            CancelButton.IsEnabled = false;
            ReadPositionButton.IsEnabled = false;
            Lock0.IsEnabled = false;
            Lock1.IsEnabled = false;
            Lock2.IsEnabled = false;
            Lock3.IsEnabled = false;
            Lock4.IsEnabled = false;
            Lock5.IsEnabled = false;
            Lock6.IsEnabled = false;
            Lock7.IsEnabled = false;
            Lock8.IsEnabled = false;
            Lock9.IsEnabled = false;
            Lock10.IsEnabled = false;
            Lock11.IsEnabled = false;
            Lock12.IsEnabled = false;
            Lock13.IsEnabled = false;
            Lock14.IsEnabled = false;
            Lock15.IsEnabled = false;
            Lock16.IsEnabled = false;
            Lock17.IsEnabled = false;
            Lock18.IsEnabled = false;
            Lock19.IsEnabled = false;
            Lock20.IsEnabled = false;
        }

        /// <summary>
        /// Each label handler only forwards a fixed key to Select_Organ, and that key alone decides
        /// what gets selected: this LeftThigh handler passes "Bottom_Left", not a thigh key, so
        /// check the string before rewiring a label.
        /// </summary>
        private void LeftThigh_TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Select_Organ("Bottom_Left");
        }

        private void LeftLeg_TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Select_Organ("Thigh_Left");
        }

        private void LeftAnkel_TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Select_Organ("Leg_Left");
        }

        private void RightThigh_TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Select_Organ("Ankel_Left");
        }

        private void RightLeg_TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Select_Organ("Foot_Left");
        }

        private void RightAnkel_TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Select_Organ("Bottom_Right");
        }

        private void LeftShoulder_TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Select_Organ("Thigh_Right");
        }

        private void RightShoulder_TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Select_Organ("Leg_Right");
        }

        private void LeftBottom_TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Select_Organ("Ankel_Right");
        }

        private void LeftFoot_TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Select_Organ("Foot_Right");
        }

        private void RightBottom_TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Select_Organ("Shoulder_Left");
        }

        private void RightFoot_TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Select_Organ("Arm_Left");
        }

        private void LeftUpperArm_TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Select_Organ("Elbow_Left");
        }

        private void LeftHand_TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Select_Organ("Hand_Left");
        }

        private void RightUpperArm_TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Select_Organ("Shoulder_Right");
        }

        private void RightHand_TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Select_Organ("Arm_Right");
        }

        private void Head_TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Select_Organ("Elbow_Right");
        }

        /// <summary>
        /// The Extra_Adaptor handlers use the same pattern and pass the right hand, chest and tire
        /// keys.
        /// </summary>
        private void Extra_Adaptor17_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Select_Organ("Hand_Right");
        }

        private void Extra_Adaptor18_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Select_Organ("Chest00");
        }

        private void Extra_Adaptor19_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Select_Organ("Chest01");
        }

        private void Extra_Adaptor20_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Select_Organ("Tire_Left");
        }

        private void Extra_Adaptor21_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Select_Organ("Tire_Right");
        }

        /// <summary>
        /// "Speed" and "Time" go through the same Select_Organ call as the body-part keys.
        /// </summary>
        private void Speed_TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Select_Organ("Speed");
        }

        private void Delay_TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Select_Organ("Time");
        }

        /// <summary>
        /// Turns every left-leg mesh, from the bottom pieces down to the feet and tires, about the
        /// Z axis through one fixed pivot. p is an absolute angle, and only its difference from
        /// LastSlider[0] is applied, so the meshes accumulate the pose incrementally.
        /// </summary>
        private void RotateBottomLeft(double p)
        {
            // The applied angle is the old value minus the new one, so the model turns opposite to
            // the slider: going from 0 to 30 applies -30 degrees, and going back from 30 to 0
            // applies +30, undoing it exactly.
            double v = (double)(LastSlider[0] - p);
            // Calling again with the stored angle does nothing. The child-joint methods rely on
            // this when they call RotateBottomLeft(0) while it is already at zero.
            if (v == 0) return;
            // Matrix3D is a struct, so m is a copy, and each turned matrix must be assigned back
            // to its Matrix property or the change is lost.
            var m = bottoml00_Matrix.Matrix;
            // The Quaternion angle is in degrees. RotateAt appends the rotation after everything
            // already in the matrix, which is why parent joints are undone last-applied-first in
            // the methods below.
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), v), new Point3D(26.499, 198.231, 0));
            bottoml00_Matrix.Matrix = m;
            m = bottoml01_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), v), new Point3D(26.499, 198.231, 0));
            bottoml01_Matrix.Matrix = m;
            m = thighl00_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), v), new Point3D(26.499, 198.231, 0));
            thighl00_Matrix.Matrix = m;
            m = thighl01_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), v), new Point3D(26.499, 198.231, 0));
            thighl01_Matrix.Matrix = m;
            m = kneel00_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), v), new Point3D(26.499, 198.231, 0));
            kneel00_Matrix.Matrix = m;
            m = legl00_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), v), new Point3D(26.499, 198.231, 0));
            legl00_Matrix.Matrix = m;
            m = legl01_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), v), new Point3D(26.499, 198.231, 0));
            legl01_Matrix.Matrix = m;
            m = legl02_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), v), new Point3D(26.499, 198.231, 0));
            legl02_Matrix.Matrix = m;
            m = legl03_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), v), new Point3D(26.499, 198.231, 0));
            legl03_Matrix.Matrix = m;
            m = legl04_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), v), new Point3D(26.499, 198.231, 0));
            legl04_Matrix.Matrix = m;
            // The tire and ankle meshes hang on the same chain, so they follow the bottom joint as
            // well.
            m = tirel00_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), v), new Point3D(26.499, 198.231, 0));
            tirel00_Matrix.Matrix = m;
            m = tirel01_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), v), new Point3D(26.499, 198.231, 0));
            tirel01_Matrix.Matrix = m;
            m = ankell00_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), v), new Point3D(26.499, 198.231, 0));
            ankell00_Matrix.Matrix = m;
            m = ankell01_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), v), new Point3D(26.499, 198.231, 0));
            ankell01_Matrix.Matrix = m;
            m = footl00_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), v), new Point3D(26.499, 198.231, 0));
            footl00_Matrix.Matrix = m;
            m = footl01_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), v), new Point3D(26.499, 198.231, 0));
            footl01_Matrix.Matrix = m;
            m = footl02_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), v), new Point3D(26.499, 198.231, 0));
            footl02_Matrix.Matrix = m;
            m = footl03_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), v), new Point3D(26.499, 198.231, 0));
            footl03_Matrix.Matrix = m;
            m = footl04_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), v), new Point3D(26.499, 198.231, 0));
            footl04_Matrix.Matrix = m;
            // The stored angle changes only after all the meshes have turned, so it always matches
            // what the matrices hold.
            LastSlider[0] = p;
        }
        /// <summary>
        /// Turns the thigh and everything below it about the X axis through a pivot given in the
        /// unrotated pose. The bottom joint is therefore zeroed first and reapplied afterwards, so
        /// the thigh turns about its own hinge and not about a point the bottom rotation has moved.
        /// </summary>
        private void RotateThighLeft(double p)
        {
            double v = (double)(LastSlider[1] - p);
            if (v == 0) return;

            // The bottom angle has to be saved before RotateBottomLeft(0) resets LastSlider[0].
            // Without this, the restore would have nothing to go back to.
            double tmp = LastSlider[0];
            // Example: with the bottom at 30 and the thigh going from 0 to 20, this applies +30
            // about Z, the thigh meshes then get -20 about X, and RotateBottomLeft(30) applies -30
            // about Z again.
            RotateBottomLeft(0);

            var m = thighl00_Matrix.Matrix;
            // The bottoml meshes are left out here: only the thigh and the parts below it turn at
            // this joint.
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 159.231, -16.964));
            thighl00_Matrix.Matrix = m;
            m = thighl01_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 159.231, -16.964));
            thighl01_Matrix.Matrix = m;
            m = kneel00_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 159.231, -16.964));
            kneel00_Matrix.Matrix = m;
            m = legl00_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 159.231, -16.964));
            legl00_Matrix.Matrix = m;
            m = legl01_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 159.231, -16.964));
            legl01_Matrix.Matrix = m;
            m = legl02_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 159.231, -16.964));
            legl02_Matrix.Matrix = m;
            m = legl03_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 159.231, -16.964));
            legl03_Matrix.Matrix = m;
            m = legl04_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 159.231, -16.964));
            legl04_Matrix.Matrix = m;
            m = tirel00_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 159.231, -16.964));
            tirel00_Matrix.Matrix = m;
            m = tirel01_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 159.231, -16.964));
            tirel01_Matrix.Matrix = m;
            m = ankell00_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 159.231, -16.964));
            ankell00_Matrix.Matrix = m;
            m = ankell01_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 159.231, -16.964));
            ankell01_Matrix.Matrix = m;
            m = footl00_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 159.231, -16.964));
            footl00_Matrix.Matrix = m;
            m = footl01_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 159.231, -16.964));
            footl01_Matrix.Matrix = m;
            m = footl02_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 159.231, -16.964));
            footl02_Matrix.Matrix = m;
            m = footl03_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 159.231, -16.964));
            footl03_Matrix.Matrix = m;
            m = footl04_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 159.231, -16.964));
            footl04_Matrix.Matrix = m;

            // The bottom joint is restored after the thigh turn, so the bottom rotation stays last
            // in every matrix, as RotateBottomLeft's next delta assumes.
            RotateBottomLeft(tmp);
            // The thigh slot is recorded only now, after the restore.
            LastSlider[1] = p;
        }
        /// <summary>
        /// Turns the knee, leg, tire, ankle and foot meshes about the X axis at the lower pivot.
        /// Both the bottom and thigh joints are undone first and then redone, so the pivot given in
        /// the unrotated pose still lies on the hinge.
        /// </summary>
        private void RotateLegLeft(double p)
        {
            double v = (double)(LastSlider[2] - p);
            if (v == 0) return;

            // Both parent angles are saved because the two undo calls below reset LastSlider[0]
            // and LastSlider[1].
            double tmp1 = LastSlider[0], tmp2 = LastSlider[1];
            // The outermost joint, applied last, is undone first. The bottom must go before the
            // thigh, or the thigh's inverse rotation would be appended while the bottom rotation
            // still follows it in the matrix.
            RotateBottomLeft(0);
            // RotateThighLeft(0) also calls RotateBottomLeft(0) and RotateBottomLeft(tmp) inside,
            // but both return early because LastSlider[0] is already 0.
            RotateThighLeft(0);

            // The thigh meshes don't move at this joint; the chain starts at the knee.
            var m = kneel00_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 92.231, -16.964));
            kneel00_Matrix.Matrix = m;
            m = legl00_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 92.231, -16.964));
            legl00_Matrix.Matrix = m;
            m = legl01_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 92.231, -16.964));
            legl01_Matrix.Matrix = m;
            m = legl02_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 92.231, -16.964));
            legl02_Matrix.Matrix = m;
            m = legl03_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 92.231, -16.964));
            legl03_Matrix.Matrix = m;
            m = legl04_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 92.231, -16.964));
            legl04_Matrix.Matrix = m;
            m = tirel00_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 92.231, -16.964));
            tirel00_Matrix.Matrix = m;
            m = tirel01_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 92.231, -16.964));
            tirel01_Matrix.Matrix = m;
            m = ankell00_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 92.231, -16.964));
            ankell00_Matrix.Matrix = m;
            m = ankell01_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 92.231, -16.964));
            ankell01_Matrix.Matrix = m;
            m = footl00_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 92.231, -16.964));
            footl00_Matrix.Matrix = m;
            m = footl01_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 92.231, -16.964));
            footl01_Matrix.Matrix = m;
            m = footl02_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 92.231, -16.964));
            footl02_Matrix.Matrix = m;
            m = footl03_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 92.231, -16.964));
            footl03_Matrix.Matrix = m;
            m = footl04_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 92.231, -16.964));
            footl04_Matrix.Matrix = m;

            // Joints are redone inner to outer, thigh then bottom, the reverse of the undo order,
            // so every matrix ends with the same rotation order it had before.
            RotateThighLeft(tmp2);
            RotateBottomLeft(tmp1);
            // The leg slot is written last, after both parents are back in place.
            LastSlider[2] = p;
        }
        /// <summary>
        /// Turns only the kneel00 mesh about the X axis at its own pivot. Its stored angle is
        /// servos[0], not a LastSlider slot, so that array entry must hold the knee's current angle
        /// before this is first called.
        /// </summary>
        private void RotateKneeLeft(double p)
        {
            // The delta works as in the other joints: servos[0] at 10 and p at 25 applies -15
            // degrees. Equal values return without touching anything.
            double v = (double)(servos[0] - p);
            if (v == 0) return;

            // All three ancestor angles are saved because the undo calls below reset LastSlider
            // slots 0 to 2.
            double tmp1 = LastSlider[0], tmp2 = LastSlider[1], tmp3 = LastSlider[2];
            RotateBottomLeft(0);
            RotateThighLeft(0);
            RotateLegLeft(0);

            // No other mesh is in this joint's group, so the leg and foot parts stay where they
            // are.
            var m = kneel00_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 111.981, 0.036));
            kneel00_Matrix.Matrix = m;

            // The three ancestors are restored innermost first: leg, then thigh, then bottom.
            RotateLegLeft(tmp3);
            RotateThighLeft(tmp2);
            RotateBottomLeft(tmp1);
            // servos[0] is updated here, after the knee and its ancestors are back in place.
            servos[0] = p;
        }
        /// <summary>
        /// Turns the ankle and foot meshes about the X axis at the lowest pivot, using
        /// LastSlider[3] as the stored angle. The bottom, thigh and leg joints are undone before
        /// the turn and redone after it.
        /// </summary>
        private void RotateAnkelLeft(double p)
        {
            double v = (double)(LastSlider[3] - p);
            if (v == 0) return;

            // Only slots 0 to 2 are saved. The knee angle in servos[0] is not undone, since the
            // knee joint doesn't move the ankle or foot meshes.
            double tmp1 = LastSlider[0], tmp2 = LastSlider[1], tmp3 = LastSlider[2];
            RotateBottomLeft(0);
            RotateThighLeft(0);
            RotateLegLeft(0);

            // The tire meshes are not in this group, so they stay put when the ankle turns.
            var m = ankell00_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 35.231, 5.736));
            ankell00_Matrix.Matrix = m;
            m = ankell01_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 35.231, 5.736));
            ankell01_Matrix.Matrix = m;
            m = footl00_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 35.231, 5.736));
            footl00_Matrix.Matrix = m;
            m = footl01_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 35.231, 5.736));
            footl01_Matrix.Matrix = m;
            m = footl02_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 35.231, 5.736));
            footl02_Matrix.Matrix = m;
            m = footl03_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 35.231, 5.736));
            footl03_Matrix.Matrix = m;
            m = footl04_Matrix.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), v), new Point3D(0, 35.231, 5.736));
            footl04_Matrix.Matrix = m;

            // Restoring in leg, thigh, bottom order matches the undo sequence in reverse and
            // leaves the parent rotations appended after this ankle turn.
            RotateLegLeft(tmp3);
            RotateThighLeft(tmp2);
            RotateBottomLeft(tmp1);
            // LastSlider[3] keeps the requested ankle angle for the next delta. A repeat call with
            // the same p returns at the zero check.
            LastSlider[3] = p;
        }
    }
}
