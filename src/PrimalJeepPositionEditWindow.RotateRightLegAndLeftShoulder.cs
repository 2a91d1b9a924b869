/*
 * Poses parts of a 3D model, one method per joint, each driven by a slider value. Each method
 * turns the difference between the stored value and the new one into an angle in degrees. It
 * applies that angle about a fixed axis through a fixed pivot point to every part the joint
 * carries, then stores the new value. The stored values live in the shared LastSlider array
 * (indices 5 to 10), and the knee's lives in servos[1]. Right-leg joints first call the other
 * joint methods with 0, apply their own rotation, then call them again with the saved values in
 * reverse order, so the calls nest and that order must be kept; the left shoulder moves alone.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace WPFPriviRel
{
    /// <summary>
    /// PrimalJeepPositionEditWindow.xaml の概要
    /// </summary>
    public partial class PrimalJeepPositionEditWindow : Window
    {
        /// <summary>
        /// Rotates the right thigh and every part hung below it (knee, leg, tire, ankle and foot
        /// parts) about the X axis through (0, 159.231, -16.964). p is the new value for
        /// LastSlider[6].
        /// </summary>
        private void RotateThighRight(double p)
        {
            // The angle is the old value minus the new one, so the parts turn by the difference
            // and repeated calls accumulate. For example, with LastSlider[6] = 10 and p = 25 the
            // parts turn by -15 degrees, and a later call with 10 turns them back by +15.
            double degree = LastSlider[6] - p;

            // This is an exact equality test on a double. Returning here leaves every matrix and
            // LastSlider[6] untouched, and it is what ends the nested calls when a joint is
            // already at the requested value.
            if (degree == 0)
            {
                return;
            }

            //下部とそれ以下を先にもどす
            double lastpositionBottomR = LastSlider[5];

            // The bottom joint is sent to 0 before the thigh turns, and its old value from
            // LastSlider[5] is reapplied at the end. The thigh rotation is therefore always
            // composed with the bottom joint at 0, whatever pose the bottom joint had.
            RotateBottomRight(0);

            // Each block reads a part's matrix, composes the rotation at the pivot onto it with
            // RotateAt, and stores the result back. Every part gets the same angle and pivot, so
            // the listed parts move together as one rigid piece.
            var thighr = thighr00_Matrix.Matrix;
            Vector3D axis134 = new Vector3D(1, 0, 0);
            // The Quaternion constructor takes its angle in degrees, so slider differences are
            // used directly as degrees with no conversion.
            thighr.RotateAt(new Quaternion(axis134, degree), new Point3D(0, 159.231, -16.964));
            thighr00_Matrix.Matrix = thighr;

            thighr = thighr01_Matrix.Matrix;
            axis134 = new Vector3D(1, 0, 0);
            thighr.RotateAt(new Quaternion(axis134, degree), new Point3D(0, 159.231, -16.964));
            thighr01_Matrix.Matrix = thighr;

            thighr = kneer00_Matrix.Matrix;
            axis134 = new Vector3D(1, 0, 0);
            thighr.RotateAt(new Quaternion(axis134, degree), new Point3D(0, 159.231, -16.964));
            kneer00_Matrix.Matrix = thighr;

            thighr = legr00_Matrix.Matrix;
            axis134 = new Vector3D(1, 0, 0);
            thighr.RotateAt(new Quaternion(axis134, degree), new Point3D(0, 159.231, -16.964));
            legr00_Matrix.Matrix = thighr;

            thighr = legr01_Matrix.Matrix;
            axis134 = new Vector3D(1, 0, 0);
            thighr.RotateAt(new Quaternion(axis134, degree), new Point3D(0, 159.231, -16.964));
            legr01_Matrix.Matrix = thighr;

            thighr = legr02_Matrix.Matrix;
            axis134 = new Vector3D(1, 0, 0);
            thighr.RotateAt(new Quaternion(axis134, degree), new Point3D(0, 159.231, -16.964));
            legr02_Matrix.Matrix = thighr;

            thighr = legr03_Matrix.Matrix;
            axis134 = new Vector3D(1, 0, 0);
            thighr.RotateAt(new Quaternion(axis134, degree), new Point3D(0, 159.231, -16.964));
            legr03_Matrix.Matrix = thighr;

            thighr = legr04_Matrix.Matrix;
            axis134 = new Vector3D(1, 0, 0);
            thighr.RotateAt(new Quaternion(axis134, degree), new Point3D(0, 159.231, -16.964));
            legr04_Matrix.Matrix = thighr;

            thighr = tirer00_Matrix.Matrix;
            axis134 = new Vector3D(1, 0, 0);
            thighr.RotateAt(new Quaternion(axis134, degree), new Point3D(0, 159.231, -16.964));
            tirer00_Matrix.Matrix = thighr;

            thighr = tirer01_Matrix.Matrix;
            axis134 = new Vector3D(1, 0, 0);
            thighr.RotateAt(new Quaternion(axis134, degree), new Point3D(0, 159.231, -16.964));
            tirer01_Matrix.Matrix = thighr;

            thighr = ankelr00_Matrix.Matrix;
            axis134 = new Vector3D(1, 0, 0);
            thighr.RotateAt(new Quaternion(axis134, degree), new Point3D(0, 159.231, -16.964));
            ankelr00_Matrix.Matrix = thighr;

            thighr = ankelr01_Matrix.Matrix;
            axis134 = new Vector3D(1, 0, 0);
            thighr.RotateAt(new Quaternion(axis134, degree), new Point3D(0, 159.231, -16.964));
            ankelr01_Matrix.Matrix = thighr;

            thighr = footr00_Matrix.Matrix;
            axis134 = new Vector3D(1, 0, 0);
            thighr.RotateAt(new Quaternion(axis134, degree), new Point3D(0, 159.231, -16.964));
            footr00_Matrix.Matrix = thighr;

            thighr = footr01_Matrix.Matrix;
            axis134 = new Vector3D(1, 0, 0);
            thighr.RotateAt(new Quaternion(axis134, degree), new Point3D(0, 159.231, -16.964));
            footr01_Matrix.Matrix = thighr;

            thighr = footr02_Matrix.Matrix;
            axis134 = new Vector3D(1, 0, 0);
            thighr.RotateAt(new Quaternion(axis134, degree), new Point3D(0, 159.231, -16.964));
            footr02_Matrix.Matrix = thighr;

            thighr = footr03_Matrix.Matrix;
            axis134 = new Vector3D(1, 0, 0);
            thighr.RotateAt(new Quaternion(axis134, degree), new Point3D(0, 159.231, -16.964));
            footr03_Matrix.Matrix = thighr;

            thighr = footr04_Matrix.Matrix;
            axis134 = new Vector3D(1, 0, 0);
            thighr.RotateAt(new Quaternion(axis134, degree), new Point3D(0, 159.231, -16.964));
            footr04_Matrix.Matrix = thighr;


            //下部とそれ以下を戻す
            RotateBottomRight(lastpositionBottomR);

            //現在位置を保存
            LastSlider[6] = p;
        }

        /// <summary>
        /// Rotates the right leg from the knee down (kneer00 and the leg, tire, ankle and foot
        /// parts, but not the thigh parts) about the X axis through (0, 92.231, -16.964). The value
        /// is stored in LastSlider[7].
        /// </summary>
        private void RotateLegRight(double p)
        {
            // The angle uses the same difference rule as the thigh. For example, LastSlider[7] = 0
            // and p = -12 gives +12 degrees, and LastSlider[7] then holds -12.
            double degree = LastSlider[7] - p;

            if (degree == 0)
            {
                return;
            }

            //下部とそれ以下を先にもどす
            double lastpositionBottomR = LastSlider[5];
            // The thigh value has to be read before zeroing, because RotateThighRight(0)
            // overwrites LastSlider[6] with 0.
            double lastpositionThighR = LastSlider[6];

            // Bottom and then thigh are sent to 0, and they are restored below in the opposite
            // order, thigh and then bottom. Rotations about different pivots do not commute, so
            // restoring in any other order would leave the parts in a different pose.
            RotateBottomRight(0);
            RotateThighRight(0);

            Quaternion axis;

            // This follows the same pattern as the thigh, but the pivot sits lower on the Y axis,
            // at 92.231 instead of 159.231, and the set of parts starts at kneer00.
            var leg = kneer00_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            leg.RotateAt(axis, new Point3D(0, 92.231, -16.964));
            kneer00_Matrix.Matrix = leg;

            leg = legr00_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            leg.RotateAt(axis, new Point3D(0, 92.231, -16.964));
            legr00_Matrix.Matrix = leg;

            leg = legr01_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            leg.RotateAt(axis, new Point3D(0, 92.231, -16.964));
            legr01_Matrix.Matrix = leg;

            leg = legr02_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            leg.RotateAt(axis, new Point3D(0, 92.231, -16.964));
            legr02_Matrix.Matrix = leg;

            leg = legr03_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            leg.RotateAt(axis, new Point3D(0, 92.231, -16.964));
            legr03_Matrix.Matrix = leg;

            leg = legr04_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            leg.RotateAt(axis, new Point3D(0, 92.231, -16.964));
            legr04_Matrix.Matrix = leg;

            leg = tirer00_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            leg.RotateAt(axis, new Point3D(0, 92.231, -16.964));
            tirer00_Matrix.Matrix = leg;

            leg = tirer01_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            leg.RotateAt(axis, new Point3D(0, 92.231, -16.964));
            tirer01_Matrix.Matrix = leg;

            leg = ankelr00_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            leg.RotateAt(axis, new Point3D(0, 92.231, -16.964));
            ankelr00_Matrix.Matrix = leg;

            leg = ankelr01_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            leg.RotateAt(axis, new Point3D(0, 92.231, -16.964));
            ankelr01_Matrix.Matrix = leg;

            leg = footr00_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            leg.RotateAt(axis, new Point3D(0, 92.231, -16.964));
            footr00_Matrix.Matrix = leg;

            leg = footr01_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            leg.RotateAt(axis, new Point3D(0, 92.231, -16.964));
            footr01_Matrix.Matrix = leg;

            leg = footr02_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            leg.RotateAt(axis, new Point3D(0, 92.231, -16.964));
            footr02_Matrix.Matrix = leg;

            leg = footr03_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            leg.RotateAt(axis, new Point3D(0, 92.231, -16.964));
            footr03_Matrix.Matrix = leg;

            leg = footr04_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            leg.RotateAt(axis, new Point3D(0, 92.231, -16.964));
            footr04_Matrix.Matrix = leg;


            //上部と下部を戻す
            RotateThighRight(lastpositionThighR);
            RotateBottomRight(lastpositionBottomR);

            //現在位置を保存
            LastSlider[7] = p;
        }

        /// <summary>
        /// Rotates only kneer00, about the X axis through (0, 111.981, 0.036); the parts below it
        /// are not moved by this joint. Its value is kept in servos[1] rather than in LastSlider.
        /// </summary>
        private void RotateKneeRight(double p)
        {
            // For example, servos[1] = 0 and p = 30 gives -30 degrees, and servos[1] then holds
            // 30.
            double degree = servos[1] - p;

            if (degree == 0)
            {
                return;
            }

            //下部とそれ以下を先にもどす
            double lastpositionBottomR = LastSlider[5];
            double lastpositionThighR = LastSlider[6];
            double lastpositionLegR = LastSlider[7];

            // All three joints above are zeroed before the knee turns. They are put back from the
            // saved values afterwards in the reverse order: leg first, then thigh, then bottom.
            RotateBottomRight(0);
            RotateThighRight(0);
            RotateLegRight(0);

            Quaternion axis;

            var knee = kneer00_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            knee.RotateAt(axis, new Point3D(0, 111.981, 0.036));
            kneer00_Matrix.Matrix = knee;

            //上部と下部を戻す
            RotateLegRight(lastpositionLegR);
            RotateThighRight(lastpositionThighR);
            RotateBottomRight(lastpositionBottomR);

            //現在位置を保存
            servos[1] = p;
        }

        /// <summary>
        /// Rotates the right ankle parts together with all five foot parts about the X axis through
        /// (0, 35.231, 5.736). The value is stored in LastSlider[8].
        /// </summary>
        private void RotateAnkelRight(double p)
        {
            // For example, with LastSlider[8] = 5 and p = 5 the method returns at once, and
            // nothing is zeroed or restored.
            double degree = LastSlider[8] - p;

            if (degree == 0)
            {
                return;
            }

            //下部とそれ以下を先にもどす
            double lastpositionBottomR = LastSlider[5];
            double lastpositionThighR = LastSlider[6];
            double lastpositionLegR = LastSlider[7];

            // Only bottom, thigh and leg are zeroed here. The knee is left alone, so servos[1] and
            // kneer00 are untouched by this rotation.
            RotateBottomRight(0);
            RotateThighRight(0);
            RotateLegRight(0);

            Quaternion axis;

            var ankle = ankelr00_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            ankle.RotateAt(axis, new Point3D(0, 35.231, 5.736));
            ankelr00_Matrix.Matrix = ankle;

            ankle = ankelr01_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            ankle.RotateAt(axis, new Point3D(0, 35.231, 5.736));
            ankelr01_Matrix.Matrix = ankle;

            // The foot parts turn with the ankle so they stay attached to it; the foot's own
            // Z-axis turn in RotateFootRight is separate.
            ankle = footr00_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            ankle.RotateAt(axis, new Point3D(0, 35.231, 5.736));
            footr00_Matrix.Matrix = ankle;

            ankle = footr01_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            ankle.RotateAt(axis, new Point3D(0, 35.231, 5.736));
            footr01_Matrix.Matrix = ankle;

            ankle = footr02_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            ankle.RotateAt(axis, new Point3D(0, 35.231, 5.736));
            footr02_Matrix.Matrix = ankle;

            ankle = footr03_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            ankle.RotateAt(axis, new Point3D(0, 35.231, 5.736));
            footr03_Matrix.Matrix = ankle;

            ankle = footr04_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            ankle.RotateAt(axis, new Point3D(0, 35.231, 5.736));
            footr04_Matrix.Matrix = ankle;


            //上部と下部を戻す
            RotateLegRight(lastpositionLegR);
            RotateThighRight(lastpositionThighR);
            RotateBottomRight(lastpositionBottomR);

            //現在位置を保存
            LastSlider[8] = p;
        }


        /// <summary>
        /// Turns only the five right foot parts about the Z axis, not X, through (-26.501, 18.231,
        /// 0), and stores the value in LastSlider[9]. The ankle parts do not move.
        /// </summary>
        private void RotateFootRight(double p)
        {
            // For example, LastSlider[9] = 8 and p = 3 gives +5 degrees about Z, and LastSlider[9]
            // then holds 3.
            double degree = LastSlider[9] - p;

            if (degree == 0)
            {
                return;
            }

            //下部とそれ以下を先にもどす
            double lastpositionBottomR = LastSlider[5];
            double lastpositionThighR = LastSlider[6];
            double lastpositionLegR = LastSlider[7];
            // Four joint values are saved here, because RotateAnkelRight(0) and the three calls
            // before it each overwrite their own slider entry.
            double lastpositionAnkelR = LastSlider[8];

            // The ankle is zeroed too, since its X-axis turn also moves these foot parts.
            // Restoring runs ankle, leg, thigh and then bottom, which is the exact reverse of this
            // order.
            RotateBottomRight(0);
            RotateThighRight(0);
            RotateLegRight(0);
            RotateAnkelRight(0);

            Quaternion axis;

            var foot = footr00_Matrix.Matrix;
            // This is the only joint here that uses the Z axis, and the pivot has a nonzero X
            // coordinate, unlike the leg pivots, which all lie on X = 0.
            axis = new Quaternion(new Vector3D(0, 0, 1), degree);
            foot.RotateAt(axis, new Point3D(-26.501, 18.231, 0));
            footr00_Matrix.Matrix = foot;

            foot = footr01_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(0, 0, 1), degree);
            foot.RotateAt(axis, new Point3D(-26.501, 18.231, 0));
            footr01_Matrix.Matrix = foot;

            foot = footr02_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(0, 0, 1), degree);
            foot.RotateAt(axis, new Point3D(-26.501, 18.231, 0));
            footr02_Matrix.Matrix = foot;

            foot = footr03_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(0, 0, 1), degree);
            foot.RotateAt(axis, new Point3D(-26.501, 18.231, 0));
            footr03_Matrix.Matrix = foot;

            foot = footr04_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(0, 0, 1), degree);
            foot.RotateAt(axis, new Point3D(-26.501, 18.231, 0));
            footr04_Matrix.Matrix = foot;

            //上部と下部を戻す
            RotateAnkelRight(lastpositionAnkelR);
            RotateLegRight(lastpositionLegR);
            RotateThighRight(lastpositionThighR);
            RotateBottomRight(lastpositionBottomR);

            //現在位置を保存
            LastSlider[9] = p;
        }

        /// <summary>
        /// Rotates the left arm chain (shoulder, arm, elbow and hand parts) about the X axis
        /// through (0, 278.231, -14.964), and stores the value in LastSlider[10]. Unlike the
        /// right-leg joints, it zeroes and restores no other joint, so the rotation is composed
        /// directly onto whatever pose these parts already have.
        /// </summary>
        private void RotateShoulderLeft(double p)
        {
            // This uses the same difference rule. For example, LastSlider[10] = -20 and p = 5
            // gives -25 degrees.
            double degree = LastSlider[10] - p;

            if (degree == 0)
            {
                return;
            }

            Quaternion axis;

            var shoulder = shoulderl00_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            shoulder.RotateAt(axis, new Point3D(0, 278.231, -14.964));
            shoulderl00_Matrix.Matrix = shoulder;

            shoulder = shoulderl01_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            shoulder.RotateAt(axis, new Point3D(0, 278.231, -14.964));
            shoulderl01_Matrix.Matrix = shoulder;

            shoulder = shoulderl02_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            shoulder.RotateAt(axis, new Point3D(0, 278.231, -14.964));
            shoulderl02_Matrix.Matrix = shoulder;

            shoulder = shoulderl03_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            shoulder.RotateAt(axis, new Point3D(0, 278.231, -14.964));
            shoulderl03_Matrix.Matrix = shoulder;

            shoulder = shoulderl04_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            shoulder.RotateAt(axis, new Point3D(0, 278.231, -14.964));
            shoulderl04_Matrix.Matrix = shoulder;

            shoulder = arml00_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            shoulder.RotateAt(axis, new Point3D(0, 278.231, -14.964));
            arml00_Matrix.Matrix = shoulder;

            shoulder = arml01_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            shoulder.RotateAt(axis, new Point3D(0, 278.231, -14.964));
            arml01_Matrix.Matrix = shoulder;

            shoulder = arml02_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            shoulder.RotateAt(axis, new Point3D(0, 278.231, -14.964));
            arml02_Matrix.Matrix = shoulder;

            shoulder = arml03_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            shoulder.RotateAt(axis, new Point3D(0, 278.231, -14.964));
            arml03_Matrix.Matrix = shoulder;

            shoulder = arml04_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            shoulder.RotateAt(axis, new Point3D(0, 278.231, -14.964));
            arml04_Matrix.Matrix = shoulder;

            shoulder = arml05_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            shoulder.RotateAt(axis, new Point3D(0, 278.231, -14.964));
            arml05_Matrix.Matrix = shoulder;

            shoulder = arml06_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            shoulder.RotateAt(axis, new Point3D(0, 278.231, -14.964));
            arml06_Matrix.Matrix = shoulder;

            shoulder = arml07_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            shoulder.RotateAt(axis, new Point3D(0, 278.231, -14.964));
            arml07_Matrix.Matrix = shoulder;

            shoulder = arml08_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            shoulder.RotateAt(axis, new Point3D(0, 278.231, -14.964));
            arml08_Matrix.Matrix = shoulder;

            shoulder = arml09_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            shoulder.RotateAt(axis, new Point3D(0, 278.231, -14.964));
            arml09_Matrix.Matrix = shoulder;

            // The elbow parts use the shoulder pivot rather than one of their own, so they swing
            // with the upper arm as one piece.
            var elbow = elbowl00_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            elbow.RotateAt(axis, new Point3D(0, 278.231, -14.964));
            elbowl00_Matrix.Matrix = elbow;

            elbow = elbowl01_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            elbow.RotateAt(axis, new Point3D(0, 278.231, -14.964));
            elbowl01_Matrix.Matrix = elbow;

            elbow = elbowl02_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            elbow.RotateAt(axis, new Point3D(0, 278.231, -14.964));
            elbowl02_Matrix.Matrix = elbow;

            elbow = elbowl03_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            elbow.RotateAt(axis, new Point3D(0, 278.231, -14.964));
            elbowl03_Matrix.Matrix = elbow;

            // The hand parts also share the shoulder pivot and angle; after this block every
            // listed left-arm part has received the same rotation.
            var hand = handl00_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            hand.RotateAt(axis, new Point3D(0, 278.231, -14.964));
            handl00_Matrix.Matrix = hand;

            hand = handl01_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            hand.RotateAt(axis, new Point3D(0, 278.231, -14.964));
            handl01_Matrix.Matrix = hand;

            hand = handl02_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            hand.RotateAt(axis, new Point3D(0, 278.231, -14.964));
            handl02_Matrix.Matrix = hand;

            hand = handl03_Matrix.Matrix;
            axis = new Quaternion(new Vector3D(1, 0, 0), degree);
            hand.RotateAt(axis, new Point3D(0, 278.231, -14.964));
            handl03_Matrix.Matrix = hand;

            //現在位置を保存
            LastSlider[10] = p;
        }
    }
}
