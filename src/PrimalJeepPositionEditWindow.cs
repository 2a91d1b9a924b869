/*
 * Poses the left leg and the right hip group of a 3D model. Each slider value is turned into a
 * rotation of every affected part's transform about a fixed pivot and axis. The last value for
 * each joint is kept in LastSlider, or servos[0] for the knee, and only the change since that
 * value is applied. A lower joint first returns the joints above it to 0.0, rotates its own parts,
 * then restores those joints in reverse order. Each pivot is a fixed model-space point, so it
 * lines up with its joint only while the joints above it sit at zero.
 */
namespace WPFPriviRel
{
	public partial class PrimalJeepPositionEditWindow : System.Windows.Window
	{
		/// <summary>
		/// Sets the left thigh joint to angle p (degrees) around the X axis. It moves the thigh and
		/// every part below it, down to footl04, because those parts hang off this joint.
		/// </summary>
		private void RotateThighLeft(double p)
		{
			// The change is old minus new, so the rotation runs opposite to the slider's sign. For
			// example, LastSlider[1] = 10 and p = 25 give num = -15, a 15 degree turn the negative
			// way about +X. Moving back to 10 gives +15, which undoes it.
			double num = LastSlider[1] - p;
			// The comparison is exact, so only a p equal to the stored value skips work. This
			// early return also ends the nested calls when callers pass 0.0 for a joint that is
			// already at 0.0.
			if (num == 0.0)
			{
				return;
			}
			// Saves the joint above this one before it is zeroed, so its pose can be reapplied
			// afterwards.
			double p2 = LastSlider[0];
			// The pivot below is only correct while the joint above sits at its zero pose, so that
			// rotation is taken off first.
			RotateBottomLeft(0.0);
			// Matrix3D is a struct, so Matrix returns a copy. RotateAt changes only this local
			// copy, and the copy must be assigned back for the part to move.
			System.Windows.Media.Media3D.Matrix3D matrix = thighl00_Matrix.Matrix;
			// The Quaternion constructor takes an axis and an angle in degrees. RotateAt appends
			// the rotation about the given centre, so it acts after the part's existing transform.
			// Every part in this method uses the same axis and centre, so they turn as one rigid
			// piece.
			matrix.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 159.231, -16.964));
			thighl00_Matrix.Matrix = matrix;
			// The same copy, rotate and assign step repeats for each part. A part added to the
			// thigh-down chain needs its own block here, and in each lower joint method that
			// should also move it.
			System.Windows.Media.Media3D.Matrix3D matrix2 = thighl01_Matrix.Matrix;
			matrix2.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 159.231, -16.964));
			thighl01_Matrix.Matrix = matrix2;
			System.Windows.Media.Media3D.Matrix3D matrix3 = kneel00_Matrix.Matrix;
			matrix3.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 159.231, -16.964));
			kneel00_Matrix.Matrix = matrix3;
			System.Windows.Media.Media3D.Matrix3D matrix4 = legl00_Matrix.Matrix;
			matrix4.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 159.231, -16.964));
			legl00_Matrix.Matrix = matrix4;
			System.Windows.Media.Media3D.Matrix3D matrix5 = legl01_Matrix.Matrix;
			matrix5.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 159.231, -16.964));
			legl01_Matrix.Matrix = matrix5;
			System.Windows.Media.Media3D.Matrix3D matrix6 = legl02_Matrix.Matrix;
			matrix6.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 159.231, -16.964));
			legl02_Matrix.Matrix = matrix6;
			System.Windows.Media.Media3D.Matrix3D matrix7 = legl03_Matrix.Matrix;
			matrix7.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 159.231, -16.964));
			legl03_Matrix.Matrix = matrix7;
			System.Windows.Media.Media3D.Matrix3D matrix8 = legl04_Matrix.Matrix;
			matrix8.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 159.231, -16.964));
			legl04_Matrix.Matrix = matrix8;
			// The tire and ankle parts are moved here as well, so everything below the thigh keeps
			// its place relative to it.
			System.Windows.Media.Media3D.Matrix3D matrix9 = tirel00_Matrix.Matrix;
			matrix9.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 159.231, -16.964));
			tirel00_Matrix.Matrix = matrix9;
			System.Windows.Media.Media3D.Matrix3D matrix10 = tirel01_Matrix.Matrix;
			matrix10.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 159.231, -16.964));
			tirel01_Matrix.Matrix = matrix10;
			System.Windows.Media.Media3D.Matrix3D matrix11 = ankell00_Matrix.Matrix;
			matrix11.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 159.231, -16.964));
			ankell00_Matrix.Matrix = matrix11;
			System.Windows.Media.Media3D.Matrix3D matrix12 = ankell01_Matrix.Matrix;
			matrix12.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 159.231, -16.964));
			ankell01_Matrix.Matrix = matrix12;
			System.Windows.Media.Media3D.Matrix3D matrix13 = footl00_Matrix.Matrix;
			matrix13.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 159.231, -16.964));
			footl00_Matrix.Matrix = matrix13;
			System.Windows.Media.Media3D.Matrix3D matrix14 = footl01_Matrix.Matrix;
			matrix14.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 159.231, -16.964));
			footl01_Matrix.Matrix = matrix14;
			System.Windows.Media.Media3D.Matrix3D matrix15 = footl02_Matrix.Matrix;
			matrix15.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 159.231, -16.964));
			footl02_Matrix.Matrix = matrix15;
			System.Windows.Media.Media3D.Matrix3D matrix16 = footl03_Matrix.Matrix;
			matrix16.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 159.231, -16.964));
			footl03_Matrix.Matrix = matrix16;
			System.Windows.Media.Media3D.Matrix3D matrix17 = footl04_Matrix.Matrix;
			matrix17.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 159.231, -16.964));
			footl04_Matrix.Matrix = matrix17;
			// Reapplies the saved upper-joint angle. Because its rotation is appended last, it
			// wraps around the thigh rotation just made.
			RotateBottomLeft(p2);
			// Stores the new angle only after all parts have moved, so the next call measures its
			// change from here.
			LastSlider[1] = p;
		}
		/// <summary>
		/// Sets the left leg joint below the thigh, turning about X through the centre (0, 92.231,
		/// -16.964). It moves the knee part and everything below it, but not the thigh parts.
		/// </summary>
		private void RotateLegLeft(double p)
		{
			// LastSlider[2] holds this joint's last angle, and the change is old minus new, as in
			// the thigh method.
			double num = LastSlider[2] - p;
			if (num == 0.0)
			{
				return;
			}
			// Both joints above are saved before being zeroed. Their values are read now because
			// zeroing changes the stored state those calls rely on.
			double p2 = LastSlider[0];
			double p3 = LastSlider[1];
			// Unwinds from the top down. The joint above the thigh is removed first because its
			// rotation was appended last, then the thigh is taken to 0.0. Reversing this order
			// would turn parts about a pivot that is no longer at the joint.
			RotateBottomLeft(0.0);
			RotateThighLeft(0.0);
			// With the joints above at zero, the knee part and the parts below it are turned about
			// this joint's fixed centre.
			System.Windows.Media.Media3D.Matrix3D matrix = kneel00_Matrix.Matrix;
			matrix.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 92.231, -16.964));
			kneel00_Matrix.Matrix = matrix;
			System.Windows.Media.Media3D.Matrix3D matrix2 = legl00_Matrix.Matrix;
			matrix2.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 92.231, -16.964));
			legl00_Matrix.Matrix = matrix2;
			System.Windows.Media.Media3D.Matrix3D matrix3 = legl01_Matrix.Matrix;
			matrix3.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 92.231, -16.964));
			legl01_Matrix.Matrix = matrix3;
			System.Windows.Media.Media3D.Matrix3D matrix4 = legl02_Matrix.Matrix;
			matrix4.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 92.231, -16.964));
			legl02_Matrix.Matrix = matrix4;
			System.Windows.Media.Media3D.Matrix3D matrix5 = legl03_Matrix.Matrix;
			matrix5.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 92.231, -16.964));
			legl03_Matrix.Matrix = matrix5;
			System.Windows.Media.Media3D.Matrix3D matrix6 = legl04_Matrix.Matrix;
			matrix6.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 92.231, -16.964));
			legl04_Matrix.Matrix = matrix6;
			System.Windows.Media.Media3D.Matrix3D matrix7 = tirel00_Matrix.Matrix;
			matrix7.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 92.231, -16.964));
			tirel00_Matrix.Matrix = matrix7;
			System.Windows.Media.Media3D.Matrix3D matrix8 = tirel01_Matrix.Matrix;
			matrix8.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 92.231, -16.964));
			tirel01_Matrix.Matrix = matrix8;
			System.Windows.Media.Media3D.Matrix3D matrix9 = ankell00_Matrix.Matrix;
			matrix9.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 92.231, -16.964));
			ankell00_Matrix.Matrix = matrix9;
			System.Windows.Media.Media3D.Matrix3D matrix10 = ankell01_Matrix.Matrix;
			matrix10.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 92.231, -16.964));
			ankell01_Matrix.Matrix = matrix10;
			System.Windows.Media.Media3D.Matrix3D matrix11 = footl00_Matrix.Matrix;
			matrix11.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 92.231, -16.964));
			footl00_Matrix.Matrix = matrix11;
			System.Windows.Media.Media3D.Matrix3D matrix12 = footl01_Matrix.Matrix;
			matrix12.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 92.231, -16.964));
			footl01_Matrix.Matrix = matrix12;
			System.Windows.Media.Media3D.Matrix3D matrix13 = footl02_Matrix.Matrix;
			matrix13.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 92.231, -16.964));
			footl02_Matrix.Matrix = matrix13;
			System.Windows.Media.Media3D.Matrix3D matrix14 = footl03_Matrix.Matrix;
			matrix14.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 92.231, -16.964));
			footl03_Matrix.Matrix = matrix14;
			System.Windows.Media.Media3D.Matrix3D matrix15 = footl04_Matrix.Matrix;
			matrix15.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 92.231, -16.964));
			footl04_Matrix.Matrix = matrix15;
			// Rebuilds in reverse order of unwinding: thigh first, then the top joint. This way
			// each outer rotation wraps around the inner ones, as it did before the call.
			RotateThighLeft(p3);
			RotateBottomLeft(p2);
			// Recorded last, after both upper joints are restored, so a nested call from a lower
			// joint sees a consistent stored state.
			LastSlider[2] = p;
		}
		/// <summary>
		/// Turns only the kneel00 part about X through (0, 111.981, 0.036). Its last angle is kept
		/// in servos[0] rather than LastSlider.
		/// </summary>
		private void RotateKneeLeft(double p)
		{
			// The change is old minus new. For example, servos[0] = 0 and p = 30 give num = -30
			// degrees.
			double num = servos[0] - p;
			if (num == 0.0)
			{
				return;
			}
			// Saves all three joints above this part, the top, thigh and leg, so each can be put
			// back after the pivot is used.
			double p2 = LastSlider[0];
			double p3 = LastSlider[1];
			double p4 = LastSlider[2];
			// Zeroes the chain from the top down, so kneel00 and the fixed centre below are back
			// in their neutral positions.
			RotateBottomLeft(0.0);
			RotateThighLeft(0.0);
			RotateLegLeft(0.0);
			// kneel00 is the only part moved here. The legs, tires, ankles and feet are not moved
			// by this joint.
			System.Windows.Media.Media3D.Matrix3D matrix = kneel00_Matrix.Matrix;
			matrix.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 111.981, 0.036));
			kneel00_Matrix.Matrix = matrix;
			// Restores the leg, then the thigh, then the top joint, the reverse of the zeroing
			// order above.
			RotateLegLeft(p4);
			RotateThighLeft(p3);
			RotateBottomLeft(p2);
			// Stored in servos[0] after the chain is rebuilt. The next call's change is measured
			// from this value.
			servos[0] = p;
		}
		/// <summary>
		/// Sets the left ankle joint, turning both ankle parts and all five foot parts about X
		/// through (0, 35.231, 5.736).
		/// </summary>
		private void RotateAnkelLeft(double p)
		{
			// LastSlider[3] holds the ankle's last angle. A repeat of the same value returns at
			// once, with no unwinding.
			double num = LastSlider[3] - p;
			if (num == 0.0)
			{
				return;
			}
			// The top, thigh and leg angles are saved so the whole chain above the ankle can be
			// reapplied later.
			double p2 = LastSlider[0];
			double p3 = LastSlider[1];
			double p4 = LastSlider[2];
			// Unwinds top, thigh and leg in that order. The knee is not zeroed, and the knee part
			// is not among the parts this method moves.
			RotateBottomLeft(0.0);
			RotateThighLeft(0.0);
			RotateLegLeft(0.0);
			// The ankle parts and foot parts share one axis and centre, so the foot stays fixed to
			// the ankle as it turns.
			System.Windows.Media.Media3D.Matrix3D matrix = ankell00_Matrix.Matrix;
			matrix.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 35.231, 5.736));
			ankell00_Matrix.Matrix = matrix;
			System.Windows.Media.Media3D.Matrix3D matrix2 = ankell01_Matrix.Matrix;
			matrix2.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 35.231, 5.736));
			ankell01_Matrix.Matrix = matrix2;
			System.Windows.Media.Media3D.Matrix3D matrix3 = footl00_Matrix.Matrix;
			matrix3.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 35.231, 5.736));
			footl00_Matrix.Matrix = matrix3;
			System.Windows.Media.Media3D.Matrix3D matrix4 = footl01_Matrix.Matrix;
			matrix4.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 35.231, 5.736));
			footl01_Matrix.Matrix = matrix4;
			System.Windows.Media.Media3D.Matrix3D matrix5 = footl02_Matrix.Matrix;
			matrix5.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 35.231, 5.736));
			footl02_Matrix.Matrix = matrix5;
			System.Windows.Media.Media3D.Matrix3D matrix6 = footl03_Matrix.Matrix;
			matrix6.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 35.231, 5.736));
			footl03_Matrix.Matrix = matrix6;
			System.Windows.Media.Media3D.Matrix3D matrix7 = footl04_Matrix.Matrix;
			matrix7.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), num), new System.Windows.Media.Media3D.Point3D(0.0, 35.231, 5.736));
			footl04_Matrix.Matrix = matrix7;
			// Rebuilds the chain in reverse: leg, thigh, then top. Each reapplied rotation is
			// appended around the ankle rotation just made.
			RotateLegLeft(p4);
			RotateThighLeft(p3);
			RotateBottomLeft(p2);
			// The ankle's new angle is kept in LastSlider[3]. The foot method reads it to restore
			// the ankle after its own change.
			LastSlider[3] = p;
		}
		/// <summary>
		/// Sets the left foot joint. Unlike the joints above, it turns about the Z axis through
		/// (26.499, 18.231, 0.0), and it moves only the five foot parts.
		/// </summary>
		private void RotateFootLeft(double p)
		{
			// LastSlider[4] holds the foot's last angle. For example, 5 going to 0 gives num = 5,
			// a 5 degree turn about +Z.
			double num = LastSlider[4] - p;
			if (num == 0.0)
			{
				return;
			}
			// Four angles are saved, one for each joint the foot hangs from, so all of them can be
			// reapplied after the pivot is used.
			double p2 = LastSlider[0];
			double p3 = LastSlider[1];
			double p4 = LastSlider[2];
			double p5 = LastSlider[3];
			// Zeroes top, thigh, leg and ankle in that order. This puts the foot in its neutral
			// place, where the fixed centre below matches its joint.
			RotateBottomLeft(0.0);
			RotateThighLeft(0.0);
			RotateLegLeft(0.0);
			RotateAnkelLeft(0.0);
			// Only the foot parts change here. The ankle parts stay put because they sit above
			// this joint.
			System.Windows.Media.Media3D.Matrix3D matrix = footl00_Matrix.Matrix;
			// The Z axis here, against X for the joints above, gives a turn in a different plane.
			// All five foot blocks must use the same axis and centre.
			matrix.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0), num), new System.Windows.Media.Media3D.Point3D(26.499, 18.231, 0.0));
			footl00_Matrix.Matrix = matrix;
			System.Windows.Media.Media3D.Matrix3D matrix2 = footl01_Matrix.Matrix;
			matrix2.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0), num), new System.Windows.Media.Media3D.Point3D(26.499, 18.231, 0.0));
			footl01_Matrix.Matrix = matrix2;
			System.Windows.Media.Media3D.Matrix3D matrix3 = footl02_Matrix.Matrix;
			matrix3.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0), num), new System.Windows.Media.Media3D.Point3D(26.499, 18.231, 0.0));
			footl02_Matrix.Matrix = matrix3;
			System.Windows.Media.Media3D.Matrix3D matrix4 = footl03_Matrix.Matrix;
			matrix4.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0), num), new System.Windows.Media.Media3D.Point3D(26.499, 18.231, 0.0));
			footl03_Matrix.Matrix = matrix4;
			System.Windows.Media.Media3D.Matrix3D matrix5 = footl04_Matrix.Matrix;
			matrix5.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0), num), new System.Windows.Media.Media3D.Point3D(26.499, 18.231, 0.0));
			footl04_Matrix.Matrix = matrix5;
			// Reapplies ankle, leg, thigh and top, the exact reverse of the unwinding above. The
			// outermost joint therefore ends up appended last.
			RotateAnkelLeft(p5);
			RotateLegLeft(p4);
			RotateThighLeft(p3);
			RotateBottomLeft(p2);
			// Stored last, after the whole chain has been rebuilt around the new foot pose.
			LastSlider[4] = p;
		}
		/// <summary>
		/// Turns the whole right-side group about Z through (-26.501, 198.231, 0.0). The group
		/// includes the bottom, thigh, knee, leg, tire, ankle and foot parts.
		/// </summary>
		private void RotateBottomRight(double p)
		{
			// LastSlider[5] holds this joint's last angle. The change is old minus new, as on the
			// left side.
			double num = LastSlider[5] - p;
			if (num == 0.0)
			{
				return;
			}
			// No other joint is zeroed first. This method relies on its fixed centre being right
			// whatever pose the listed right-side parts already have.
			System.Windows.Media.Media3D.Matrix3D matrix = bottomr00_Matrix.Matrix;
			// Same copy, rotate and assign step as the left side. Each of the nineteen parts gets
			// the identical axis and centre, so the group turns rigidly.
			matrix.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0), num), new System.Windows.Media.Media3D.Point3D(-26.501, 198.231, 0.0));
			bottomr00_Matrix.Matrix = matrix;
			System.Windows.Media.Media3D.Matrix3D matrix2 = bottomr01_Matrix.Matrix;
			matrix2.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0), num), new System.Windows.Media.Media3D.Point3D(-26.501, 198.231, 0.0));
			bottomr01_Matrix.Matrix = matrix2;
			System.Windows.Media.Media3D.Matrix3D matrix3 = thighr00_Matrix.Matrix;
			matrix3.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0), num), new System.Windows.Media.Media3D.Point3D(-26.501, 198.231, 0.0));
			thighr00_Matrix.Matrix = matrix3;
			System.Windows.Media.Media3D.Matrix3D matrix4 = thighr01_Matrix.Matrix;
			matrix4.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0), num), new System.Windows.Media.Media3D.Point3D(-26.501, 198.231, 0.0));
			thighr01_Matrix.Matrix = matrix4;
			System.Windows.Media.Media3D.Matrix3D matrix5 = kneer00_Matrix.Matrix;
			matrix5.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0), num), new System.Windows.Media.Media3D.Point3D(-26.501, 198.231, 0.0));
			kneer00_Matrix.Matrix = matrix5;
			System.Windows.Media.Media3D.Matrix3D matrix6 = legr00_Matrix.Matrix;
			matrix6.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0), num), new System.Windows.Media.Media3D.Point3D(-26.501, 198.231, 0.0));
			legr00_Matrix.Matrix = matrix6;
			System.Windows.Media.Media3D.Matrix3D matrix7 = legr01_Matrix.Matrix;
			matrix7.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0), num), new System.Windows.Media.Media3D.Point3D(-26.501, 198.231, 0.0));
			legr01_Matrix.Matrix = matrix7;
			System.Windows.Media.Media3D.Matrix3D matrix8 = legr02_Matrix.Matrix;
			matrix8.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0), num), new System.Windows.Media.Media3D.Point3D(-26.501, 198.231, 0.0));
			legr02_Matrix.Matrix = matrix8;
			System.Windows.Media.Media3D.Matrix3D matrix9 = legr03_Matrix.Matrix;
			matrix9.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0), num), new System.Windows.Media.Media3D.Point3D(-26.501, 198.231, 0.0));
			legr03_Matrix.Matrix = matrix9;
			System.Windows.Media.Media3D.Matrix3D matrix10 = legr04_Matrix.Matrix;
			matrix10.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0), num), new System.Windows.Media.Media3D.Point3D(-26.501, 198.231, 0.0));
			legr04_Matrix.Matrix = matrix10;
			System.Windows.Media.Media3D.Matrix3D matrix11 = tirer00_Matrix.Matrix;
			matrix11.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0), num), new System.Windows.Media.Media3D.Point3D(-26.501, 198.231, 0.0));
			tirer00_Matrix.Matrix = matrix11;
			System.Windows.Media.Media3D.Matrix3D matrix12 = tirer01_Matrix.Matrix;
			matrix12.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0), num), new System.Windows.Media.Media3D.Point3D(-26.501, 198.231, 0.0));
			tirer01_Matrix.Matrix = matrix12;
			System.Windows.Media.Media3D.Matrix3D matrix13 = ankelr00_Matrix.Matrix;
			matrix13.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0), num), new System.Windows.Media.Media3D.Point3D(-26.501, 198.231, 0.0));
			ankelr00_Matrix.Matrix = matrix13;
			System.Windows.Media.Media3D.Matrix3D matrix14 = ankelr01_Matrix.Matrix;
			matrix14.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0), num), new System.Windows.Media.Media3D.Point3D(-26.501, 198.231, 0.0));
			ankelr01_Matrix.Matrix = matrix14;
			System.Windows.Media.Media3D.Matrix3D matrix15 = footr00_Matrix.Matrix;
			matrix15.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0), num), new System.Windows.Media.Media3D.Point3D(-26.501, 198.231, 0.0));
			footr00_Matrix.Matrix = matrix15;
			System.Windows.Media.Media3D.Matrix3D matrix16 = footr01_Matrix.Matrix;
			matrix16.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0), num), new System.Windows.Media.Media3D.Point3D(-26.501, 198.231, 0.0));
			footr01_Matrix.Matrix = matrix16;
			System.Windows.Media.Media3D.Matrix3D matrix17 = footr02_Matrix.Matrix;
			matrix17.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0), num), new System.Windows.Media.Media3D.Point3D(-26.501, 198.231, 0.0));
			footr02_Matrix.Matrix = matrix17;
			System.Windows.Media.Media3D.Matrix3D matrix18 = footr03_Matrix.Matrix;
			matrix18.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0), num), new System.Windows.Media.Media3D.Point3D(-26.501, 198.231, 0.0));
			footr03_Matrix.Matrix = matrix18;
			System.Windows.Media.Media3D.Matrix3D matrix19 = footr04_Matrix.Matrix;
			matrix19.RotateAt(new System.Windows.Media.Media3D.Quaternion(new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0), num), new System.Windows.Media.Media3D.Point3D(-26.501, 198.231, 0.0));
			footr04_Matrix.Matrix = matrix19;
			// Saved after all nineteen parts are updated, so the next change is measured from p.
			LastSlider[5] = p;
		}
	}
}
