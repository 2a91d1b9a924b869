/*
 * Poses the left and right shoulder chains of a 3D figure by rotating each piece's
 * MatrixTransform3D about a fixed axis and pivot. Each method turns a slider value into a delta
 * against the value stored in the shared LastSlider array (indices 10 to 14), rotates every
 * affected piece by that delta, then stores the new value. Joints lower in the left chain (arm,
 * elbow, hand) first reset each joint above them to zero, rotate in that unrotated frame, then
 * reapply the saved values. Outer joints are reset first and reapplied last, so the pivots given
 * in rest-pose coordinates stay valid.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace WPFPriviRel
{
    /// <summary>
    /// Interaction logic for PrimalPositionEditWindow.xaml
    /// </summary>
    public partial class PrimalPositionEditWindow : Window
    {

        /// <summary>
        /// Rotates the left shoulder and everything hanging from it (shoulder, arm, elbow and hand
        /// pieces) about the X axis through (0, 278.231, -14.964). LastSlider[10] holds the angle
        /// last applied, so calling with 0 undoes the current shoulder pose; the arm, elbow and
        /// hand methods rely on this.
        /// </summary>
        private void RotateShoulderLeft(double p)
        {
            // The delta is old minus new, so the applied rotation is the negative of the slider
            // change. Example: LastSlider[10] = 0 and p = 30 give sxzd = -30, a -30 degree turn; a
            // later call with p = 0 gives sxzd = 30 and cancels it.
            double sxzd = LastSlider[10] - p;
            // Exact equality is enough because the stored value is p itself; an unchanged slider
            // skips all matrix work. This also makes nested reset calls do nothing when the joint
            // is already at zero.
            if (sxzd == 0) return;
            // mold only names the shared MatrixTransform3D; Matrix3D is a struct, so m is a
            // working copy that must be assigned back.
            MatrixTransform3D mold = shoulderl00_Matrix;
            Matrix3D m = mold.Matrix;
            // The Quaternion constructor takes its angle in degrees, and RotateAt turns about the
            // given point instead of the origin. Every piece in this method uses the same axis and
            // pivot, so the whole chain moves rigidly.
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            // Without this write-back the rotation stays in the local copy and the model does not
            // change.
            shoulderl00_Matrix.Matrix = m;
            mold = shoulderl01_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            shoulderl01_Matrix.Matrix = m;
            mold = shoulderl02_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            shoulderl02_Matrix.Matrix = m;
            mold = shoulderl03_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            shoulderl03_Matrix.Matrix = m;
            mold = shoulderl04_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            shoulderl04_Matrix.Matrix = m;
            // The arm, elbow and hand pieces are included so the limb follows the shoulder;
            // leaving one out would detach that piece at its previous pose.
            mold = arml00_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            arml00_Matrix.Matrix = m;
            mold = arml01_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            arml01_Matrix.Matrix = m;
            mold = arml02_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            arml02_Matrix.Matrix = m;
            mold = arml03_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            arml03_Matrix.Matrix = m;
            mold = arml04_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            arml04_Matrix.Matrix = m;
            mold = arml05_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            arml05_Matrix.Matrix = m;
            mold = arml06_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            arml06_Matrix.Matrix = m;
            mold = arml07_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            arml07_Matrix.Matrix = m;
            mold = arml08_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            arml08_Matrix.Matrix = m;
            mold = arml09_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            arml09_Matrix.Matrix = m;
            mold = elbowl00_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            elbowl00_Matrix.Matrix = m;
            mold = elbowl01_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            elbowl01_Matrix.Matrix = m;
            mold = elbowl02_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            elbowl02_Matrix.Matrix = m;
            mold = elbowl03_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            elbowl03_Matrix.Matrix = m;
            mold = handl00_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            handl00_Matrix.Matrix = m;
            mold = handl01_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            handl01_Matrix.Matrix = m;
            mold = handl02_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            handl02_Matrix.Matrix = m;
            mold = handl03_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            handl03_Matrix.Matrix = m;
            // Saved only after every matrix is updated; the next call measures its delta from this
            // value.
            LastSlider[10] = p;
        }

        /// <summary>
        /// Rotates the left arm, elbow and hand pieces about the Z axis through (64.499, 278.231,
        /// 0), keeping the current shoulder angle in place around that turn. LastSlider[11] holds
        /// the last arm angle.
        /// </summary>
        private void RotateArmLeft(double p)
        {
            double sxzd = LastSlider[11] - p;
            if (sxzd == 0) return;
            // Saves the shoulder angle before it is reset to zero, so it can be reapplied
            // afterwards.
            double zq = LastSlider[10];
            // Undoes the shoulder rotation, which puts the arm back into the frame where the fixed
            // pivot below is correct. This call also sets LastSlider[10] to 0.
            RotateShoulderLeft(0);
            MatrixTransform3D mold = arml00_Matrix;
            Matrix3D m = mold.Matrix;
            // The axis differs from the shoulder's: this is a Z-axis turn at the arm pivot.
            // Shoulder pieces are left out, so only the arm and what hangs from it move.
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), sxzd), new Point3D(64.499, 278.231, 0));
            arml00_Matrix.Matrix = m;
            mold = arml01_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), sxzd), new Point3D(64.499, 278.231, 0));
            arml01_Matrix.Matrix = m;
            mold = arml02_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), sxzd), new Point3D(64.499, 278.231, 0));
            arml02_Matrix.Matrix = m;
            mold = arml03_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), sxzd), new Point3D(64.499, 278.231, 0));
            arml03_Matrix.Matrix = m;
            mold = arml04_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), sxzd), new Point3D(64.499, 278.231, 0));
            arml04_Matrix.Matrix = m;
            mold = arml05_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), sxzd), new Point3D(64.499, 278.231, 0));
            arml05_Matrix.Matrix = m;
            mold = arml06_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), sxzd), new Point3D(64.499, 278.231, 0));
            arml06_Matrix.Matrix = m;
            mold = arml07_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), sxzd), new Point3D(64.499, 278.231, 0));
            arml07_Matrix.Matrix = m;
            mold = arml08_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), sxzd), new Point3D(64.499, 278.231, 0));
            arml08_Matrix.Matrix = m;
            mold = arml09_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), sxzd), new Point3D(64.499, 278.231, 0));
            arml09_Matrix.Matrix = m;
            mold = elbowl00_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), sxzd), new Point3D(64.499, 278.231, 0));
            elbowl00_Matrix.Matrix = m;
            mold = elbowl01_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), sxzd), new Point3D(64.499, 278.231, 0));
            elbowl01_Matrix.Matrix = m;
            mold = elbowl02_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), sxzd), new Point3D(64.499, 278.231, 0));
            elbowl02_Matrix.Matrix = m;
            mold = elbowl03_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), sxzd), new Point3D(64.499, 278.231, 0));
            elbowl03_Matrix.Matrix = m;
            mold = handl00_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), sxzd), new Point3D(64.499, 278.231, 0));
            handl00_Matrix.Matrix = m;
            mold = handl01_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), sxzd), new Point3D(64.499, 278.231, 0));
            handl01_Matrix.Matrix = m;
            mold = handl02_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), sxzd), new Point3D(64.499, 278.231, 0));
            handl02_Matrix.Matrix = m;
            mold = handl03_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), sxzd), new Point3D(64.499, 278.231, 0));
            handl03_Matrix.Matrix = m;
            // Reapplies the saved shoulder angle. Since LastSlider[10] is now 0, the delta is -zq,
            // the same turn the shoulder had before.
            RotateShoulderLeft(zq);
            // Stored last; the nested shoulder calls above do not touch index 11.
            LastSlider[11] = p;
        }

        /// <summary>
        /// Rotates the left elbow and hand pieces about the Y axis through x = 63.499, z = -14.964.
        /// The Y component of a point on a Y axis does not change the rotation, so 0 serves there.
        /// It first strips the shoulder and then the arm rotation, and restores them in reverse
        /// order.
        /// </summary>
        private void RotateElbowLeft(double p)
        {
            double sxzd = LastSlider[12] - p;
            if (sxzd == 0) return;
            // Both outer joint angles are saved, because the reset calls below set LastSlider[10]
            // and LastSlider[11] to 0.
            double zq = LastSlider[10];
            double zq2 = LastSlider[11];
            // The shoulder has to be reset before the arm. Its rotation was applied last, so
            // undoing it first peels the transforms off in reverse.
            RotateShoulderLeft(0);
            // Inside this call the shoulder is already at 0, so its own nested shoulder reset and
            // restore return early and only the arm rotation is undone.
            RotateArmLeft(0);
            MatrixTransform3D mold = elbowl00_Matrix;
            Matrix3D m = mold.Matrix;
            // Only elbow and hand pieces rotate here; shoulder and arm pieces keep their rest
            // pose.
            m.RotateAt(new Quaternion(new Vector3D(0, 1, 0), sxzd), new Point3D(63.499, 0, -14.964));
            elbowl00_Matrix.Matrix = m;
            mold = elbowl01_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 1, 0), sxzd), new Point3D(63.499, 0, -14.964));
            elbowl01_Matrix.Matrix = m;
            mold = elbowl02_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 1, 0), sxzd), new Point3D(63.499, 0, -14.964));
            elbowl02_Matrix.Matrix = m;
            mold = elbowl03_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 1, 0), sxzd), new Point3D(63.499, 0, -14.964));
            elbowl03_Matrix.Matrix = m;
            mold = handl00_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 1, 0), sxzd), new Point3D(63.499, 0, -14.964));
            handl00_Matrix.Matrix = m;
            mold = handl01_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 1, 0), sxzd), new Point3D(63.499, 0, -14.964));
            handl01_Matrix.Matrix = m;
            mold = handl02_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 1, 0), sxzd), new Point3D(63.499, 0, -14.964));
            handl02_Matrix.Matrix = m;
            mold = handl03_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 1, 0), sxzd), new Point3D(63.499, 0, -14.964));
            handl03_Matrix.Matrix = m;
            // Reapplies the inner joint (arm) first and the outer joint (shoulder) last,
            // rebuilding the same order the pose was built in.
            RotateArmLeft(zq2);
            RotateShoulderLeft(zq);
            // Example: with shoulder 20 and arm 10, a move from 0 to 15 resets shoulder and arm,
            // turns the elbow by -15, restores arm -10, then shoulder -20.
            LastSlider[12] = p;
        }
        /// <summary>
        /// Rotates only the four left hand pieces about the Z axis through (86.499, 185.731, 0). It
        /// undoes shoulder, arm and elbow, then restores them from the innermost outward, as the
        /// elbow method does one level up.
        /// </summary>
        private void RotateHandLeft(double p)
        {
            double sxzd = LastSlider[13] - p;
            if (sxzd == 0) return;
            // All three outer angles are captured before any reset, since each reset call zeroes
            // its own LastSlider entry.
            double zq = LastSlider[10];
            double zq2 = LastSlider[11];
            double zq3 = LastSlider[12];
            // Resets run outermost first. By the time the elbow is reset, shoulder and arm are at
            // 0, so that call's nested resets and restores do nothing.
            RotateShoulderLeft(0);
            RotateArmLeft(0);
            RotateElbowLeft(0);
            MatrixTransform3D mold = handl00_Matrix;
            Matrix3D m = mold.Matrix;
            // The pivot is in rest-pose coordinates, which is why every outer joint must be at
            // zero when this runs.
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), sxzd), new Point3D(86.499, 185.731, 0));
            handl00_Matrix.Matrix = m;
            mold = handl01_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), sxzd), new Point3D(86.499, 185.731, 0));
            handl01_Matrix.Matrix = m;
            mold = handl02_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), sxzd), new Point3D(86.499, 185.731, 0));
            handl02_Matrix.Matrix = m;
            mold = handl03_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(0, 0, 1), sxzd), new Point3D(86.499, 185.731, 0));
            handl03_Matrix.Matrix = m;
            // Restores run innermost first: elbow, then arm, then shoulder, each taking its delta
            // from a stored 0.
            RotateElbowLeft(zq3);
            RotateArmLeft(zq2);
            RotateShoulderLeft(zq);
            LastSlider[13] = p;
        }
        /// <summary>
        /// Mirrors the left shoulder method for the right-side pieces. It uses LastSlider[14], the
        /// same X axis and the same pivot point as the left side, and rotates the right shoulder,
        /// arm, elbow and hand pieces together.
        /// </summary>
        private void RotateShoulderRight(double p)
        {
            double sxzd = LastSlider[14] - p;
            if (sxzd == 0) return;
            MatrixTransform3D mold = shoulderr00_Matrix;
            Matrix3D m = mold.Matrix;
            // Same axis and pivot as the left shoulder, so an equal slider change turns both sides
            // by the same angle in the same direction.
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            shoulderr00_Matrix.Matrix = m;
            mold = shoulderr01_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            shoulderr01_Matrix.Matrix = m;
            mold = shoulderr02_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            shoulderr02_Matrix.Matrix = m;
            mold = shoulderr03_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            shoulderr03_Matrix.Matrix = m;
            mold = shoulderr04_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            shoulderr04_Matrix.Matrix = m;
            mold = armr00_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            armr00_Matrix.Matrix = m;
            mold = armr01_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            armr01_Matrix.Matrix = m;
            mold = armr02_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            armr02_Matrix.Matrix = m;
            mold = armr03_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            armr03_Matrix.Matrix = m;
            mold = armr04_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            armr04_Matrix.Matrix = m;
            mold = armr05_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            armr05_Matrix.Matrix = m;
            mold = armr06_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            armr06_Matrix.Matrix = m;
            mold = armr07_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            armr07_Matrix.Matrix = m;
            mold = armr08_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            armr08_Matrix.Matrix = m;
            mold = armr09_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            armr09_Matrix.Matrix = m;
            mold = elbowr00_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            elbowr00_Matrix.Matrix = m;
            mold = elbowr01_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            elbowr01_Matrix.Matrix = m;
            mold = elbowr02_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            elbowr02_Matrix.Matrix = m;
            mold = elbowr03_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            elbowr03_Matrix.Matrix = m;
            mold = handr00_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            handr00_Matrix.Matrix = m;
            mold = handr01_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            handr01_Matrix.Matrix = m;
            mold = handr02_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            handr02_Matrix.Matrix = m;
            mold = handr03_Matrix;
            m = mold.Matrix;
            m.RotateAt(new Quaternion(new Vector3D(1, 0, 0), sxzd), new Point3D(0, 278.231, -14.964));
            handr03_Matrix.Matrix = m;
            // Stored after all right-side matrices are updated, so later deltas are measured from
            // this value.
            LastSlider[14] = p;
        }
    }
}
