/*
 * Poses a jointed 3D leg model by rotating groups of Matrix3D transforms about fixed pivot points
 * whenever a joint angle changes. Each method turns a requested absolute angle into a delta
 * against the last angle kept in LastSlider (servos[1] for the knee), rotates every part from that
 * joint down by the delta, and then stores the new angle. The pivots are constants, so a joint
 * lower in the chain first sets its parent joints to 0, rotates its own parts, and then puts the
 * parents back from their saved angles in reverse order. The base turns about Z; thigh, leg, knee
 * and ankle turn about X; the foot turns about Z again. The matrices and the stored angles must
 * stay in step, because every rotation is relative to what the arrays hold.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;

namespace WPFPriviRel {
	/// <summary>
	/// 位置编辑控件
	/// </summary>
	public partial class PositionEditControl : UserControl {
		#region 左下边电机
		/// <summary>
		/// 驱动左边的脚
		/// </summary>
		/// <param name="p">角度值</param>
		private void RotateFootLeft(double p) {
			// The rotation applied is the stored angle minus the new one, not the new angle
			// itself. For example, moving from 10 to 30 gives add = -20, a rotation of -20
			// degrees.
			double add = LastSlider[4] - p;
			// Exact comparison: an unchanged angle does nothing, which also lets a nested "set to
			// 0" call skip its work when that joint is already at 0.
			if(add == 0) return;
			// The four parent angles are read before any reset, because each reset call overwrites
			// its own LastSlider entry with 0.
			double bottom1 = LastSlider[0];
			double thigh1 = LastSlider[1];
			double leg1 = LastSlider[2];
			double ankel1 = LastSlider[3];
			// Parents are zeroed from the base downward so that the constant foot pivot below
			// lines up with the parts.
			RotateBottomLeft(0);
			RotateThighLeft(0);
			RotateLegLeft(0);
			RotateAnkelLeft(0);

			// Matrix3D is a struct, so the matrix is copied out, rotated, and assigned back;
			// rotating the copy without the assignment would leave the model unchanged.
			Matrix3D m0 = footl00_Matrix.Matrix;
			m0.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(26.499, 18.231, 0)); footl00_Matrix.Matrix = m0;
			Matrix3D m1 = footl01_Matrix.Matrix;
			m1.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(26.499, 18.231, 0)); footl01_Matrix.Matrix = m1;
			Matrix3D m2 = footl02_Matrix.Matrix;
			m2.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(26.499, 18.231, 0)); footl02_Matrix.Matrix = m2;
			Matrix3D m3 = footl03_Matrix.Matrix;
			m3.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(26.499, 18.231, 0)); footl03_Matrix.Matrix = m3;
			Matrix3D m4 = footl04_Matrix.Matrix;
			m4.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(26.499, 18.231, 0)); footl04_Matrix.Matrix = m4;

			// Parents are restored in reverse order, ankle first and base last, using the angles
			// saved above. Each restore then finds the joints above it still at 0.
			RotateAnkelLeft(ankel1);
			RotateLegLeft(leg1);
			RotateThighLeft(thigh1);
			RotateBottomLeft(bottom1);
			// The new angle is stored only after all matrices have moved, so the next call
			// computes its delta from this pose.
			LastSlider[4] = p;
		}
		/// <summary>
		/// 左边底座
		/// </summary>
		/// <param name="p">角度值</param>
		private void RotateBottomRight(double p) {
			// Base joint of the right-side chain: it owns LastSlider[5] and has no parent to
			// unwind. It rotates all 19 right-side matrices, from bottomr00 through footr04, about
			// the Z axis at one shared pivot.
			double add = LastSlider[5] - p;
			if(add == 0) return;
			// Applying the same delta about the same pivot to every part keeps the parts joined as
			// they turn together.
			Matrix3D m1 = bottomr00_Matrix.Matrix;
			m1.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(-26.501, 198.231, 0)); bottomr00_Matrix.Matrix = m1;
			Matrix3D m2 = bottomr01_Matrix.Matrix;
			m2.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(-26.501, 198.231, 0)); bottomr01_Matrix.Matrix = m2;
			Matrix3D m3 = thighr00_Matrix.Matrix;
			m3.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(-26.501, 198.231, 0)); thighr00_Matrix.Matrix = m3;
			Matrix3D m4 = thighr01_Matrix.Matrix;
			m4.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(-26.501, 198.231, 0)); thighr01_Matrix.Matrix = m4;
			Matrix3D m5 = kneer00_Matrix.Matrix;
			m5.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(-26.501, 198.231, 0)); kneer00_Matrix.Matrix = m5;
			Matrix3D m6 = legr00_Matrix.Matrix;
			m6.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(-26.501, 198.231, 0)); legr00_Matrix.Matrix = m6;
			Matrix3D m7 = legr01_Matrix.Matrix;
			m7.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(-26.501, 198.231, 0)); legr01_Matrix.Matrix = m7;
			Matrix3D m8 = legr02_Matrix.Matrix;
			m8.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(-26.501, 198.231, 0)); legr02_Matrix.Matrix = m8;
			Matrix3D m9 = legr03_Matrix.Matrix;
			m9.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(-26.501, 198.231, 0)); legr03_Matrix.Matrix = m9;
			Matrix3D m10 = legr04_Matrix.Matrix;
			m10.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(-26.501, 198.231, 0)); legr04_Matrix.Matrix = m10;
			Matrix3D m11 = tirer00_Matrix.Matrix;
			m11.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(-26.501, 198.231, 0)); tirer00_Matrix.Matrix = m11;
			Matrix3D m12 = tirer01_Matrix.Matrix;
			m12.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(-26.501, 198.231, 0)); tirer01_Matrix.Matrix = m12;
			Matrix3D m13 = ankelr00_Matrix.Matrix;
			m13.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(-26.501, 198.231, 0)); ankelr00_Matrix.Matrix = m13;
			Matrix3D m14 = ankelr01_Matrix.Matrix;
			m14.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(-26.501, 198.231, 0)); ankelr01_Matrix.Matrix = m14;
			Matrix3D m15 = footr00_Matrix.Matrix;
			m15.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(-26.501, 198.231, 0)); footr00_Matrix.Matrix = m15;
			Matrix3D m16 = footr01_Matrix.Matrix;
			m16.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(-26.501, 198.231, 0)); footr01_Matrix.Matrix = m16;
			Matrix3D m17 = footr02_Matrix.Matrix;
			m17.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(-26.501, 198.231, 0)); footr02_Matrix.Matrix = m17;
			Matrix3D m18 = footr03_Matrix.Matrix;
			m18.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(-26.501, 198.231, 0)); footr03_Matrix.Matrix = m18;
			Matrix3D m19 = footr04_Matrix.Matrix;
			m19.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(-26.501, 198.231, 0)); footr04_Matrix.Matrix = m19;
			// Because other methods call this with 0 and later with a saved angle, this entry has
			// to reflect the pose exactly. Otherwise the restore would over- or under-rotate the
			// whole leg.
			LastSlider[5] = p;
		}
		/// <summary>
		/// 左边大腿
		/// </summary>
		/// <param name="p">角度值</param>
		private void RotateThighRight(double p) {
			// Moves the 17 matrices from thighr00 down, about the X axis, and leaves the two
			// bottomr parts in place. Its angle is kept in LastSlider[6].
			double add = LastSlider[6] - p;
			if(add == 0) return;
			double bottom1 = LastSlider[5];
			// Example: with the base at 15 and the thigh going from 0 to 10, this call rotates the
			// chain by +15 back to 0. The thigh parts then turn by -10, and the base call after
			// them applies -15 to return to 15.
			RotateBottomRight(0);
			// This pivot is a constant, so it only matches the thigh parts while the base is at 0,
			// which the call above ensures.
			Matrix3D m3 = thighr00_Matrix.Matrix;
			m3.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 159.231, -16.964)); thighr00_Matrix.Matrix = m3;
			Matrix3D m4 = thighr01_Matrix.Matrix;
			m4.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 159.231, -16.964)); thighr01_Matrix.Matrix = m4;
			Matrix3D m5 = kneer00_Matrix.Matrix;
			m5.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 159.231, -16.964)); kneer00_Matrix.Matrix = m5;
			Matrix3D m6 = legr00_Matrix.Matrix;
			m6.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 159.231, -16.964)); legr00_Matrix.Matrix = m6;
			Matrix3D m7 = legr01_Matrix.Matrix;
			m7.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 159.231, -16.964)); legr01_Matrix.Matrix = m7;
			Matrix3D m8 = legr02_Matrix.Matrix;
			m8.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 159.231, -16.964)); legr02_Matrix.Matrix = m8;
			Matrix3D m9 = legr03_Matrix.Matrix;
			m9.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 159.231, -16.964)); legr03_Matrix.Matrix = m9;
			Matrix3D m10 = legr04_Matrix.Matrix;
			m10.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 159.231, -16.964)); legr04_Matrix.Matrix = m10;
			Matrix3D m11 = tirer00_Matrix.Matrix;
			m11.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 159.231, -16.964)); tirer00_Matrix.Matrix = m11;
			Matrix3D m12 = tirer01_Matrix.Matrix;
			m12.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 159.231, -16.964)); tirer01_Matrix.Matrix = m12;
			Matrix3D m13 = ankelr00_Matrix.Matrix;
			m13.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 159.231, -16.964)); ankelr00_Matrix.Matrix = m13;
			Matrix3D m14 = ankelr01_Matrix.Matrix;
			m14.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 159.231, -16.964)); ankelr01_Matrix.Matrix = m14;
			Matrix3D m15 = footr00_Matrix.Matrix;
			m15.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 159.231, -16.964)); footr00_Matrix.Matrix = m15;
			Matrix3D m16 = footr01_Matrix.Matrix;
			m16.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 159.231, -16.964)); footr01_Matrix.Matrix = m16;
			Matrix3D m17 = footr02_Matrix.Matrix;
			m17.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 159.231, -16.964)); footr02_Matrix.Matrix = m17;
			Matrix3D m18 = footr03_Matrix.Matrix;
			m18.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 159.231, -16.964)); footr03_Matrix.Matrix = m18;
			Matrix3D m19 = footr04_Matrix.Matrix;
			m19.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 159.231, -16.964)); footr04_Matrix.Matrix = m19;
			// The base returns to its saved angle and takes the freshly rotated thigh parts with
			// it, because it rotates every right-side matrix.
			RotateBottomRight(bottom1);
			LastSlider[6] = p;
		}
		/// <summary>
		/// 左边小腿
		/// </summary>
		/// <param name="p">角度值</param>
		private void RotateLegRight(double p) {
			// Rotates the 15 matrices from kneer00 down about X at its own pivot, with its angle
			// kept in LastSlider[7]. The thigh parts do not move.
			double add = LastSlider[7] - p;
			if(add == 0) return;
			double bottom1 = LastSlider[5];
			double thigh1 = LastSlider[6];
			// Base before thigh: once the base is at 0, the nested base reset inside
			// RotateThighRight(0) finds add == 0 and returns early. That nested call also saves
			// and restores a base angle of 0, so it leaves the base alone.
			RotateBottomRight(0);
			RotateThighRight(0);
			// The nine calls to RotateAt below each apply the same delta and pivot to one matrix,
			// so the lower leg moves as a unit.
			Matrix3D m5 = kneer00_Matrix.Matrix;
			m5.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 92.231, -16.964)); kneer00_Matrix.Matrix = m5;
			Matrix3D m6 = legr00_Matrix.Matrix;
			m6.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 92.231, -16.964)); legr00_Matrix.Matrix = m6;
			Matrix3D m7 = legr01_Matrix.Matrix;
			m7.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 92.231, -16.964)); legr01_Matrix.Matrix = m7;
			Matrix3D m8 = legr02_Matrix.Matrix;
			m8.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 92.231, -16.964)); legr02_Matrix.Matrix = m8;
			Matrix3D m9 = legr03_Matrix.Matrix;
			m9.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 92.231, -16.964)); legr03_Matrix.Matrix = m9;
			Matrix3D m10 = legr04_Matrix.Matrix;
			m10.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 92.231, -16.964)); legr04_Matrix.Matrix = m10;
			Matrix3D m11 = tirer00_Matrix.Matrix;
			m11.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 92.231, -16.964)); tirer00_Matrix.Matrix = m11;
			Matrix3D m12 = tirer01_Matrix.Matrix;
			m12.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 92.231, -16.964)); tirer01_Matrix.Matrix = m12;
			Matrix3D m13 = ankelr00_Matrix.Matrix;
			m13.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 92.231, -16.964)); ankelr00_Matrix.Matrix = m13;
			Matrix3D m14 = ankelr01_Matrix.Matrix;
			m14.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 92.231, -16.964)); ankelr01_Matrix.Matrix = m14;
			Matrix3D m15 = footr00_Matrix.Matrix;
			m15.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 92.231, -16.964)); footr00_Matrix.Matrix = m15;
			Matrix3D m16 = footr01_Matrix.Matrix;
			m16.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 92.231, -16.964)); footr01_Matrix.Matrix = m16;
			Matrix3D m17 = footr02_Matrix.Matrix;
			m17.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 92.231, -16.964)); footr02_Matrix.Matrix = m17;
			Matrix3D m18 = footr03_Matrix.Matrix;
			m18.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 92.231, -16.964)); footr03_Matrix.Matrix = m18;
			Matrix3D m19 = footr04_Matrix.Matrix;
			m19.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 92.231, -16.964)); footr04_Matrix.Matrix = m19;
			// The thigh is restored before the base, and each call captures the base's current 0,
			// so only the final call re-applies the base angle.
			RotateThighRight(thigh1);
			RotateBottomRight(bottom1);
			LastSlider[7] = p;
		}
		/// <summary>
		/// 左边膝关节
		/// </summary>
		/// <param name="p">角度值</param>
		private void RotateKneeRight(double p) {
			// The knee keeps its angle in servos[1] rather than in LastSlider, so this delta and
			// the stored value live in a different array from its neighbours.
			double add = servos[1] - p;
			if(add == 0) return;
			double bottom1 = LastSlider[5];
			double thigh1 = LastSlider[6];
			double leg1 = LastSlider[7];
			// The base, thigh and leg are all zeroed so that the knee pivot below matches the
			// unposed kneer00 part.
			RotateBottomRight(0);
			RotateThighRight(0);
			RotateLegRight(0);

			// Only kneer00 turns here; the leg, ankle and foot parts keep their pose.
			Matrix3D m5 = kneer00_Matrix.Matrix;
			m5.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 111.981, 0.036)); kneer00_Matrix.Matrix = m5;

			// The leg is restored first, then the thigh, then the base. Each call re-applies one
			// saved angle on top of the knee change.
			RotateLegRight(leg1);
			RotateThighRight(thigh1);
			RotateBottomRight(bottom1);
			servos[1] = p;
		}
		/// <summary>
		/// 左边脚踝
		/// </summary>
		/// <param name="p">角度值</param>
		private void RotateAnkelRight(double p) {
			// Rotates the seven ankle and foot matrices about X, with the angle kept in
			// LastSlider[8]. The base, thigh and leg are unwound first; the knee is not.
			double add = LastSlider[8] - p;
			if(add == 0) return;
			double bottom1 = LastSlider[5];
			double thigh1 = LastSlider[6];
			double leg1 = LastSlider[7];
			RotateBottomRight(0);
			RotateThighRight(0);
			RotateLegRight(0);

			// The pivot sits lower than the knee and leg pivots, so only parts from ankelr00 down
			// take this rotation.
			Matrix3D m13 = ankelr00_Matrix.Matrix;
			m13.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 35.231, 5.736)); ankelr00_Matrix.Matrix = m13;
			Matrix3D m14 = ankelr01_Matrix.Matrix;
			m14.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 35.231, 5.736)); ankelr01_Matrix.Matrix = m14;
			Matrix3D m15 = footr00_Matrix.Matrix;
			m15.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 35.231, 5.736)); footr00_Matrix.Matrix = m15;
			Matrix3D m16 = footr01_Matrix.Matrix;
			m16.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 35.231, 5.736)); footr01_Matrix.Matrix = m16;
			Matrix3D m17 = footr02_Matrix.Matrix;
			m17.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 35.231, 5.736)); footr02_Matrix.Matrix = m17;
			Matrix3D m18 = footr03_Matrix.Matrix;
			m18.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 35.231, 5.736)); footr03_Matrix.Matrix = m18;
			Matrix3D m19 = footr04_Matrix.Matrix;
			m19.RotateAt(new Quaternion(new Vector3D(1, 0, 0), add), new Point3D(0, 35.231, 5.736)); footr04_Matrix.Matrix = m19;
			// Restores run from leg up to base with the angles captured before the resets, leaving
			// the ankle change nested inside the parent rotations.
			RotateLegRight(leg1);
			RotateThighRight(thigh1);
			RotateBottomRight(bottom1);
			LastSlider[8] = p;
		}
		/// <summary>
		/// 左边脚跟
		/// </summary>
		/// <param name="p">角度值</param>
		private void RotateFootRight(double p) {
			// The foot is the deepest joint: it saves and zeroes all four ancestors in
			// LastSlider[5..8], then turns only the five footr matrices about Z.
			double add = LastSlider[9] - p;
			if(add == 0) return;
			double bottom1 = LastSlider[5];
			double thigh1 = LastSlider[6];
			double leg1 = LastSlider[7];
			double ankel1 = LastSlider[8];
			RotateBottomRight(0);
			RotateThighRight(0);
			RotateLegRight(0);
			// The ankle is zeroed last because its own call would otherwise unwind and restore the
			// base, thigh and leg that were just set to 0.
			RotateAnkelRight(0);

			// The foot turns about Z at this pivot, unlike the X-axis turns of the ankle and leg
			// above it.
			Matrix3D m15 = footr00_Matrix.Matrix;
			m15.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(-26.501, 18.231, 0)); footr00_Matrix.Matrix = m15;
			Matrix3D m16 = footr01_Matrix.Matrix;
			m16.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(-26.501, 18.231, 0)); footr01_Matrix.Matrix = m16;
			Matrix3D m17 = footr02_Matrix.Matrix;
			m17.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(-26.501, 18.231, 0)); footr02_Matrix.Matrix = m17;
			Matrix3D m18 = footr03_Matrix.Matrix;
			m18.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(-26.501, 18.231, 0)); footr03_Matrix.Matrix = m18;
			Matrix3D m19 = footr04_Matrix.Matrix;
			m19.RotateAt(new Quaternion(new Vector3D(0, 0, 1), add), new Point3D(-26.501, 18.231, 0)); footr04_Matrix.Matrix = m19;

			// The ankle is restored first and the base last. Each nested restore sees its parents
			// still at 0, so only the matching saved angle is re-applied at each step.
			RotateAnkelRight(ankel1);
			RotateLegRight(leg1);
			RotateThighRight(thigh1);
			RotateBottomRight(bottom1);
			// LastSlider[9] is updated after the ancestors are back in place, so later deltas for
			// the foot start from this angle.
			LastSlider[9] = p;
		}
		#endregion
	}
}
