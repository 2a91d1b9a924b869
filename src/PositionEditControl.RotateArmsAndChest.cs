/*
 * Poses a jointed 3D model by turning groups of part matrices, orbits the camera around a fixed
 * point, and maps a mouse hit on the model to a named part group. Each joint method turns every
 * part at and below its joint by the difference between the angle last stored for that joint and
 * the new one. It then stores the new angle in LastSlider, or in servos for the chest servo, so
 * these arrays must always hold the angle currently baked into the matrices. Pivots are rest-pose
 * points, so a child joint first turns its parents back to 0, turns its own parts, then turns the
 * parents back to their saved angles in reverse order. MoveCamera keeps the camera circling (0, 0,
 * -15) and aimed at it, and HitTestDown has the shape of a HitTestResultCallback that selects the
 * group a hit belongs to.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Media.Animation;

namespace WPFPriviRel
{
    /// <summary>
    /// Interaction logic for PositionEditControl.xaml
    /// </summary>
    public partial class PositionEditControl : UserControl
    {
        /// <summary>
        /// LastSlider indexes of the right arm and chest joints. The left leg uses 0..4, the right
        /// leg 5..9 and the left arm 10..13.
        /// </summary>
        enum Servo { S_SHOLDERR = 14, S_ARMR = 15, S_ELBOWR = 16, S_HURTR = 17, S_P10 = 18, S_P11 = 19 }

        /// <summary>
        /// servos indexes: 0 and 1 are the knees, 2 is the chest servo.
        /// </summary>
        enum Servo_Number { Servo_P2 = 2 }

        /// <summary>
        /// The root of the left arm chain: every left shoulder, arm, elbow and hand part turns
        /// about X, so it has no parent to unwind.
        /// </summary>
        private void RotateShoulderLeft(double p)
        {
            // The delta, not the absolute value, is applied because each RotateAt composes onto
            // the matrix as it stands. For example, a stored 0 and p = 30 give -30; a later call
            // with p = 0 gives +30, which cancels it. The Quaternion angle is in degrees.
            double angle = LastSlider[10] - p;
            // This uses exact double equality. An unchanged value does nothing and skips the
            // write-back, which would store the same value. The nested unwind and restore calls
            // made by child joints end here when this joint is already at the requested angle.
            if (angle == 0)
                return;
            // For a turn about X only the Y and Z of the pivot matter, so X = 0 serves this
            // shoulder, and RotateShoulderRight uses the same point.
            Point3D center = new Point3D(0, 278.231, -14.964);
            // RotateAt composes the turn after the part's current matrix, so the pivot is a
            // model-space point where the joint sits now. This is why child joints unwind their
            // parents before turning about their own rest-pose pivots.
            Matrix3D m = shoulderl00_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); shoulderl00_Matrix.Matrix = m;
            m = shoulderl01_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); shoulderl01_Matrix.Matrix = m;
            m = shoulderl02_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); shoulderl02_Matrix.Matrix = m;
            m = shoulderl03_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); shoulderl03_Matrix.Matrix = m;
            m = shoulderl04_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); shoulderl04_Matrix.Matrix = m;
            // Every arm, elbow and hand part turns with the same axis and pivot, so the whole
            // chain below the shoulder stays attached to it: 23 matrices in all.
            m = arml00_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); arml00_Matrix.Matrix = m;
            m = arml01_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); arml01_Matrix.Matrix = m;
            m = arml02_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); arml02_Matrix.Matrix = m;
            m = arml03_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); arml03_Matrix.Matrix = m;
            m = arml04_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); arml04_Matrix.Matrix = m;
            m = arml05_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); arml05_Matrix.Matrix = m;
            m = arml06_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); arml06_Matrix.Matrix = m;
            m = arml07_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); arml07_Matrix.Matrix = m;
            m = arml08_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); arml08_Matrix.Matrix = m;
            m = arml09_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); arml09_Matrix.Matrix = m;
            m = elbowl00_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); elbowl00_Matrix.Matrix = m;
            m = elbowl01_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); elbowl01_Matrix.Matrix = m;
            m = elbowl02_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); elbowl02_Matrix.Matrix = m;
            m = elbowl03_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); elbowl03_Matrix.Matrix = m;
            m = handl00_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); handl00_Matrix.Matrix = m;
            m = handl01_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); handl01_Matrix.Matrix = m;
            m = handl02_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); handl02_Matrix.Matrix = m;
            m = handl03_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); handl03_Matrix.Matrix = m;
            // This is stored only after the matrices have changed, so it matches what they hold.
            // Child joints read it before unwinding and pass it back to restore.
            LastSlider[10] = p;
        }

        /// <summary>
        /// The shoulder is undone to 0 first, because the arm pivot is a rest-pose point.
        /// </summary>
        private void RotateArmLeft(double p)
        {
            double angle = LastSlider[11] - p;
            if (angle == 0)
                return;
            // The shoulder angle is saved first, because RotateShoulderLeft(0) overwrites
            // LastSlider[10] with 0.
            double lastsholder = LastSlider[10];
            // This cancels the shoulder turn, which is the last one composed onto each part, so
            // its inverse leaves the matrices as they were without it. Example: shoulder at 20,
            // arm from 0 to 10. The shoulder turns by +20 to reach 0, the arm parts turn by -10
            // about Z, then the shoulder turns by -20 back to 20.
            RotateShoulderLeft(0);
            // For a turn about Z only X and Y of the pivot matter, hence Z = 0. This pivot holds
            // only while the shoulder is at 0.
            Point3D center = new Point3D(64.499, 278.231, 0);
            // The shoulder parts are not turned; only the arm, elbow and hand parts below this
            // joint move.
            Matrix3D m = arml00_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); arml00_Matrix.Matrix = m;
            m = arml01_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); arml01_Matrix.Matrix = m;
            m = arml02_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); arml02_Matrix.Matrix = m;
            m = arml03_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); arml03_Matrix.Matrix = m;
            m = arml04_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); arml04_Matrix.Matrix = m;
            m = arml05_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); arml05_Matrix.Matrix = m;
            m = arml06_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); arml06_Matrix.Matrix = m;
            m = arml07_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); arml07_Matrix.Matrix = m;
            m = arml08_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); arml08_Matrix.Matrix = m;
            m = arml09_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); arml09_Matrix.Matrix = m;
            m = elbowl00_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); elbowl00_Matrix.Matrix = m;
            m = elbowl01_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); elbowl01_Matrix.Matrix = m;
            m = elbowl02_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); elbowl02_Matrix.Matrix = m;
            m = elbowl03_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); elbowl03_Matrix.Matrix = m;
            m = handl00_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); handl00_Matrix.Matrix = m;
            m = handl01_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); handl01_Matrix.Matrix = m;
            m = handl02_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); handl02_Matrix.Matrix = m;
            m = handl03_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); handl03_Matrix.Matrix = m;
            // Re-applying the saved shoulder angle after the arm turn keeps the shoulder turn last
            // on every matrix, so the next unwind cancels it exactly.
            RotateShoulderLeft(lastsholder);
            LastSlider[11] = p;
        }

        /// <summary>
        /// Shoulder and arm are unwound to 0 and restored in reverse order, as for the right elbow.
        /// </summary>
        private void RotateElbowLeft(double p)
        {
            // The delta works as in RotateShoulderLeft: stored angle minus new angle, in degrees.
            double angle = LastSlider[12] - p;
            if (angle == 0)
                return;
            // Both parent angles are saved before either is unwound, because each unwind writes 0
            // into its slot.
            double lastsholder = LastSlider[10];
            double lastarm = LastSlider[11];
            // After this, RotateArmLeft(0) finds the shoulder at 0, so its own shoulder unwind and
            // restore both end at the early return; only the arm turn is undone.
            RotateShoulderLeft(0);
            RotateArmLeft(0);
            // For a turn about Y only X and Z of the pivot matter, hence Y = 0.
            Point3D center = new Point3D(63.499, 0, -14.964);
            Matrix3D m = elbowl00_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 1, 0), angle), center); elbowl00_Matrix.Matrix = m;
            m = elbowl01_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 1, 0), angle), center); elbowl01_Matrix.Matrix = m;
            m = elbowl02_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 1, 0), angle), center); elbowl02_Matrix.Matrix = m;
            m = elbowl03_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 1, 0), angle), center); elbowl03_Matrix.Matrix = m;
            m = handl00_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 1, 0), angle), center); handl00_Matrix.Matrix = m;
            m = handl01_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 1, 0), angle), center); handl01_Matrix.Matrix = m;
            m = handl02_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 1, 0), angle), center); handl02_Matrix.Matrix = m;
            m = handl03_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 1, 0), angle), center); handl03_Matrix.Matrix = m;
            // Restores run in the reverse order of the unwinds, arm then shoulder, so the shoulder
            // turn ends up last again. Restoring the shoulder first would make the arm restore
            // turn about a pivot that no longer sits at the arm joint.
            RotateArmLeft(lastarm);
            RotateShoulderLeft(lastsholder);
            LastSlider[12] = p;
        }

        /// <summary>
        /// Shoulder, arm and elbow are unwound to 0; only the hand parts turn.
        /// </summary>
        private void RotateHandLeft(double p)
        {
            // The delta is the stored hand angle minus the new one, as for the other joints.
            double angle = LastSlider[13] - p;
            if (angle == 0)
                return;
            // All three parent angles are saved up front. Each later unwind call sees the earlier
            // ones already at 0, so no parent is turned twice.
            double lastsholder = LastSlider[10];
            double lastarm = LastSlider[11];
            double lastelbow = LastSlider[12];
            RotateShoulderLeft(0);
            RotateArmLeft(0);
            // With the shoulder and arm already at 0, this call only undoes the elbow turn on the
            // elbow and hand parts.
            RotateElbowLeft(0);
            // This pivot is a rest-pose point, valid only now that every parent is at 0.
            Point3D center = new Point3D(86.499, 185.731, 0);
            Matrix3D m = handl00_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); handl00_Matrix.Matrix = m;
            m = handl01_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); handl01_Matrix.Matrix = m;
            m = handl02_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); handl02_Matrix.Matrix = m;
            m = handl03_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); handl03_Matrix.Matrix = m;
            // RotateElbowLeft(lastelbow) reads the shoulder and arm slots as 0 here, so it turns
            // only the elbow group. The arm and shoulder follow, each restoring its own angle on
            // top.
            RotateElbowLeft(lastelbow);
            RotateArmLeft(lastarm);
            RotateShoulderLeft(lastsholder);
            LastSlider[13] = p;
        }

        /// <summary>
        /// The root of the right arm chain, the mirror of RotateShoulderLeft on the right parts.
        /// </summary>
        private void RotateShoulderRight(double p)
        {
            // The slot comes from the Servo enum rather than a literal index; the method is
            // otherwise the same as the left shoulder.
            double angle = LastSlider[(int)Servo.S_SHOLDERR] - p;
            if (angle == 0)
                return;
            Point3D center = new Point3D(0, 278.231, -14.964);
            Matrix3D m = shoulderr00_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); shoulderr00_Matrix.Matrix = m;
            m = shoulderr01_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); shoulderr01_Matrix.Matrix = m;
            m = shoulderr02_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); shoulderr02_Matrix.Matrix = m;
            m = shoulderr03_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); shoulderr03_Matrix.Matrix = m;
            m = shoulderr04_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); shoulderr04_Matrix.Matrix = m;
            m = armr00_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); armr00_Matrix.Matrix = m;
            m = armr01_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); armr01_Matrix.Matrix = m;
            m = armr02_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); armr02_Matrix.Matrix = m;
            m = armr03_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); armr03_Matrix.Matrix = m;
            m = armr04_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); armr04_Matrix.Matrix = m;
            m = armr05_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); armr05_Matrix.Matrix = m;
            m = armr06_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); armr06_Matrix.Matrix = m;
            m = armr07_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); armr07_Matrix.Matrix = m;
            m = armr08_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); armr08_Matrix.Matrix = m;
            m = armr09_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); armr09_Matrix.Matrix = m;
            m = elbowr00_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); elbowr00_Matrix.Matrix = m;
            m = elbowr01_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); elbowr01_Matrix.Matrix = m;
            m = elbowr02_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); elbowr02_Matrix.Matrix = m;
            m = elbowr03_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); elbowr03_Matrix.Matrix = m;
            m = handr00_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); handr00_Matrix.Matrix = m;
            m = handr01_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); handr01_Matrix.Matrix = m;
            m = handr02_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); handr02_Matrix.Matrix = m;
            m = handr03_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); handr03_Matrix.Matrix = m;
            // This write keeps the slot in step with the matrices, which the right-side child
            // joints rely on when they save and restore it.
            LastSlider[(int)Servo.S_SHOLDERR] = p;
        }

        /// <summary>
        /// The right arm joint unwinds the right shoulder, turns the arm, elbow and hand parts
        /// about Z, then restores the shoulder. Its pivot lies on the opposite side of X = 0 from
        /// the left arm's.
        /// </summary>
        private void RotateArmRight(double p)
        {
            //appends the arm to the shoulder 
            double angle = LastSlider[(int)Servo.S_ARMR] - p;
            if (angle == 0)
                return;
            // The angle must be saved before RotateShoulderRight(0) sets the slot to 0.
            double lastsholder = LastSlider[(int)Servo.S_SHOLDERR];
            RotateShoulderRight(0); //shoulder
            // The pivot is in the rest pose, which is why the shoulder is at 0 at this point.
            Point3D center = new Point3D(-64.501, 278.231, 0);
            Matrix3D m = armr00_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); armr00_Matrix.Matrix = m;
            m = armr01_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); armr01_Matrix.Matrix = m;
            m = armr02_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); armr02_Matrix.Matrix = m;
            m = armr03_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); armr03_Matrix.Matrix = m;
            m = armr04_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); armr04_Matrix.Matrix = m;
            m = armr05_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); armr05_Matrix.Matrix = m;
            m = armr06_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); armr06_Matrix.Matrix = m;
            m = armr07_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); armr07_Matrix.Matrix = m;
            m = armr08_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); armr08_Matrix.Matrix = m;
            m = armr09_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); armr09_Matrix.Matrix = m;

            m = elbowr00_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); elbowr00_Matrix.Matrix = m;
            m = elbowr01_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); elbowr01_Matrix.Matrix = m;
            m = elbowr02_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); elbowr02_Matrix.Matrix = m;
            m = elbowr03_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); elbowr03_Matrix.Matrix = m;

            m = handr00_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); handr00_Matrix.Matrix = m;
            m = handr01_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); handr01_Matrix.Matrix = m;
            m = handr02_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); handr02_Matrix.Matrix = m;
            m = handr03_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); handr03_Matrix.Matrix = m;
            // Putting the shoulder turn back last keeps the unwind-by-inverse rule working for
            // later calls.
            RotateShoulderRight(lastsholder);
            LastSlider[(int)Servo.S_ARMR] = p;
        }

        /// <summary>
        /// The right elbow joint unwinds the shoulder and arm, turns the elbow and hand parts about
        /// Y, then restores the arm and then the shoulder.
        /// </summary>
        private void RotateElbowRight(double p)
        {
            //appends the hand to the elbow
            double angle = LastSlider[(int)Servo.S_ELBOWR] - p;
            if (angle == 0)
                return;
            // Both parent angles are captured before either unwind call resets its slot to 0.
            double lastsholder = LastSlider[(int)Servo.S_SHOLDERR];
            double lastarm = LastSlider[(int)Servo.S_ARMR];
            RotateShoulderRight(0);
            // The shoulder is already 0, so this call undoes only the arm turn, leaving the elbow
            // and hand parts in their rest-pose arm position.
            RotateArmRight(0);
            // About Y the pivot's Y value has no effect, so it is given as 0.
            Point3D center = new Point3D(-63.428, 0, -15.188);
            Matrix3D m = elbowr00_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 1, 0), angle), center); elbowr00_Matrix.Matrix = m;
            m = elbowr01_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 1, 0), angle), center); elbowr01_Matrix.Matrix = m;
            m = elbowr02_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 1, 0), angle), center); elbowr02_Matrix.Matrix = m;
            m = elbowr03_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 1, 0), angle), center); elbowr03_Matrix.Matrix = m;
            m = handr00_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 1, 0), angle), center); handr00_Matrix.Matrix = m;
            m = handr01_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 1, 0), angle), center); handr01_Matrix.Matrix = m;
            m = handr02_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 1, 0), angle), center); handr02_Matrix.Matrix = m;
            m = handr03_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 1, 0), angle), center); handr03_Matrix.Matrix = m;
            // The restore order is the reverse of the unwind: arm first, with the shoulder still
            // at 0, then the shoulder.
            RotateArmRight(lastarm);
            RotateShoulderRight(lastsholder);
            LastSlider[(int)Servo.S_ELBOWR] = p;
        }

        /// <summary>
        /// The right hand joint unwinds shoulder, arm and elbow, turns the four hand parts about Z,
        /// then restores elbow, arm and shoulder in that order. Its angle is kept in the S_HURTR
        /// slot.
        /// </summary>
        private void RotateHandRight(double p)
        {
            double angle = LastSlider[(int)Servo.S_HURTR] - p;
            if (angle == 0)
                return;
            // The three parent angles are read before any unwind, since each unwind writes 0.
            double lastsholder = LastSlider[(int)Servo.S_SHOLDERR];
            double lastarm = LastSlider[(int)Servo.S_ARMR];
            double lastelbow = LastSlider[(int)Servo.S_ELBOWR];
            RotateShoulderRight(0);
            RotateArmRight(0);
            // With the shoulder and arm at 0, this call only undoes the elbow turn on the elbow
            // and hand parts.
            RotateElbowRight(0);
            // This is a rest-pose point, valid only while every parent joint is at 0.
            Point3D center = new Point3D(-86.428, 185.396, 0);
            Matrix3D m = handr00_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); handr00_Matrix.Matrix = m;
            m = handr01_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); handr01_Matrix.Matrix = m;
            m = handr02_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); handr02_Matrix.Matrix = m;
            m = handr03_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), center); handr03_Matrix.Matrix = m;
            // Each restore finds its own parents at 0 and adds only its own turn, so the chain is
            // rebuilt from the elbow outward.
            RotateElbowRight(lastelbow);
            RotateArmRight(lastarm);
            RotateShoulderRight(lastsholder);
            LastSlider[(int)Servo.S_HURTR] = p;
        }

        /// <summary>
        /// This is the root of the chest chain, so no parent is unwound. It turns the chest00 to
        /// chest02 parts and both side groups 03 to 05 about X through one pivot, and keeps its
        /// angle in the S_P10 slot.
        /// </summary>
        private void RotateChest00(double p)
        {
            //turn the chest00 around x axis
            double angle = LastSlider[(int)Servo.S_P10] - p;
            // The angle is stored minus new, in degrees; an exact match does nothing.
            if (angle == 0)
                return;
            Point3D center = new Point3D(0, 270.231, 3.536);
            Matrix3D m = chest00_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); chest00_Matrix.Matrix = m;
            m = chest01_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); chest01_Matrix.Matrix = m;
            m = chest02_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); chest02_Matrix.Matrix = m;
            m = chestr03_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); chestr03_Matrix.Matrix = m;
            m = chestr04_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); chestr04_Matrix.Matrix = m;
            m = chestr05_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); chestr05_Matrix.Matrix = m;
            m = chestl03_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); chestl03_Matrix.Matrix = m;
            m = chestl04_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); chestl04_Matrix.Matrix = m;
            m = chestl05_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); chestl05_Matrix.Matrix = m;
            // The slot is updated only after the matrices, so RotateChest01 and ServoChest can
            // save it and later restore it.
            LastSlider[(int)Servo.S_P10] = p;
        }

        /// <summary>
        /// This child of the chest00 joint turns chest01, chest02 and the side groups, but not
        /// chest00, about X through a lower pivot.
        /// </summary>
        private void RotateChest01(double p)
        {
            //appends chest01 to chest00
            double angle = LastSlider[(int)Servo.S_P11] - p;
            if (angle == 0)
                return;
            // The chest00 angle is saved before RotateChest00(0) resets its slot to 0.
            double lastchest00 = LastSlider[(int)Servo.S_P10];
            // This cancels the chest00 turn, the last one composed onto these parts, so the pivot
            // below is back at its rest-pose place.
            RotateChest00(0);
            Point3D center = new Point3D(0, 225.839, 23.736);
            Matrix3D m = chest01_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); chest01_Matrix.Matrix = m;
            m = chest02_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); chest02_Matrix.Matrix = m;
            m = chestr03_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); chestr03_Matrix.Matrix = m;
            m = chestr04_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); chestr04_Matrix.Matrix = m;
            m = chestr05_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); chestr05_Matrix.Matrix = m;
            m = chestl03_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); chestl03_Matrix.Matrix = m;
            m = chestl04_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); chestl04_Matrix.Matrix = m;
            m = chestl05_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), angle), center); chestl05_Matrix.Matrix = m;
            // Restoring chest00 last keeps its turn last on every shared matrix, ready for the
            // next unwind.
            RotateChest00(lastchest00);
            LastSlider[(int)Servo.S_P11] = p;
        }

        /// <summary>
        /// The chest servo turns the left side group and the right side group about Z as mirror
        /// images, each about its own pivot. Its angle lives in servos[2], not LastSlider.
        /// </summary>
        private void ServoChest(double p)
        {
            // Example: servos[2] = 0 and p = 15 give angle -15. The left parts then turn by +15
            // and the right parts by -15.
            double angle = servos[(int)Servo_Number.Servo_P2] - p;
            if (angle == 0)
                return;
            // Both chest angles are saved before unwinding, since each unwind writes 0 into its
            // slot.
            double lastchest00 = LastSlider[(int)Servo.S_P10];
            double lastchest01 = LastSlider[(int)Servo.S_P11];
            // Chest00 is unwound first, then chest01. RotateChest01(0) then finds chest00 at 0, so
            // its own unwind and restore of chest00 end at the early return.
            RotateChest00(0);
            RotateChest01(0);
            //left
            Point3D centerLeft = new Point3D(26.003, 261.259, 0);
            // The left side turns by -angle and the right by +angle, so the two groups move in
            // opposite directions about Z.
            Matrix3D m = chestl03_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), -angle), centerLeft); chestl03_Matrix.Matrix = m;
            m = chestl04_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), -angle), centerLeft); chestl04_Matrix.Matrix = m;
            m = chestl05_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), -angle), centerLeft); chestl05_Matrix.Matrix = m;
            //right
            Point3D centerRight = new Point3D(-25.997, 261.259, 0);
            m = chestr03_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), centerRight); chestr03_Matrix.Matrix = m;
            m = chestr04_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), centerRight); chestr04_Matrix.Matrix = m;
            m = chestr05_Matrix.Matrix; m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), angle), centerRight); chestr05_Matrix.Matrix = m;
            // Restores run in reverse, chest01 then chest00, so the side turn stays under both
            // chest turns and each later unwind still cancels exactly.
            RotateChest01(lastchest01);
            RotateChest00(lastchest00);
            // The servo slot is written only after the matrices, so a repeat call with the same p
            // returns early.
            servos[(int)Servo_Number.Servo_P2] = p;
        }

        /// <summary>
        /// The camera orbits (0, 0, -15) by the cursor movement since the last call, one degree per
        /// unit: horizontal movement about world Y, then vertical movement about world X. It needs
        /// ModelView.Camera to be a PerspectiveCamera, since the as cast yields null otherwise.
        /// </summary>
        private void MoveCamera(Point Cursor_Pos)
        {
            //change the camera view
            PerspectiveCamera Oldcamera = ModelView.Camera as PerspectiveCamera;
            // The horizontal delta becomes degrees about Y. For example, X going from 105 to 100
            // gives +5 degrees.
            AxisAngleRotation3D LH_RotationAA = new AxisAngleRotation3D(new Vector3D(0, 1, 0), (LastCursorPosition.X - Cursor_Pos.X));
            // The rotation is centred on the orbit point, so the camera's distance to it is kept.
            RotateTransform3D LH_Transform = new RotateTransform3D(LH_RotationAA, new Point3D(0, 0, -15));
            Matrix3D CameraMatrix = LH_Transform.Value;
            Point3D OldPosition = Oldcamera.Position;
            // This holds the rotated camera position, not a direction.
            Point3D OldLookDirection = CameraMatrix.Transform(OldPosition);
            Oldcamera.Position = OldLookDirection;
            // Point3D minus Point3D gives the Vector3D from the camera to the orbit point, so the
            // camera keeps facing (0, 0, -15).
            Oldcamera.LookDirection = new Point3D(0, 0, -15) - OldLookDirection;
            //transform around the x axis
            AxisAngleRotation3D LH_RotationXA = new AxisAngleRotation3D(new Vector3D(1, 0, 0), (LastCursorPosition.Y - Cursor_Pos.Y));
            // The vertical turn is about the world X axis, not the camera's own axis, and is
            // applied to the position the Y turn produced.
            RotateTransform3D RH_Transform = new RotateTransform3D(LH_RotationXA, new Point3D(0, 0, -15));
            Matrix3D CameraMatrixa = RH_Transform.Value;
            Point3D OldPositiona = Oldcamera.Position;
            // This again yields the new camera position, now after both turns.
            Point3D OldLookDirectiona = CameraMatrixa.Transform(OldPositiona);
            Oldcamera.Position = OldLookDirectiona;
            Oldcamera.LookDirection = new Point3D(0, 0, -15) - OldLookDirectiona;
            // This is stored so the next call turns only by the movement since this one.
            LastCursorPosition = Cursor_Pos;
        }

        /// <summary>
        /// The callback selects the part group of the hit visual and stops, or returns Continue for
        /// any other visual so the hit test goes on to the next hit along the ray.
        /// </summary>
        private HitTestResultBehavior HitTestDown(HitTestResult result)
        {
            // The callback expects mesh hit results; for any other result type the as cast yields
            // null.
            RayMeshGeometry3DHitTestResult D = result as RayMeshGeometry3DHitTestResult;
            ModelVisual3D VisualHit = D.VisualHit as ModelVisual3D;
            // Every highlight is cleared for each visited hit, even one that returns Continue,
            // before any group is matched.
            Reset_All_Brushes();
            // The groups share no visual, so the order of the else-if chain does not decide which
            // group is picked. The name passed to Select_Organ identifies the group.
            if (VisualHit == shoulderl00 || VisualHit == shoulderl01 || VisualHit == shoulderl02 || VisualHit == shoulderl03 || VisualHit == shoulderl04)
            {
                Select_Organ("Shoulder_Left");

                // Stop ends the hit test, so no later hit along the ray changes the selection.
                return System.Windows.Media.HitTestResultBehavior.Stop;
            }
            else if (VisualHit == arml00 || VisualHit == arml01 || VisualHit == arml02 || VisualHit == arml03 || VisualHit == arml04 || VisualHit == arml05 || VisualHit == arml06 || VisualHit == arml07 || VisualHit == arml08 || VisualHit == arml09)
            {
                Select_Organ("Arm_Left");
                return System.Windows.Media.HitTestResultBehavior.Stop;
            }
            else if (VisualHit == handl00 || VisualHit == handl01 || VisualHit == handl02 || VisualHit == handl03)
            {
                Select_Organ("Hand_Left");
                return System.Windows.Media.HitTestResultBehavior.Stop;
            }
            else if (VisualHit == shoulderr00 || VisualHit == shoulderr01 || VisualHit == shoulderr02 || VisualHit == shoulderr03 || VisualHit == shoulderr04)
            {
                Select_Organ("Shoulder_Right");
                return System.Windows.Media.HitTestResultBehavior.Stop;
            }
            else if (VisualHit == armr00 || VisualHit == armr01 || VisualHit == armr02 || VisualHit == armr03 || VisualHit == armr04 || VisualHit == armr05 || VisualHit == armr06 || VisualHit == armr07 || VisualHit == armr08 || VisualHit == armr09)
            {
                Select_Organ("Arm_Right");
                return System.Windows.Media.HitTestResultBehavior.Stop;
            }
            else if (VisualHit == handr00 || VisualHit == handr01 || VisualHit == handr02 || VisualHit == handr03)
            {
                Select_Organ("Hand_Right");
                return System.Windows.Media.HitTestResultBehavior.Stop;
            }
            else if (VisualHit == bottoml00 || VisualHit == bottoml01)
            {
                Select_Organ("Bottom_Left");
                return System.Windows.Media.HitTestResultBehavior.Stop;
            }
            else if (VisualHit == thighl00 || VisualHit == thighl01)
            {
                Select_Organ("Thigh_Left");
                return System.Windows.Media.HitTestResultBehavior.Stop;
            }
            else if (VisualHit == legl00 || VisualHit == legl01 || VisualHit == legl02 || VisualHit == legl03 || VisualHit == legl04 || VisualHit == kneel00)
            {
                // The knee visual is matched as part of the leg group.
                Select_Organ("Leg_Left");
                return System.Windows.Media.HitTestResultBehavior.Stop;
            }
            else if (VisualHit == ankell00 || VisualHit == ankell01)
            {
                Select_Organ("Ankel_Left");
                return System.Windows.Media.HitTestResultBehavior.Stop;
            }
            else if (VisualHit == footl00 || VisualHit == footl01 || VisualHit == footl02 || VisualHit == footl03 || VisualHit == footl04)
            {
                Select_Organ("Foot_Left");
                return System.Windows.Media.HitTestResultBehavior.Stop;
            }
            else if (VisualHit == bottomr00 || VisualHit == bottomr01)
            {
                Select_Organ("Bottom_Right");
                return System.Windows.Media.HitTestResultBehavior.Stop;
            }
            else if (VisualHit == thighr00 || VisualHit == thighr01)
            {
                Select_Organ("Thigh_Right");
                return System.Windows.Media.HitTestResultBehavior.Stop;
            }
            else if (VisualHit == legr00 || VisualHit == legr01 || VisualHit == legr02 || VisualHit == legr03 || VisualHit == legr04 || VisualHit == kneer00)
            {
                // As on the left side, kneer00 selects the right leg group.
                Select_Organ("Leg_Right");
                return System.Windows.Media.HitTestResultBehavior.Stop;
            }
            else if (VisualHit == ankelr00 || VisualHit == ankelr01)
            {
                Select_Organ("Ankel_Right");
                return System.Windows.Media.HitTestResultBehavior.Stop;
            }
            else if (VisualHit == footr00 || VisualHit == footr01 || VisualHit == footr02 || VisualHit == footr03 || VisualHit == footr04)
            {
                Select_Organ("Foot_Right");
                return System.Windows.Media.HitTestResultBehavior.Stop;
            }
            else if (VisualHit == tirel00 || VisualHit == tirel01)
            {
                Select_Organ("Tire_Left");
                return System.Windows.Media.HitTestResultBehavior.Stop;
            }
            else if (VisualHit == tirer00 || VisualHit == tirer01)
            {
                Select_Organ("Tire_Right");
                return System.Windows.Media.HitTestResultBehavior.Stop;
            }
            else if (VisualHit == elbowl00 || VisualHit == elbowl01 || VisualHit == elbowl02 || VisualHit == elbowl03)
            {
                // The elbow groups are matched after the legs and tires, which is harmless since
                // no visual belongs to two groups.
                Select_Organ("Elbow_Left");
                return System.Windows.Media.HitTestResultBehavior.Stop;
            }
            else if (VisualHit == elbowr00 || VisualHit == elbowr01 || VisualHit == elbowr02 || VisualHit == elbowr03)
            {
                Select_Organ("Elbow_Right");
                return System.Windows.Media.HitTestResultBehavior.Stop;
            }
            else if (VisualHit == body00 || VisualHit == chest00 || VisualHit == body01 || VisualHit == body02 || VisualHit == body03 || VisualHit == body04)
            {
                // The body parts share the Chest00 selection with chest00, the part whose matrix
                // RotateChest00 turns.
                Select_Organ("Chest00");
                return System.Windows.Media.HitTestResultBehavior.Stop;
            }
            else if (VisualHit == chest01 || VisualHit == chest02 || VisualHit == chestr03 || VisualHit == chestr04 || VisualHit == chestl03 || VisualHit == chestl04)
            {
                // This group covers chest01, chest02 and the side parts 03 and 04 of each side,
                // all of which RotateChest01 turns.
                Select_Organ("Chest01");
                return System.Windows.Media.HitTestResultBehavior.Stop;
            }
            else
                return System.Windows.Media.HitTestResultBehavior.Continue;
        }
    }
}
