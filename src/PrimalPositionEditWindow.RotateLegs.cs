/*
 * Poses a two-legged 3D model by turning each leg part's transform matrix about fixed joint
 * pivots, one method per joint and side, with the last applied angle for each joint kept in
 * LastSlider or servos. Every rotation is appended after the part's existing matrix, so it acts
 * about a rest-pose pivot in model space. For that reason a joint first drives the joints above it
 * back to 0, turns its own parts, then puts those joints back at their saved angles. Each stored
 * angle is read as the angle already in the matrices, so any code that resets the matrices must
 * reset these values too.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace WPFPriviRel
{
    public partial class PrimalPositionEditWindow : Window
    {
        #region 「视图转角度」
        /// <summary>
        /// Left-leg counterpart of RotateBottomRight: turns every left-leg part about the Z axis through
        /// (26.499, 198.231, 0), with the angle kept in LastSlider[0].
        /// </summary>
        private void RotateBottomLeft(double p)
        {
            // The delta is old minus new, not new minus old. For example, with LastSlider[0] = 10
            // and p = 25, delta is -15, so the parts turn by -15 degrees. The stored value then
            // becomes 25.
            double delta = LastSlider[0] - p;
            // Exact comparison. Besides skipping needless work, this is what makes the nested
            // resets in the other methods cheap: driving a joint that is already at 0 back to 0
            // changes nothing and writes nothing.
            if (delta == 0) return;
            // Matrix3D is a struct, so RotateAt changes only this local copy, and the result takes
            // effect only when it is assigned back. RotateAt appends the rotation after what the
            // matrix already holds. The part therefore turns about the given point in model space,
            // wherever earlier rotations have moved it.
            Matrix3D matrix = bottoml00_Matrix.Matrix;
            // The Quaternion angle is in degrees. All nineteen left-leg matrices, from bottoml00
            // down to footl04, get the same turn about the Z axis, so the whole leg swings as one
            // piece.
            matrix.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(26.499, 198.231, 0));
            bottoml00_Matrix.Matrix = matrix;
            Matrix3D matrix2 = bottoml01_Matrix.Matrix;
            matrix2.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(26.499, 198.231, 0));
            bottoml01_Matrix.Matrix = matrix2;
            Matrix3D matrix3 = thighl00_Matrix.Matrix;
            matrix3.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(26.499, 198.231, 0));
            thighl00_Matrix.Matrix = matrix3;
            Matrix3D matrix4 = thighl01_Matrix.Matrix;
            matrix4.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(26.499, 198.231, 0));
            thighl01_Matrix.Matrix = matrix4;
            Matrix3D matrix5 = kneel00_Matrix.Matrix;
            matrix5.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(26.499, 198.231, 0));
            kneel00_Matrix.Matrix = matrix5;
            Matrix3D matrix6 = legl00_Matrix.Matrix;
            matrix6.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(26.499, 198.231, 0));
            legl00_Matrix.Matrix = matrix6;
            Matrix3D matrix7 = legl01_Matrix.Matrix;
            matrix7.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(26.499, 198.231, 0));
            legl01_Matrix.Matrix = matrix7;
            Matrix3D matrix8 = legl02_Matrix.Matrix;
            matrix8.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(26.499, 198.231, 0));
            legl02_Matrix.Matrix = matrix8;
            Matrix3D matrix9 = legl03_Matrix.Matrix;
            matrix9.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(26.499, 198.231, 0));
            legl03_Matrix.Matrix = matrix9;
            Matrix3D matrix10 = legl04_Matrix.Matrix;
            matrix10.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(26.499, 198.231, 0));
            legl04_Matrix.Matrix = matrix10;
            Matrix3D matrix11 = tirel00_Matrix.Matrix;
            matrix11.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(26.499, 198.231, 0));
            tirel00_Matrix.Matrix = matrix11;
            Matrix3D matrix12 = tirel01_Matrix.Matrix;
            matrix12.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(26.499, 198.231, 0));
            tirel01_Matrix.Matrix = matrix12;
            Matrix3D matrix13 = ankell00_Matrix.Matrix;
            matrix13.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(26.499, 198.231, 0));
            ankell00_Matrix.Matrix = matrix13;
            Matrix3D matrix14 = ankell01_Matrix.Matrix;
            matrix14.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(26.499, 198.231, 0));
            ankell01_Matrix.Matrix = matrix14;
            Matrix3D matrix15 = footl00_Matrix.Matrix;
            matrix15.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(26.499, 198.231, 0));
            footl00_Matrix.Matrix = matrix15;
            Matrix3D matrix16 = footl01_Matrix.Matrix;
            matrix16.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(26.499, 198.231, 0));
            footl01_Matrix.Matrix = matrix16;
            Matrix3D matrix17 = footl02_Matrix.Matrix;
            matrix17.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(26.499, 198.231, 0));
            footl02_Matrix.Matrix = matrix17;
            Matrix3D matrix18 = footl03_Matrix.Matrix;
            matrix18.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(26.499, 198.231, 0));
            footl03_Matrix.Matrix = matrix18;
            Matrix3D matrix19 = footl04_Matrix.Matrix;
            matrix19.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(26.499, 198.231, 0));
            footl04_Matrix.Matrix = matrix19;
            // This runs only after every matrix has been turned, so the next call measures its
            // delta from the angle now in the matrices.
            LastSlider[0] = p;
        }

        /// <summary>
        /// Left-leg counterpart of RotateThighRight, with the angle kept in LastSlider[1].
        /// </summary>
        private void RotateThighLeft(double p)
        {
            double delta = LastSlider[1] - p;
            if (delta == 0) return;
            // This is saved before the reset because RotateBottomLeft(0) overwrites LastSlider[0]
            // with 0.
            double tempSliderBFL = LastSlider[0];
            // The thigh pivot below is a rest-pose point, so the bottom's Z turn must be taken out
            // first. Otherwise the thigh would turn about a place the leg has already swung away
            // from.
            RotateBottomLeft(0);
            Matrix3D matrix = thighl00_Matrix.Matrix;
            // The turn is about a line parallel to X through y = 159.231, z = -16.964. The x
            // coordinate of the pivot has no effect on such a line, so the same point also serves
            // the right leg. Every part from thighl00 down to footl04 follows.
            matrix.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            thighl00_Matrix.Matrix = matrix;
            Matrix3D matrix2 = thighl01_Matrix.Matrix;
            matrix2.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            thighl01_Matrix.Matrix = matrix2;
            Matrix3D matrix3 = kneel00_Matrix.Matrix;
            matrix3.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            kneel00_Matrix.Matrix = matrix3;
            Matrix3D matrix4 = legl00_Matrix.Matrix;
            matrix4.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            legl00_Matrix.Matrix = matrix4;
            Matrix3D matrix5 = legl01_Matrix.Matrix;
            matrix5.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            legl01_Matrix.Matrix = matrix5;
            Matrix3D matrix6 = legl02_Matrix.Matrix;
            matrix6.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            legl02_Matrix.Matrix = matrix6;
            Matrix3D matrix7 = legl03_Matrix.Matrix;
            matrix7.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            legl03_Matrix.Matrix = matrix7;
            Matrix3D matrix8 = legl04_Matrix.Matrix;
            matrix8.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            legl04_Matrix.Matrix = matrix8;
            Matrix3D matrix9 = tirel00_Matrix.Matrix;
            matrix9.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            tirel00_Matrix.Matrix = matrix9;
            Matrix3D matrix10 = tirel01_Matrix.Matrix;
            matrix10.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            tirel01_Matrix.Matrix = matrix10;
            Matrix3D matrix11 = ankell00_Matrix.Matrix;
            matrix11.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            ankell00_Matrix.Matrix = matrix11;
            Matrix3D matrix12 = ankell01_Matrix.Matrix;
            matrix12.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            ankell01_Matrix.Matrix = matrix12;
            Matrix3D matrix13 = footl00_Matrix.Matrix;
            matrix13.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            footl00_Matrix.Matrix = matrix13;
            Matrix3D matrix14 = footl01_Matrix.Matrix;
            matrix14.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            footl01_Matrix.Matrix = matrix14;
            Matrix3D matrix15 = footl02_Matrix.Matrix;
            matrix15.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            footl02_Matrix.Matrix = matrix15;
            Matrix3D matrix16 = footl03_Matrix.Matrix;
            matrix16.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            footl03_Matrix.Matrix = matrix16;
            Matrix3D matrix17 = footl04_Matrix.Matrix;
            matrix17.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            footl04_Matrix.Matrix = matrix17;

            // This puts the bottom back. Tracing it: with LastSlider[0] = 20, LastSlider[1] = 0
            // and p = 30, the reset turns the leg by +20, the thigh parts turn by -30, and this
            // call turns the leg by -20, leaving LastSlider[0] at 20 again.
            RotateBottomLeft(tempSliderBFL);
            // This must follow the restore, so LastSlider[1] holds the new thigh angle only once
            // the matrices do.
            LastSlider[1] = p;
        }

        /// <summary>
        /// Left-leg counterpart of RotateLegRight, with the angle kept in LastSlider[2].
        /// </summary>
        private void RotateLegLeft(double p)
        {
            double delta = LastSlider[2] - p;
            if (delta == 0) return;
            // Both parent angles are saved now, because the two resets below set LastSlider[0] and
            // LastSlider[1] to 0.
            double tempSliderBFL = LastSlider[0];
            double tempSliderSFL = LastSlider[1];
            // The bottom is reset first. RotateThighLeft(0) then finds the bottom already at 0, so
            // its own inner reset and restore both return early.
            RotateBottomLeft(0);
            RotateThighLeft(0);
            Matrix3D matrix = kneel00_Matrix.Matrix;
            // The leg pivot lies on the line parallel to X at y = 92.231, z = -16.964. The parts
            // from kneel00 down to footl04 turn here, while the thigh parts above stay put.
            matrix.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            kneel00_Matrix.Matrix = matrix;
            Matrix3D matrix2 = legl00_Matrix.Matrix;
            matrix2.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            legl00_Matrix.Matrix = matrix2;
            Matrix3D matrix3 = legl01_Matrix.Matrix;
            matrix3.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            legl01_Matrix.Matrix = matrix3;
            Matrix3D matrix4 = legl02_Matrix.Matrix;
            matrix4.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            legl02_Matrix.Matrix = matrix4;
            Matrix3D matrix5 = legl03_Matrix.Matrix;
            matrix5.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            legl03_Matrix.Matrix = matrix5;
            Matrix3D matrix6 = legl04_Matrix.Matrix;
            matrix6.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            legl04_Matrix.Matrix = matrix6;
            Matrix3D matrix7 = tirel00_Matrix.Matrix;
            matrix7.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            tirel00_Matrix.Matrix = matrix7;
            Matrix3D matrix8 = tirel01_Matrix.Matrix;
            matrix8.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            tirel01_Matrix.Matrix = matrix8;
            Matrix3D matrix9 = ankell00_Matrix.Matrix;
            matrix9.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            ankell00_Matrix.Matrix = matrix9;
            Matrix3D matrix10 = ankell01_Matrix.Matrix;
            matrix10.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            ankell01_Matrix.Matrix = matrix10;
            Matrix3D matrix11 = footl00_Matrix.Matrix;
            matrix11.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            footl00_Matrix.Matrix = matrix11;
            Matrix3D matrix12 = footl01_Matrix.Matrix;
            matrix12.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            footl01_Matrix.Matrix = matrix12;
            Matrix3D matrix13 = footl02_Matrix.Matrix;
            matrix13.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            footl02_Matrix.Matrix = matrix13;
            Matrix3D matrix14 = footl03_Matrix.Matrix;
            matrix14.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            footl03_Matrix.Matrix = matrix14;
            Matrix3D matrix15 = footl04_Matrix.Matrix;
            matrix15.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            footl04_Matrix.Matrix = matrix15;
            // The thigh is restored while the bottom is still at 0, so its pivot is at its rest
            // place and its inner bottom reset does nothing. The bottom then goes back last,
            // swinging the whole leg.
            RotateThighLeft(tempSliderSFL);
            RotateBottomLeft(tempSliderBFL);
            LastSlider[2] = p;
        }

        /// <summary>
        /// Left-leg counterpart of RotateKneeRight: only kneel00 turns, with the angle kept in servos[0].
        /// </summary>
        private void RotateKneeLeft(double p)
        {
            // The knee angle is held in servos[0] instead of LastSlider, so it has its own store,
            // separate from the LastSlider indices 0 to 4 used by the other left joints.
            double delta = servos[0] - p;
            if (delta == 0) return;
            double tempSliderBFL = LastSlider[0];
            double tempSliderSFL = LastSlider[1];
            double tempSliderLFL = LastSlider[2];
            // These are exactly the three joints whose turns also move kneel00. The ankle and foot
            // never touch kneel00, so they stay as they are.
            RotateBottomLeft(0);
            RotateThighLeft(0);
            RotateLegLeft(0);
            Matrix3D matrix = kneel00_Matrix.Matrix;
            // Only kneel00 turns, about the line parallel to X at y = 111.981, z = 0.036. No other
            // part follows it.
            matrix.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 111.981, 0.036));
            kneel00_Matrix.Matrix = matrix;
            // The restore runs in the reverse order of the resets, so each joint is put back while
            // the joints above it are still at 0.
            RotateLegLeft(tempSliderLFL);
            RotateThighLeft(tempSliderSFL);
            RotateBottomLeft(tempSliderBFL);
            servos[0] = p;
        }

        /// <summary>
        /// Left-leg counterpart of RotateAnkelRight, with the angle kept in LastSlider[3].
        /// </summary>
        private void RotateAnkelLeft(double p)
        {
            // LastSlider[3] holds the ankle angle. It is skipped on an exact match just like the
            // other joints.
            double delta = LastSlider[3] - p;
            if (delta == 0) return;
            double tempSliderBFL = LastSlider[0];
            double tempSliderSFL = LastSlider[1];
            double tempSliderLFL = LastSlider[2];
            // Only the bottom, thigh and leg move the ankle and foot parts, so only these three
            // are reset. The knee turn touches kneel00 alone and can stay.
            RotateBottomLeft(0);
            RotateThighLeft(0);
            RotateLegLeft(0);
            Matrix3D matrix = ankell00_Matrix.Matrix;
            // The pivot is the line parallel to X at y = 35.231, z = 5.736. The seven parts from
            // ankell00 down to footl04 turn here, while the tire parts stay with the leg.
            matrix.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 35.231, 5.736));
            ankell00_Matrix.Matrix = matrix;
            Matrix3D matrix2 = ankell01_Matrix.Matrix;
            matrix2.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 35.231, 5.736));
            ankell01_Matrix.Matrix = matrix2;
            Matrix3D matrix3 = footl00_Matrix.Matrix;
            matrix3.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 35.231, 5.736));
            footl00_Matrix.Matrix = matrix3;
            Matrix3D matrix4 = footl01_Matrix.Matrix;
            matrix4.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 35.231, 5.736));
            footl01_Matrix.Matrix = matrix4;
            Matrix3D matrix5 = footl02_Matrix.Matrix;
            matrix5.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 35.231, 5.736));
            footl02_Matrix.Matrix = matrix5;
            Matrix3D matrix6 = footl03_Matrix.Matrix;
            matrix6.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 35.231, 5.736));
            footl03_Matrix.Matrix = matrix6;
            Matrix3D matrix7 = footl04_Matrix.Matrix;
            matrix7.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 35.231, 5.736));
            footl04_Matrix.Matrix = matrix7;
            // Each restore call reads its own saved angle, which differs from the current 0, so
            // each one turns its parts back by the full saved amount.
            RotateLegLeft(tempSliderLFL);
            RotateThighLeft(tempSliderSFL);
            RotateBottomLeft(tempSliderBFL);
            LastSlider[3] = p;
        }

        /// <summary>
        /// Left-leg counterpart of RotateFootRight: the foot turns about the Z axis through (26.499, 18.231,
        /// 0), with the angle kept in LastSlider[4].
        /// </summary>
        private void RotateFootLeft(double p)
        {
            // The foot is the last link in the chain, so all four joints above it are saved and
            // reset before it turns.
            double delta = LastSlider[4] - p;
            if (delta == 0) return;
            double tempSliderBFL = LastSlider[0];
            double tempSliderSFL = LastSlider[1];
            double tempSliderLFL = LastSlider[2];
            // The ankle angle is saved too, since the ankle turn moves the foot parts and
            // RotateAnkelLeft(0) below sets LastSlider[3] to 0.
            double tempSliderAFL = LastSlider[3];
            RotateBottomLeft(0);
            RotateThighLeft(0);
            RotateLegLeft(0);
            RotateAnkelLeft(0);
            Matrix3D matrix = footl00_Matrix.Matrix;
            // Unlike the X-axis joints, the foot turns about the Z axis through x = 26.499, y =
            // 18.231. Its pivot therefore depends on the side, and it only lines up with the foot
            // while every joint above it is at 0.
            matrix.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(26.499, 18.231, 0));
            footl00_Matrix.Matrix = matrix;
            Matrix3D matrix2 = footl01_Matrix.Matrix;
            matrix2.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(26.499, 18.231, 0));
            footl01_Matrix.Matrix = matrix2;
            Matrix3D matrix3 = footl02_Matrix.Matrix;
            matrix3.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(26.499, 18.231, 0));
            footl02_Matrix.Matrix = matrix3;
            Matrix3D matrix4 = footl03_Matrix.Matrix;
            matrix4.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(26.499, 18.231, 0));
            footl03_Matrix.Matrix = matrix4;
            Matrix3D matrix5 = footl04_Matrix.Matrix;
            matrix5.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(26.499, 18.231, 0));
            footl04_Matrix.Matrix = matrix5;
            // The ankle is restored first because it lies closest to the foot. After that the leg,
            // thigh and bottom are restored moving up the chain.
            RotateAnkelLeft(tempSliderAFL);
            RotateLegLeft(tempSliderLFL);
            RotateThighLeft(tempSliderSFL);
            RotateBottomLeft(tempSliderBFL);
            LastSlider[4] = p;
        }

        /// <summary>
        /// Mirror of RotateBottomLeft for the right leg. The angle is kept in LastSlider[5], and
        /// all nineteen right-leg matrices turn about the Z axis through x = -26.501, y = 198.231.
        /// </summary>
        private void RotateBottomRight(double p)
        {
            // As on the left, delta is old minus new. With LastSlider[5] = -5 and p = 10, the
            // parts turn by -15 degrees.
            double delta = LastSlider[5] - p;
            if (delta == 0) return;
            Matrix3D matrix = bottomr00_Matrix.Matrix;
            // The pivot x is -26.501, not the negative of the left leg's 26.499. Being a Z-axis
            // turn, that x value decides where the right leg swings from.
            matrix.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-26.501, 198.231, 0));
            bottomr00_Matrix.Matrix = matrix;
            Matrix3D matrix2 = bottomr01_Matrix.Matrix;
            matrix2.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-26.501, 198.231, 0));
            bottomr01_Matrix.Matrix = matrix2;
            Matrix3D matrix3 = thighr00_Matrix.Matrix;
            matrix3.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-26.501, 198.231, 0));
            thighr00_Matrix.Matrix = matrix3;
            Matrix3D matrix4 = thighr01_Matrix.Matrix;
            matrix4.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-26.501, 198.231, 0));
            thighr01_Matrix.Matrix = matrix4;
            Matrix3D matrix5 = kneer00_Matrix.Matrix;
            matrix5.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-26.501, 198.231, 0));
            kneer00_Matrix.Matrix = matrix5;
            Matrix3D matrix6 = legr00_Matrix.Matrix;
            matrix6.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-26.501, 198.231, 0));
            legr00_Matrix.Matrix = matrix6;
            Matrix3D matrix7 = legr01_Matrix.Matrix;
            matrix7.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-26.501, 198.231, 0));
            legr01_Matrix.Matrix = matrix7;
            Matrix3D matrix8 = legr02_Matrix.Matrix;
            matrix8.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-26.501, 198.231, 0));
            legr02_Matrix.Matrix = matrix8;
            Matrix3D matrix9 = legr03_Matrix.Matrix;
            matrix9.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-26.501, 198.231, 0));
            legr03_Matrix.Matrix = matrix9;
            Matrix3D matrix10 = legr04_Matrix.Matrix;
            matrix10.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-26.501, 198.231, 0));
            legr04_Matrix.Matrix = matrix10;
            Matrix3D matrix11 = tirer00_Matrix.Matrix;
            matrix11.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-26.501, 198.231, 0));
            tirer00_Matrix.Matrix = matrix11;
            Matrix3D matrix12 = tirer01_Matrix.Matrix;
            matrix12.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-26.501, 198.231, 0));
            tirer01_Matrix.Matrix = matrix12;
            Matrix3D matrix13 = ankelr00_Matrix.Matrix;
            matrix13.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-26.501, 198.231, 0));
            ankelr00_Matrix.Matrix = matrix13;
            Matrix3D matrix14 = ankelr01_Matrix.Matrix;
            matrix14.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-26.501, 198.231, 0));
            ankelr01_Matrix.Matrix = matrix14;
            Matrix3D matrix15 = footr00_Matrix.Matrix;
            matrix15.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-26.501, 198.231, 0));
            footr00_Matrix.Matrix = matrix15;
            Matrix3D matrix16 = footr01_Matrix.Matrix;
            matrix16.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-26.501, 198.231, 0));
            footr01_Matrix.Matrix = matrix16;
            Matrix3D matrix17 = footr02_Matrix.Matrix;
            matrix17.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-26.501, 198.231, 0));
            footr02_Matrix.Matrix = matrix17;
            Matrix3D matrix18 = footr03_Matrix.Matrix;
            matrix18.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-26.501, 198.231, 0));
            footr03_Matrix.Matrix = matrix18;
            Matrix3D matrix19 = footr04_Matrix.Matrix;
            matrix19.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-26.501, 198.231, 0));
            footr04_Matrix.Matrix = matrix19;
            // This runs last so the stored angle matches the matrices once every part has turned.
            LastSlider[5] = p;
        }

        /// <summary>
        /// Turns the right thigh and everything below it about the X axis. The angle is kept in
        /// LastSlider[6], and the right bottom is taken out and put back around the turn.
        /// </summary>
        private void RotateThighRight(double p)
        {
            double delta = LastSlider[6] - p;
            if (delta == 0) return;
            // This is saved before the reset, because RotateBottomRight(0) writes 0 into
            // LastSlider[5].
            double tempSliderBFR = LastSlider[5];
            RotateBottomRight(0);

            Matrix3D matrix = thighr00_Matrix.Matrix;
            // The pivot is the same one the left thigh uses. Since the axis runs along X, only y =
            // 159.231 and z = -16.964 place it, so the same pivot serves both legs.
            matrix.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            thighr00_Matrix.Matrix = matrix;
            Matrix3D matrix2 = thighr01_Matrix.Matrix;
            matrix2.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            thighr01_Matrix.Matrix = matrix2;
            Matrix3D matrix3 = kneer00_Matrix.Matrix;
            matrix3.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            kneer00_Matrix.Matrix = matrix3;
            Matrix3D matrix4 = legr00_Matrix.Matrix;
            matrix4.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            legr00_Matrix.Matrix = matrix4;
            Matrix3D matrix5 = legr01_Matrix.Matrix;
            matrix5.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            legr01_Matrix.Matrix = matrix5;
            Matrix3D matrix6 = legr02_Matrix.Matrix;
            matrix6.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            legr02_Matrix.Matrix = matrix6;
            Matrix3D matrix7 = legr03_Matrix.Matrix;
            matrix7.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            legr03_Matrix.Matrix = matrix7;
            Matrix3D matrix8 = legr04_Matrix.Matrix;
            matrix8.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            legr04_Matrix.Matrix = matrix8;
            Matrix3D matrix9 = tirer00_Matrix.Matrix;
            matrix9.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            tirer00_Matrix.Matrix = matrix9;
            Matrix3D matrix10 = tirer01_Matrix.Matrix;
            matrix10.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            tirer01_Matrix.Matrix = matrix10;
            Matrix3D matrix11 = ankelr00_Matrix.Matrix;
            matrix11.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            ankelr00_Matrix.Matrix = matrix11;
            Matrix3D matrix12 = ankelr01_Matrix.Matrix;
            matrix12.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            ankelr01_Matrix.Matrix = matrix12;
            Matrix3D matrix13 = footr00_Matrix.Matrix;
            matrix13.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            footr00_Matrix.Matrix = matrix13;
            Matrix3D matrix14 = footr01_Matrix.Matrix;
            matrix14.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            footr01_Matrix.Matrix = matrix14;
            Matrix3D matrix15 = footr02_Matrix.Matrix;
            matrix15.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            footr02_Matrix.Matrix = matrix15;
            Matrix3D matrix16 = footr03_Matrix.Matrix;
            matrix16.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            footr03_Matrix.Matrix = matrix16;
            Matrix3D matrix17 = footr04_Matrix.Matrix;
            matrix17.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0, 159.231, -16.964));
            footr04_Matrix.Matrix = matrix17;

            // This puts the bottom's Z turn back on top of the new thigh turn, which has just been
            // applied about the rest-pose pivot.
            RotateBottomRight(tempSliderBFR);
            LastSlider[6] = p;
        }

        /// <summary>
        /// Turns the right leg from the kneer00 part downward about the X axis. The angle is kept
        /// in LastSlider[7], with the bottom and thigh unwound and rewound around the turn.
        /// </summary>
        private void RotateLegRight(double p)
        {
            double delta = LastSlider[7] - p;
            if (delta == 0) return;
            // Both angles are saved now, because the resets below overwrite LastSlider[5] and
            // LastSlider[6] with 0.
            double tempSliderBFR = LastSlider[5];
            double tempSliderSFR = LastSlider[6];
            RotateBottomRight(0);
            RotateThighRight(0);

            Matrix3D matrix = kneer00_Matrix.Matrix;
            // The pivot is the line parallel to X at y = 92.231, z = -16.964. The thigh parts are
            // left out, so the bend happens below them.
            matrix.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            kneer00_Matrix.Matrix = matrix;
            Matrix3D matrix2 = legr00_Matrix.Matrix;
            matrix2.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            legr00_Matrix.Matrix = matrix2;
            Matrix3D matrix3 = legr01_Matrix.Matrix;
            matrix3.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            legr01_Matrix.Matrix = matrix3;
            Matrix3D matrix4 = legr02_Matrix.Matrix;
            matrix4.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            legr02_Matrix.Matrix = matrix4;
            Matrix3D matrix5 = legr03_Matrix.Matrix;
            matrix5.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            legr03_Matrix.Matrix = matrix5;
            Matrix3D matrix6 = legr04_Matrix.Matrix;
            matrix6.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            legr04_Matrix.Matrix = matrix6;
            Matrix3D matrix7 = tirer00_Matrix.Matrix;
            matrix7.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            tirer00_Matrix.Matrix = matrix7;
            Matrix3D matrix8 = tirer01_Matrix.Matrix;
            matrix8.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            tirer01_Matrix.Matrix = matrix8;
            Matrix3D matrix9 = ankelr00_Matrix.Matrix;
            matrix9.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            ankelr00_Matrix.Matrix = matrix9;
            Matrix3D matrix10 = ankelr01_Matrix.Matrix;
            matrix10.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            ankelr01_Matrix.Matrix = matrix10;
            Matrix3D matrix11 = footr00_Matrix.Matrix;
            matrix11.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            footr00_Matrix.Matrix = matrix11;
            Matrix3D matrix12 = footr01_Matrix.Matrix;
            matrix12.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            footr01_Matrix.Matrix = matrix12;
            Matrix3D matrix13 = footr02_Matrix.Matrix;
            matrix13.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            footr02_Matrix.Matrix = matrix13;
            Matrix3D matrix14 = footr03_Matrix.Matrix;
            matrix14.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            footr03_Matrix.Matrix = matrix14;
            Matrix3D matrix15 = footr04_Matrix.Matrix;
            matrix15.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 92.231, -16.964));
            footr04_Matrix.Matrix = matrix15;
            // The thigh goes back while the bottom is still at 0, so RotateThighRight's inner
            // bottom reset and restore both return early. Only then is the bottom put back.
            RotateThighRight(tempSliderSFR);
            RotateBottomRight(tempSliderBFR);
            LastSlider[7] = p;
        }

        /// <summary>
        /// Turns only kneer00 about the X axis. Its angle is kept in servos[1], not in LastSlider.
        /// </summary>
        private void RotateKneeRight(double p)
        {
            // The delta is measured from servos[1], which is separate from servos[0], the left
            // knee's store.
            double delta = servos[1] - p;
            if (delta == 0) return;
            double tempSliderBFR = LastSlider[5];
            double tempSliderSFR = LastSlider[6];
            double tempSliderLFR = LastSlider[7];
            RotateBottomRight(0);
            RotateThighRight(0);
            RotateLegRight(0);

            Matrix3D matrix = kneer00_Matrix.Matrix;
            // The pivot is the line parallel to X at y = 111.981, z = 0.036. Only kneer00 turns,
            // and the ankle and foot joints are not reset because they never move this part.
            matrix.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 111.981, 0.036));
            kneer00_Matrix.Matrix = matrix;
            RotateLegRight(tempSliderLFR);
            RotateThighRight(tempSliderSFR);
            RotateBottomRight(tempSliderBFR);
            servos[1] = p;
        }

        /// <summary>
        /// Turns the right ankle and foot parts about the X axis. The angle is kept in
        /// LastSlider[8], and the bottom, thigh and leg are unwound and rewound around the turn.
        /// </summary>
        private void RotateAnkelRight(double p)
        {
            // This compares exactly against the stored ankle angle and returns early on a match.
            double delta = LastSlider[8] - p;
            if (delta == 0) return;
            double tempSliderBFR = LastSlider[5];
            double tempSliderSFR = LastSlider[6];
            double tempSliderLFR = LastSlider[7];
            RotateBottomRight(0);
            RotateThighRight(0);
            RotateLegRight(0);

            Matrix3D matrix = ankelr00_Matrix.Matrix;
            // The pivot is the line parallel to X at y = 35.231, z = 5.736. The tire parts are not
            // listed, so they stay with the leg.
            matrix.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 35.231, 5.736));
            ankelr00_Matrix.Matrix = matrix;
            Matrix3D matrix2 = ankelr01_Matrix.Matrix;
            matrix2.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 35.231, 5.736));
            ankelr01_Matrix.Matrix = matrix2;
            Matrix3D matrix3 = footr00_Matrix.Matrix;
            matrix3.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 35.231, 5.736));
            footr00_Matrix.Matrix = matrix3;
            Matrix3D matrix4 = footr01_Matrix.Matrix;
            matrix4.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 35.231, 5.736));
            footr01_Matrix.Matrix = matrix4;
            Matrix3D matrix5 = footr02_Matrix.Matrix;
            matrix5.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 35.231, 5.736));
            footr02_Matrix.Matrix = matrix5;
            Matrix3D matrix6 = footr03_Matrix.Matrix;
            matrix6.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 35.231, 5.736));
            footr03_Matrix.Matrix = matrix6;
            Matrix3D matrix7 = footr04_Matrix.Matrix;
            matrix7.RotateAt(new Quaternion(new Vector3D(1, 0.00000, 0.000), delta), new Point3D(0.000, 35.231, 5.736));
            footr04_Matrix.Matrix = matrix7;
            RotateLegRight(tempSliderLFR);
            RotateThighRight(tempSliderSFR);
            RotateBottomRight(tempSliderBFR);
            LastSlider[8] = p;
        }

        /// <summary>
        /// Turns the five right foot parts about the Z axis through x = -26.501, y = 18.231. The
        /// angle is kept in LastSlider[9], with all four joints above it unwound first.
        /// </summary>
        private void RotateFootRight(double p)
        {
            // LastSlider[9] is the last slot used here. Indices 5 to 9 cover the right bottom,
            // thigh, leg, ankle and foot.
            double delta = LastSlider[9] - p;
            if (delta == 0) return;
            double tempSliderBFR = LastSlider[5];
            double tempSliderSFR = LastSlider[6];
            double tempSliderLFR = LastSlider[7];
            double tempSliderAFR = LastSlider[8];
            RotateBottomRight(0);
            RotateThighRight(0);
            RotateLegRight(0);
            // The ankle is reset last, after the bottom, thigh and leg. At that point each joint
            // above it reads 0, so its own inner resets return early.
            RotateAnkelRight(0);

            Matrix3D matrix = footr00_Matrix.Matrix;
            // This Z-axis pivot matches the foot only in the rest pose, which is why every joint
            // above it must read 0 here.
            matrix.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-26.501, 18.231, 0));
            footr00_Matrix.Matrix = matrix;
            Matrix3D matrix2 = footr01_Matrix.Matrix;
            matrix2.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-26.501, 18.231, 0));
            footr01_Matrix.Matrix = matrix2;
            Matrix3D matrix3 = footr02_Matrix.Matrix;
            matrix3.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-26.501, 18.231, 0));
            footr02_Matrix.Matrix = matrix3;
            Matrix3D matrix4 = footr03_Matrix.Matrix;
            matrix4.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-26.501, 18.231, 0));
            footr03_Matrix.Matrix = matrix4;
            Matrix3D matrix5 = footr04_Matrix.Matrix;
            matrix5.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta), new Point3D(-26.501, 18.231, 0));
            footr04_Matrix.Matrix = matrix5;
            // The restore walks back up from the ankle to the bottom. Each call turns its parts by
            // minus its saved angle measured from 0.
            RotateAnkelRight(tempSliderAFR);
            RotateLegRight(tempSliderLFR);
            RotateThighRight(tempSliderSFR);
            RotateBottomRight(tempSliderBFR);
            // This is updated only after all four restores. That way the next foot call measures
            // its delta from an angle that is already in the matrices.
            LastSlider[9] = p;
        }
        #endregion
    }
}
