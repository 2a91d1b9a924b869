/*
 * Poses the arm segments of a 3D figure in this window by rotating each segment's transform matrix
 * from slider values, one method per joint. Each method turns the new value into a step by
 * subtracting it from the value last applied, which is kept per joint in LastSlider at indexes 10
 * to 16. It then appends that step, in degrees, as a rotation about a fixed axis and pivot to
 * every part from that joint outward. Because the pivots are fixed coordinates of the unposed
 * model, a child joint first sets its parent joints to zero, rotates its own parts, and then
 * restores the parents in reverse order, so their turns are laid back on top of the child's.
 * LastSlider must always match what the matrices hold, or later steps will be wrong.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace WPFPriviRel
{
    /// <summary>
    /// PrimalJeepPositionEditWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PrimalJeepPositionEditWindow : Window
    {
        /// <summary>
        /// Sets the left arm joint to p, tracked in LastSlider[11], by rotating the arml, elbowl
        /// and handl parts about the z axis through (64.499, 278.231, 0). The shoulder value at
        /// LastSlider[10] is parked at zero around the step and then put back. For example, with
        /// LastSlider[11] at 0 and p at 30 the parts turn by -30 degrees, and a later p of 45 adds
        /// only -15, so the total turn is the negative of the slider value.
        /// </summary>
        private void RotateArmLeft(double p)
        {
            // The step is the old value minus the new one, so raising the slider rotates by a
            // negative angle. A p of 0 gives back exactly the last value, which undoes the whole
            // turn; the elbow and hand methods use this to reach the rest pose.
            double delta = LastSlider[11] - p;
            // An unchanged value leaves the matrices and LastSlider untouched. This early exit
            // also makes the nested zeroing calls from the elbow and hand methods harmless once a
            // joint is already at zero.
            if (delta == 0) return;
            // The shoulder value is saved before it is zeroed so that the same shoulder turn can
            // be laid back on after the arm moves.
            double backup10= LastSlider[10];
            // The rotation below is added after whatever each matrix already holds, so its fixed
            // pivot only lines up with the parts when the shoulder turn has been taken off first.
            RotateShoulderLeft(0);
            //arml00
            Matrix3D matrix = this.arml00_Matrix.Matrix;
            // Matrix3D is a value type, so the local copy is changed and must be assigned back to
            // the transform for the model to move. The Quaternion angle is in degrees.
            matrix.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(64.499, 278.231, 0));
            this.arml00_Matrix.Matrix = matrix;

            //arml01
            Matrix3D matrix1 = this.arml01_Matrix.Matrix;
            matrix1.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(64.499, 278.231, 0));
            this.arml01_Matrix.Matrix = matrix1;

            //arml02
            Matrix3D matrix2 = this.arml02_Matrix.Matrix;
            matrix2.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(64.499, 278.231, 0));
            this.arml02_Matrix.Matrix = matrix2;

            //arml03
            Matrix3D matrix3 = this.arml03_Matrix.Matrix;
            matrix3.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(64.499, 278.231, 0));
            this.arml03_Matrix.Matrix = matrix3;

            //arml04
            Matrix3D matrix4 = this.arml04_Matrix.Matrix;
            matrix4.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(64.499, 278.231, 0));
            this.arml04_Matrix.Matrix = matrix4;

            //arml05
            Matrix3D matrix5 = this.arml05_Matrix.Matrix;
            matrix5.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(64.499, 278.231, 0));
            this.arml05_Matrix.Matrix = matrix5;

            //arml06
            Matrix3D matrix6 = this.arml06_Matrix.Matrix;
            matrix6.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(64.499, 278.231, 0));
            this.arml06_Matrix.Matrix = matrix6;

            //arml07
            Matrix3D matrix7 = this.arml07_Matrix.Matrix;
            matrix7.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(64.499, 278.231, 0));
            this.arml07_Matrix.Matrix = matrix7;

            //arml08
            Matrix3D matrix8 = this.arml08_Matrix.Matrix;
            matrix8.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(64.499, 278.231, 0));
            this.arml08_Matrix.Matrix = matrix8;

            //arml09
            Matrix3D matrix9 = this.arml09_Matrix.Matrix;
            matrix9.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(64.499, 278.231, 0));
            this.arml09_Matrix.Matrix = matrix9;

            //elbowl00
            Matrix3D matrix10 = this.elbowl00_Matrix.Matrix;
            // The elbow and hand parts ride along with the arm, since they sit past this joint and
            // must keep their place relative to it.
            matrix10.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(64.499, 278.231, 0));
            this.elbowl00_Matrix.Matrix = matrix10;

            //elbowl01
            Matrix3D matrix11 = this.elbowl01_Matrix.Matrix;
            matrix11.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(64.499, 278.231, 0));
            this.elbowl01_Matrix.Matrix = matrix11;

            //elbowl02
            Matrix3D matrix12 = this.elbowl02_Matrix.Matrix;
            matrix12.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(64.499, 278.231, 0));
            this.elbowl02_Matrix.Matrix = matrix12;

            //elbowl03
            Matrix3D matrix13 = this.elbowl03_Matrix.Matrix;
            matrix13.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(64.499, 278.231, 0));
            this.elbowl03_Matrix.Matrix = matrix13;

            //handl00
            Matrix3D matrix14 = this.handl00_Matrix.Matrix;
            matrix14.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(64.499, 278.231, 0));
            this.handl00_Matrix.Matrix = matrix14;

            //handl01
            Matrix3D matrix15 = this.handl01_Matrix.Matrix;
            matrix15.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(64.499, 278.231, 0));
            this.handl01_Matrix.Matrix = matrix15;

            //handl02
            Matrix3D matrix16 = this.handl02_Matrix.Matrix;
            matrix16.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(64.499, 278.231, 0));
            this.handl02_Matrix.Matrix = matrix16;

            //handl03
            Matrix3D matrix17 = this.handl03_Matrix.Matrix;
            matrix17.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(64.499, 278.231, 0));
            this.handl03_Matrix.Matrix = matrix17;
            // Re-applying the saved shoulder value swings the whole arm, now at its new angle,
            // back to where the shoulder puts it.
            RotateShoulderLeft(backup10);
            // Recorded only after the shoulder is restored, so the next call measures its step
            // from the pose the matrices now hold.
            LastSlider[11] = p;
        }

        /// <summary>
        /// Bends the left elbow to p, tracked in LastSlider[12], by turning only the elbowl and
        /// handl parts about the y axis through (63.499, 0, -14.964), with the shoulder and arm
        /// joints brought to zero around the step.
        /// </summary>
        private void RotateElbowLeft(double p)
        {
            double delta = LastSlider[12] - p;
            if (delta == 0) return;
            double backup10 = LastSlider[10];
            double backup11= LastSlider[11];
            // The shoulder is zeroed here, before the arm, because RotateArmLeft(0) on its own
            // puts its saved shoulder value back when it finishes, which would leave the elbow
            // pivot out of place.
            RotateShoulderLeft(0);
            // Once the shoulder value reads zero, the arm method's own saving and restoring of the
            // shoulder changes nothing, so this call only takes off the arm turn and stores 0 in
            // LastSlider[11].
            RotateArmLeft(0);
            //elbowl00
            Matrix3D matrix10 = this.elbowl00_Matrix.Matrix;
            // A turn about the y axis does not depend on the pivot's y coordinate, so only the x
            // and z of this pivot matter.
            matrix10.RotateAt(new Quaternion(new Vector3D(0, 1, 0), delta), new Point3D(63.499, 0, -14.964));
            this.elbowl00_Matrix.Matrix = matrix10;

            //elbowl01
            Matrix3D matrix11 = this.elbowl01_Matrix.Matrix;
            matrix11.RotateAt(new Quaternion(new Vector3D(0, 1, 0), delta), new Point3D(63.499, 0, -14.964));
            this.elbowl01_Matrix.Matrix = matrix11;

            //elbowl02
            Matrix3D matrix12 = this.elbowl02_Matrix.Matrix;
            matrix12.RotateAt(new Quaternion(new Vector3D(0, 1, 0), delta), new Point3D(63.499, 0, -14.964));
            this.elbowl02_Matrix.Matrix = matrix12;

            //elbowl03
            Matrix3D matrix13 = this.elbowl03_Matrix.Matrix;
            matrix13.RotateAt(new Quaternion(new Vector3D(0, 1, 0), delta), new Point3D(63.499, 0, -14.964));
            this.elbowl03_Matrix.Matrix = matrix13;

            //handl00
            Matrix3D matrix14 = this.handl00_Matrix.Matrix;
            matrix14.RotateAt(new Quaternion(new Vector3D(0, 1, 0), delta), new Point3D(63.499, 0, -14.964));
            this.handl00_Matrix.Matrix = matrix14;

            //handl01
            Matrix3D matrix15 = this.handl01_Matrix.Matrix;
            matrix15.RotateAt(new Quaternion(new Vector3D(0, 1, 0), delta), new Point3D(63.499, 0, -14.964));
            this.handl01_Matrix.Matrix = matrix15;

            //handl02
            Matrix3D matrix16 = this.handl02_Matrix.Matrix;
            matrix16.RotateAt(new Quaternion(new Vector3D(0, 1, 0), delta), new Point3D(63.499, 0, -14.964));
            this.handl02_Matrix.Matrix = matrix16;

            //handl03
            Matrix3D matrix17 = this.handl03_Matrix.Matrix;
            matrix17.RotateAt(new Quaternion(new Vector3D(0, 1, 0), delta), new Point3D(63.499, 0, -14.964));
            this.handl03_Matrix.Matrix = matrix17;
            // The arm is restored before the shoulder, the reverse of the zeroing, so each parent
            // turn is laid back on in the same frame in which it was first applied.
            RotateArmLeft(backup11);
            RotateShoulderLeft(backup10);
            LastSlider[12] = p;
        }

        /// <summary>
        /// Turns the left hand to p, tracked in LastSlider[13], moving just the four handl parts
        /// about the z axis through (86.499, 185.731, 0). All three joints above it are zeroed
        /// first and restored afterwards.
        /// </summary>
        private void RotateHandLeft(double p)
        {
            double delta = LastSlider[13] - p;
            if (delta == 0) return;
            double backup10 = LastSlider[10];
            double backup11 = LastSlider[11];
            // All three parent values are read before any zeroing, because RotateArmLeft(0) and
            // RotateElbowLeft(0) overwrite their own LastSlider entries with 0.
            double backup12 = LastSlider[12];
            RotateShoulderLeft(0);
            RotateArmLeft(0);
            // Zeroing goes from the shoulder outward, so each later call finds its parents already
            // at zero and its own bracketing calls exit early.
            RotateElbowLeft(0);
            //handl00
            Matrix3D matrix14 = this.handl00_Matrix.Matrix;
            matrix14.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(86.499, 185.731, 0));
            this.handl00_Matrix.Matrix = matrix14;

            //handl01
            Matrix3D matrix15 = this.handl01_Matrix.Matrix;
            matrix15.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(86.499, 185.731, 0));
            this.handl01_Matrix.Matrix = matrix15;

            //handl02
            Matrix3D matrix16 = this.handl02_Matrix.Matrix;
            matrix16.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(86.499, 185.731, 0));
            this.handl02_Matrix.Matrix = matrix16;

            //handl03
            Matrix3D matrix17 = this.handl03_Matrix.Matrix;
            matrix17.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(86.499, 185.731, 0));
            this.handl03_Matrix.Matrix = matrix17;
            // Restoring goes from the elbow inward. For example, with saved shoulder, arm and
            // elbow values of 10, 20 and 30, the elbow is set to 30 while the arm and shoulder are
            // still 0, then the arm is set to 20, and then the shoulder to 10.
            RotateElbowLeft(backup12);
            RotateArmLeft(backup11);
            RotateShoulderLeft(backup10);
            LastSlider[13] = p;
        }

        /// <summary>
        /// Turns the right shoulder to p, tracked in LastSlider[14], by rotating every right-side
        /// part (the shoulderr, armr, elbowr and handr groups) about the x axis through (0,
        /// 278.231, -14.964). It zeroes no other joint. The right arm and elbow methods call it
        /// with 0 to take its turn off and with a saved value to put it back.
        /// </summary>
        private void RotateShoulderRight(double p)
        {
            // With p of 0 the step equals the stored value, so a shoulder at 25 turns by +25
            // degrees, lands back at the rest pose, and LastSlider[14] is then set to 0.
            double delta = LastSlider[14] - p;
            if (delta == 0) return;
            //shoulderr00
            Matrix3D matrix = this.shoulderr00_Matrix.Matrix;
            // A turn about the x axis does not depend on the pivot's x coordinate, so the 0 here
            // has no effect on the result.
            matrix.RotateAt(new Quaternion(new Vector3D(1, 0, 0), delta), new Point3D(0, 278.231, -14.964));
            this.shoulderr00_Matrix.Matrix = matrix;
            //shoulderr01
            Matrix3D matrix1 = this.shoulderr01_Matrix.Matrix;
            matrix1.RotateAt(new Quaternion(new Vector3D(1, 0, 0), delta), new Point3D(0, 278.231, -14.964));
            this.shoulderr01_Matrix.Matrix = matrix1;
            //shoulderr02
            Matrix3D matrix2 = this.shoulderr02_Matrix.Matrix;
            matrix2.RotateAt(new Quaternion(new Vector3D(1, 0, 0), delta), new Point3D(0, 278.231, -14.964));
            this.shoulderr02_Matrix.Matrix = matrix2;
            //shoulderr03
            Matrix3D matrix3 = this.shoulderr03_Matrix.Matrix;
            matrix3.RotateAt(new Quaternion(new Vector3D(1, 0, 0), delta), new Point3D(0, 278.231, -14.964));
            this.shoulderr03_Matrix.Matrix = matrix3;
            //shoulderr04
            Matrix3D matrix4 = this.shoulderr04_Matrix.Matrix;
            matrix4.RotateAt(new Quaternion(new Vector3D(1, 0, 0), delta), new Point3D(0, 278.231, -14.964));
            this.shoulderr04_Matrix.Matrix = matrix4;
            //armr00
            Matrix3D matrix5 = this.armr00_Matrix.Matrix;
            // The arm, elbow and hand parts are carried along so that the whole limb swings with
            // the shoulder.
            matrix5.RotateAt(new Quaternion(new Vector3D(1, 0, 0), delta), new Point3D(0, 278.231, -14.964));
            this.armr00_Matrix.Matrix = matrix5;
            //armr01
            Matrix3D matrix6 = this.armr01_Matrix.Matrix;
            matrix6.RotateAt(new Quaternion(new Vector3D(1, 0, 0), delta), new Point3D(0, 278.231, -14.964));
            this.armr01_Matrix.Matrix = matrix6;
            //armr02
            Matrix3D matrix7 = this.armr02_Matrix.Matrix;
            matrix7.RotateAt(new Quaternion(new Vector3D(1, 0, 0), delta), new Point3D(0, 278.231, -14.964));
            this.armr02_Matrix.Matrix = matrix7;
            //armr03
            Matrix3D matrix8 = this.armr03_Matrix.Matrix;
            matrix8.RotateAt(new Quaternion(new Vector3D(1, 0, 0), delta), new Point3D(0, 278.231, -14.964));
            this.armr03_Matrix.Matrix = matrix8;
            //armr04
            Matrix3D matrix9 = this.armr04_Matrix.Matrix;
            matrix9.RotateAt(new Quaternion(new Vector3D(1, 0, 0), delta), new Point3D(0, 278.231, -14.964));
            this.armr04_Matrix.Matrix = matrix9;
            //armr05
            Matrix3D matrix10 = this.armr05_Matrix.Matrix;
            matrix10.RotateAt(new Quaternion(new Vector3D(1, 0, 0), delta), new Point3D(0, 278.231, -14.964));
            this.armr05_Matrix.Matrix = matrix10;
            //armr06
            Matrix3D matrix11 = this.armr06_Matrix.Matrix;
            matrix11.RotateAt(new Quaternion(new Vector3D(1, 0, 0), delta), new Point3D(0, 278.231, -14.964));
            this.armr06_Matrix.Matrix = matrix11;
            //armr07
            Matrix3D matrix12 = this.armr07_Matrix.Matrix;
            matrix12.RotateAt(new Quaternion(new Vector3D(1, 0, 0), delta), new Point3D(0, 278.231, -14.964));
            this.armr07_Matrix.Matrix = matrix12;
            //armr08
            Matrix3D matrix13 = this.armr08_Matrix.Matrix;
            matrix13.RotateAt(new Quaternion(new Vector3D(1, 0, 0), delta), new Point3D(0, 278.231, -14.964));
            this.armr08_Matrix.Matrix = matrix13;
            //armr09
            Matrix3D matrix14 = this.armr09_Matrix.Matrix;
            matrix14.RotateAt(new Quaternion(new Vector3D(1, 0, 0), delta), new Point3D(0, 278.231, -14.964));
            this.armr09_Matrix.Matrix = matrix14;

            //elbowr00
            Matrix3D matrix15 = this.elbowr00_Matrix.Matrix;
            matrix15.RotateAt(new Quaternion(new Vector3D(1, 0, 0), delta), new Point3D(0, 278.231, -14.964));
            this.elbowr00_Matrix.Matrix = matrix15;
            //elbowr01
            Matrix3D matrix111 = this.elbowr01_Matrix.Matrix;
            matrix111.RotateAt(new Quaternion(new Vector3D(1, 0, 0), delta), new Point3D(0, 278.231, -14.964));
            this.elbowr01_Matrix.Matrix = matrix111;
            //elbowr02
            Matrix3D matrix16 = this.elbowr02_Matrix.Matrix;
            matrix16.RotateAt(new Quaternion(new Vector3D(1, 0, 0), delta), new Point3D(0, 278.231, -14.964));
            this.elbowr02_Matrix.Matrix = matrix16;
            //elbowr03
            Matrix3D matrix17 = this.elbowr03_Matrix.Matrix;
            matrix17.RotateAt(new Quaternion(new Vector3D(1, 0, 0), delta), new Point3D(0, 278.231, -14.964));
            this.elbowr03_Matrix.Matrix = matrix17;

            //handr00
            Matrix3D matrix18 = this.handr00_Matrix.Matrix;
            matrix18.RotateAt(new Quaternion(new Vector3D(1, 0, 0), delta), new Point3D(0, 278.231, -14.964));
            this.handr00_Matrix.Matrix = matrix18;
            //handr01
            Matrix3D matrix19 = this.handr01_Matrix.Matrix;
            matrix19.RotateAt(new Quaternion(new Vector3D(1, 0, 0), delta), new Point3D(0, 278.231, -14.964));
            this.handr01_Matrix.Matrix = matrix19;
            //handr02
            Matrix3D matrix20 = this.handr02_Matrix.Matrix;
            matrix20.RotateAt(new Quaternion(new Vector3D(1, 0, 0), delta), new Point3D(0, 278.231, -14.964));
            this.handr02_Matrix.Matrix = matrix20;
            //handr03
            Matrix3D matrix21 = this.handr03_Matrix.Matrix;
            matrix21.RotateAt(new Quaternion(new Vector3D(1, 0, 0), delta), new Point3D(0, 278.231, -14.964));
            this.handr03_Matrix.Matrix = matrix21;
            // The next call subtracts from this stored value, and the arm and elbow methods read
            // it back before zeroing the shoulder.
            LastSlider[14] = p;
        }

        /// <summary>
        /// Sets the right arm joint to p, tracked in LastSlider[15], by rotating the armr, elbowr
        /// and handr parts, but not the shoulderr ones, about the z axis through (-64.501, 278.231,
        /// 0). The rotation happens inside a zero-and-restore of the shoulder.
        /// </summary>
        private void RotateArmRight(double p)
        {
            double delta = LastSlider[15] - p;
            if (delta == 0) return;
            // When called as RotateArmRight(0) from RotateElbowRight, the shoulder is already
            // zero, so this backup is 0 and both shoulder calls here return at once.
            double backup14 = LastSlider[14];
            // This takes off the shoulder's x-axis turn so that the z-axis pivot below lines up
            // with the unposed parts.
            RotateShoulderRight(0);
            //armr00
            Matrix3D matrix = this.armr00_Matrix.Matrix;
            // Each of the 18 parts gets the same read, rotate and write-back step. A part left out
            // would stay behind while the rest of the limb moves.
            matrix.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-64.501, 278.231, 0));
            this.armr00_Matrix.Matrix = matrix;

            //armr01
            Matrix3D matrix1 = this.armr01_Matrix.Matrix;
            matrix1.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-64.501, 278.231, 0));
            this.armr01_Matrix.Matrix = matrix1;

            //armr02
            Matrix3D matrix2 = this.armr02_Matrix.Matrix;
            matrix2.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-64.501, 278.231, 0));
            this.armr02_Matrix.Matrix = matrix2;

            //armr03
            Matrix3D matrix3 = this.armr03_Matrix.Matrix;
            matrix3.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-64.501, 278.231, 0));
            this.armr03_Matrix.Matrix = matrix3;

            //armr04
            Matrix3D matrix4 = this.armr04_Matrix.Matrix;
            matrix4.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-64.501, 278.231, 0));
            this.armr04_Matrix.Matrix = matrix4;

            //armr05
            Matrix3D matrix5 = this.armr05_Matrix.Matrix;
            matrix5.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-64.501, 278.231, 0));
            this.armr05_Matrix.Matrix = matrix5;

            //armr06
            Matrix3D matrix6 = this.armr06_Matrix.Matrix;
            matrix6.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-64.501, 278.231, 0));
            this.armr06_Matrix.Matrix = matrix6;

            //armr07
            Matrix3D matrix7 = this.armr07_Matrix.Matrix;
            matrix7.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-64.501, 278.231, 0));
            this.armr07_Matrix.Matrix = matrix7;

            //armr08
            Matrix3D matrix8 = this.armr08_Matrix.Matrix;
            matrix8.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-64.501, 278.231, 0));
            this.armr08_Matrix.Matrix = matrix8;

            //armr09
            Matrix3D matrix9 = this.armr09_Matrix.Matrix;
            matrix9.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-64.501, 278.231, 0));
            this.armr09_Matrix.Matrix = matrix9;

            //elbowr00
            Matrix3D matrix10 = this.elbowr00_Matrix.Matrix;
            matrix10.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-64.501, 278.231, 0));
            this.elbowr00_Matrix.Matrix = matrix10;

            //elbowr01
            Matrix3D matrix11 = this.elbowr01_Matrix.Matrix;
            matrix11.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-64.501, 278.231, 0));
            this.elbowr01_Matrix.Matrix = matrix11;

            //elbowr02
            Matrix3D matrix12 = this.elbowr02_Matrix.Matrix;
            matrix12.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-64.501, 278.231, 0));
            this.elbowr02_Matrix.Matrix = matrix12;

            //elbowr03
            Matrix3D matrix13 = this.elbowr03_Matrix.Matrix;
            matrix13.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-64.501, 278.231, 0));
            this.elbowr03_Matrix.Matrix = matrix13;

            //handr00
            Matrix3D matrix14 = this.handr00_Matrix.Matrix;
            matrix14.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-64.501, 278.231, 0));
            this.handr00_Matrix.Matrix = matrix14;

            //handr01
            Matrix3D matrix15 = this.handr01_Matrix.Matrix;
            matrix15.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-64.501, 278.231, 0));
            this.handr01_Matrix.Matrix = matrix15;

            //handr02
            Matrix3D matrix16 = this.handr02_Matrix.Matrix;
            matrix16.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-64.501, 278.231, 0));
            this.handr02_Matrix.Matrix = matrix16;

            //handr03
            Matrix3D matrix17 = this.handr03_Matrix.Matrix;
            matrix17.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-64.501, 278.231, 0));
            this.handr03_Matrix.Matrix = matrix17;
            // Putting the saved shoulder value back gives a step of 0 minus backup14, which turns
            // the limb, with its new arm angle, through the shoulder's turn again.
            RotateShoulderRight(backup14);
            LastSlider[15] = p;
        }

        /// <summary>
        /// Bends the right elbow to p, tracked in LastSlider[16], by turning the elbowr and handr
        /// parts about the y axis through (-63.428, 0, -15.188), with the right shoulder and arm
        /// zeroed around the step.
        /// </summary>
        private void RotateElbowRight(double p)
        {
            double delta = LastSlider[16] - p;
            if (delta == 0) return;
            double backup14 = LastSlider[14];
            double backup15= LastSlider[15];
            // The shoulder goes first, because RotateArmRight(0) alone would restore the shoulder
            // at its end and leave the shoulder turn applied under the elbow step.
            RotateShoulderRight(0);
            // With the shoulder now at 0, the arm call saves 0, its own shoulder calls return
            // early, it turns the arm parts back by the full LastSlider[15], and it stores 0.
            RotateArmRight(0);
            //elbowr00
            Matrix3D matrix10 = this.elbowr00_Matrix.Matrix;
            // Only the eight elbow and hand parts turn here, so the upper arm keeps its place.
            matrix10.RotateAt(new Quaternion(new Vector3D(0, 1, 0), delta), new Point3D(-63.428, 0, -15.188));
            this.elbowr00_Matrix.Matrix = matrix10;

            //elbowr01
            Matrix3D matrix11 = this.elbowr01_Matrix.Matrix;
            matrix11.RotateAt(new Quaternion(new Vector3D(0, 1, 0), delta), new Point3D(-63.428, 0, -15.188));
            this.elbowr01_Matrix.Matrix = matrix11;

            //elbowr02
            Matrix3D matrix12 = this.elbowr02_Matrix.Matrix;
            matrix12.RotateAt(new Quaternion(new Vector3D(0, 1, 0), delta), new Point3D(-63.428, 0, -15.188));
            this.elbowr02_Matrix.Matrix = matrix12;

            //elbowr03
            Matrix3D matrix13 = this.elbowr03_Matrix.Matrix;
            matrix13.RotateAt(new Quaternion(new Vector3D(0, 1, 0), delta), new Point3D(-63.428, 0, -15.188));
            this.elbowr03_Matrix.Matrix = matrix13;

            //handr00
            Matrix3D matrix14 = this.handr00_Matrix.Matrix;
            matrix14.RotateAt(new Quaternion(new Vector3D(0, 1, 0), delta), new Point3D(-63.428, 0, -15.188));
            this.handr00_Matrix.Matrix = matrix14;

            //handr01
            Matrix3D matrix15 = this.handr01_Matrix.Matrix;
            matrix15.RotateAt(new Quaternion(new Vector3D(0, 1, 0), delta), new Point3D(-63.428, 0, -15.188));
            this.handr01_Matrix.Matrix = matrix15;

            //handr02
            Matrix3D matrix16 = this.handr02_Matrix.Matrix;
            matrix16.RotateAt(new Quaternion(new Vector3D(0, 1, 0), delta), new Point3D(-63.428, 0, -15.188));
            this.handr02_Matrix.Matrix = matrix16;

            //handr03
            Matrix3D matrix17 = this.handr03_Matrix.Matrix;
            matrix17.RotateAt(new Quaternion(new Vector3D(0, 1, 0), delta), new Point3D(-63.428, 0, -15.188));
            this.handr03_Matrix.Matrix = matrix17;

            // The arm is restored before the shoulder, reversing the zeroing, so a saved arm of 20
            // and shoulder of 10 are laid back on as -20 about z and then -10 about x.
            RotateArmRight(backup15);
            RotateShoulderRight(backup14);
            // Stored after both parents are restored, so LastSlider[14] to [16] again match the
            // matrices.
            LastSlider[16] = p;
        }

    }
}
