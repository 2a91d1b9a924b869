/*
 * Turns slider moves into servo position bytes, 3D model rotations and on-screen labels, drives
 * camera dragging and part selection from the mouse, and sends the final pose over a HID stream.
 * Most slider handlers first rotate the model by the slider's offset from the matching
 * Proof_Positions entry (when Is_Need_Change_Model is set), then store the byte in
 * Adaptor_Positions two slots higher and raise Is_To_Write. Clicking Agreed builds a 26-byte
 * packet from all 24 sliders; backgroundworker1 writes it, and if that succeeds backgroundworker2
 * waits briefly and its completion closes the window. Rotation helpers such as RotateBottomLeft
 * apply only the change since their previous call, which they remember in LastSlider.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Markup;
using System.Windows.Media.Media3D;
using System.ComponentModel;
using HidSharp;

// Type: PrimalJeepPositionEditWindow
namespace WPFPriviRel
{
    public partial class PrimalJeepPositionEditWindow : Window
    {
        /// <summary>
        /// The model turns by slider value minus Proof_Positions[14]: with a proof of 90 and the
        /// slider at 100, RotateShoulderRight gets +10. The next two handlers subtract the other
        /// way, so the same numbers there would pass -10.
        /// </summary>
        void RightBackArmRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
            {
                RotateShoulderRight((BackArmRightSlider.Value - Proof_Positions[14]));
            }
            // The value is truncated, not rounded: 97.6 shows as 97. The (byte) casts below
            // truncate the same way, so the label and the stored byte agree.
            int num = (int)BackArmRightSlider.Value;
            if (Is_Initializing)
            {
                Select_Organ("Shoulder_Right");
            }
            // The Adaptor_Positions slot is the Proof_Positions index plus 2. This matches the
            // packet in Agreed_Clicked, where byte 16 also carries BackArmRightSlider after the
            // two header bytes.
            Adaptor_Positions[16] = (byte)BackArmRightSlider.Value;
            Is_To_Write = true;
            if (Num_Label_RightUpperArm != null)
            {
                Num_Label_RightUpperArm.Text = num.ToString();
            }
            // Is_Move_Model lets ModelView_MouseWheel call MoveModel. MovingModel records the part
            // this slider touched last.
            Is_Move_Model = true;
            MovingModel = "ShoulderRight";
        }

        void RightHandRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
            {
                // The sign is reversed from the shoulder: proof minus value. A slider raised above
                // its proof position turns the model negatively.
                RotateArmRight(Proof_Positions[15] - RightHandSlider.Value);
            }
            int num = (int)RightHandSlider.Value;
            if (Is_Initializing)
            {
                Select_Organ("Arm_Right");
            }
            Adaptor_Positions[17] = (byte)RightHandSlider.Value;
            Is_To_Write = true;
            if (Num_Label_RightHand != null)
            {
                Num_Label_RightHand.Text = num.ToString();
            }
            Is_Move_Model = true;
            MovingModel = "ArmRight";
        }

        void HeadRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
            {
                // HeadSlider drives the right elbow of the model (Elbow_Right and
                // RotateElbowRight) and fills packet byte 18.
                RotateElbowRight(Proof_Positions[16] - HeadSlider.Value);
            }
            int num = (int)HeadSlider.Value;
            if (Is_Initializing)
            {
                Select_Organ("Elbow_Right");
            }
            Adaptor_Positions[18] = (byte)num;
            if (Num_Label_Head != null)
            {
                Num_Label_Head.Text = num.ToString();
            }
            Is_To_Write = true;
            Is_Move_Model = true;
            MovingModel = "ElbowRight";
        }

        void Extra_Adaptor_Slider17_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            int num;
            if (Is_Need_Change_Model)
            {
                // The hand offset is scaled by 1.2 before rotating: a slider 10 above
                // Proof_Positions[17] turns the model 12.
                RotateHandRight((Extra_Adaptor_Slider17.Value - Proof_Positions[17]) * 1.2);
            }
            num = (int)Extra_Adaptor_Slider17.Value;
            if (Is_Initializing)
            {
                Select_Organ("Hand_Right");
            }
            Adaptor_Positions[19] = (byte)num;
            if (Num_Label_Extra_Adaptor17 != null)
            {
                Num_Label_Extra_Adaptor17.Text = num.ToString();
            }
            Is_To_Write = true;
            Is_Move_Model = true;
            MovingModel = "HandRight";
        }

        void Extra_Adaptor_Slider18_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            int num;
            if (Is_Need_Change_Model)
            {
                // Proof minus value again, as for the right arm, so raising the slider turns
                // Chest00 negatively.
                RotateChest00(Proof_Positions[18] - Extra_Adaptor_Slider18.Value);
            }
            num = (int)Extra_Adaptor_Slider18.Value;
            if (Is_Initializing)
            {
                Select_Organ("Chest00");
            }
            Adaptor_Positions[20] = (byte)num;
            if (Num_Label_Extra_Adaptor18 != null)
            {
                Num_Label_Extra_Adaptor18.Text = num.ToString();
            }
            Is_To_Write = true;
            Is_Move_Model = true;
            MovingModel = "Chest00";
        }

        void Extra_Adaptor_Slider19_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
            {
                RotateChest01((Extra_Adaptor_Slider19.Value - Proof_Positions[19]));
                // ServoChest receives the distance below the proof position divided by four,
                // clamped to 0..12. With proof 120: slider 100 gives 20/4 = 5; slider 99 gives
                // 5.25 because the division is on doubles; slider 60 gives 60, which is over 48,
                // so 12; slider 130 is above the proof, so 0.
                if ((Proof_Positions[19] - Extra_Adaptor_Slider19.Value) >= 0d)
                {
                    if ((Proof_Positions[19] - Extra_Adaptor_Slider19.Value) <= 48d)
                    {
                        ServoChest(((Proof_Positions[19] - Extra_Adaptor_Slider19.Value) / 4));
                    }
                    else if ((Proof_Positions[19] - Extra_Adaptor_Slider19.Value) > 48d)
                    {
                        ServoChest(12);
                    }
                }
                else
                {
                    ServoChest(0);
                }
            }
            if (Is_Initializing)
            {
                Select_Organ("Chest01");
            }
            // This label is written without the null check the earlier handlers use, so it is
            // expected to exist whenever this handler fires.
            Num_Label_Extra_Adaptor19.Text = ((int)Extra_Adaptor_Slider19.Value).ToString();
            Adaptor_Positions[21] = (byte)Extra_Adaptor_Slider19.Value;
            Is_To_Write = true;
            Is_Move_Model = true;
            MovingModel = "Chest01";
        }

        void Extra_Adaptor_Slider20_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Like the other handlers, this selects the organ only while Is_Initializing is true.
            // It turns nothing on the model.
            if (Is_Initializing)
            {
                Select_Organ("Tire_Left");
            }
            Num_Label_Extra_Adaptor20.Text = ((int)Extra_Adaptor_Slider20.Value).ToString();
            // Tire_Left has no model rotation.
            Adaptor_Positions[22] = (byte)Extra_Adaptor_Slider20.Value;
            Is_To_Write = true;
            Is_Move_Model = true;
            MovingModel = "TireLeft";
        }

        void Extra_Adaptor_Slider21_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Initializing)
            {
                Select_Organ("Tire_Right");
            }
            // To move the highlight, the previously highlighted label takes this label's current
            // foreground, read before it turns DarkRed, so that colour is treated as the normal
            // one. When the same label is hit again the check skips the copy, so DarkRed is never
            // handed back to itself.
            if ((Last_Block != null) && (Last_Block != Extra_Adaptor21))
            {
                Last_Block.Foreground = Extra_Adaptor21.Foreground;
            }
            Extra_Adaptor21.Foreground = Brushes.DarkRed;
            Last_Block = Extra_Adaptor21;
            Num_Label_Extra_Adaptor21.Text = ((int)Extra_Adaptor_Slider21.Value).ToString();
            Adaptor_Positions[23] = (byte)Extra_Adaptor_Slider21.Value;
            Is_To_Write = true;
            // Unlike the handlers above, this sets MovingModel but leaves Is_Move_Model as it was.
            MovingModel = "TireRight";
        }

        /// <summary>
        /// Sliders 22 and 23 only move the highlight, update the label and fill packet bytes 24 and
        /// 25. They select no organ and change no model flags.
        /// </summary>
        void Extra_Adaptor_Slider22_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if ((Last_Block != null) && (Last_Block != Extra_Adaptor22))
            {
                Last_Block.Foreground = Extra_Adaptor22.Foreground;
            }
            Extra_Adaptor22.Foreground = Brushes.DarkRed;
            Last_Block = Extra_Adaptor22;
            Num_Label_Extra_Adaptor22.Text = ((int)Extra_Adaptor_Slider22.Value).ToString();
            Adaptor_Positions[24] = (byte)Extra_Adaptor_Slider22.Value;
            Is_To_Write = true;
        }

        void Extra_Adaptor_Slider23_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if ((Last_Block != null) && (Last_Block != Extra_Adaptor23))
            {
                Last_Block.Foreground = Extra_Adaptor23.Foreground;
            }
            Extra_Adaptor23.Foreground = Brushes.DarkRed;
            Last_Block = Extra_Adaptor23;
            Num_Label_Extra_Adaptor23.Text = ((int)Extra_Adaptor_Slider23.Value).ToString();
            Adaptor_Positions[25] = (byte)Extra_Adaptor_Slider23.Value;
            Is_To_Write = true;
        }

        void Viewport_MouseRightButtonDown_handler(object sender, MouseButtonEventArgs e)
        {
            // Marking the event handled keeps the right press from bubbling on to the grid and
            // window handlers.
            e.Handled = true;
            Is_Move_Camera = true;
            Cursor = Cursors.SizeAll;
            // The position is taken relative to the window, the same reference
            // Gird_MouseMoveEventHandler uses. This lets MoveCamera compare the two positions.
            LastCursorPosition = Mouse.GetPosition(this);
        }

        void Viewport_MouseLeftButtonDown_handler(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            // This point is in ModelView coordinates because the hit test runs on ModelView, not
            // on the window.
            Point MousePosition = Mouse.GetPosition(ModelView);
            // Before the new hit test, the last picked material gets its saved brush back, which
            // removes the previous pick's look. HitTestDown is then called for the visuals under
            // the point.
            LastMat.Brush = LastBrush;
            VisualTreeHelper.HitTest(ModelView, null, new HitTestResultCallback(HitTestDown), new PointHitTestParameters(MousePosition));
        }

        void Viewport_MouseLeftButtonUp_handler(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Three handlers (viewport, grid and window) can end a camera drag. Each checks
        /// Is_Move_Camera, so whichever sees the release first resets the cursor and flag, and the
        /// others do nothing.
        /// </summary>
        void Viewport_MouseRightButtonUp_handler(object sender, MouseButtonEventArgs e)
        {
            if (Is_Move_Camera)
            {
                e.Handled = true;
                Is_Move_Camera = false;
                Cursor = Cursors.Arrow;
            }
        }

        void Gird_MouseMoveEventHandler(object sender, MouseEventArgs e)
        {
            e.Handled = true;
            // Mouse moves without a right-button drag are swallowed here and have no effect.
            Point MousePosition = Mouse.GetPosition(this);
            if (Is_Move_Camera)
            {
                MoveCamera(MousePosition);
            }
        }

        void Grid_MouseRightButtonUpHandler(object sender, MouseButtonEventArgs e)
        {
            if (Is_Move_Camera)
            {
                Is_Move_Camera = false;
                Cursor = Cursors.Arrow;
                e.Handled = true;
            }
        }

        void MainWindow_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Is_Move_Camera)
            {
                e.Handled = true;
                Is_Move_Camera = false;
                Cursor = Cursors.Arrow;
            }
        }

        void MainWindow_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            // Any left release over the window sets Is_Move_Model again, re-enabling wheel moves
            // even when no slider was touched.
            Is_Move_Model = true;
        }

        void Agreed_Clicked(object sender, RoutedEventArgs e)
        {
            Is_Conntinue = false;
            // Packet header: byte 0 is 26 and byte 1 is 4. Slider positions follow in bytes 2 to
            // 25, in the same order as the Adaptor_Positions slots the slider handlers fill.
            OutputData[0] = 26;
            OutputData[1] = 4;
            OutputData[2] = (byte)LeftThighSlider.Value;
            OutputData[3] = (byte)LeftLegSlider.Value;
            OutputData[4] = (byte)LeftAnkleSlider.Value;
            OutputData[5] = (byte)RightThighSlider.Value;
            OutputData[6] = (byte)RightLegSlider.Value;
            OutputData[7] = (byte)RightAnkleSlider.Value;
            OutputData[8] = (byte)LeftArmSlider.Value;
            OutputData[9] = (byte)RightArmSlider.Value;
            OutputData[10] = (byte)LeftBottomSlider.Value;
            OutputData[11] = (byte)LeftFootSlider.Value;
            OutputData[12] = (byte)RightBottomSlider.Value;
            OutputData[13] = (byte)RightFootSlider.Value;
            OutputData[14] = (byte)BackArmLeftSlider.Value;
            OutputData[15] = (byte)LeftHandSlider.Value;
            OutputData[16] = (byte)BackArmRightSlider.Value;
            OutputData[17] = (byte)RightHandSlider.Value;
            OutputData[18] = (byte)HeadSlider.Value;
            OutputData[19] = (byte)Extra_Adaptor_Slider17.Value;
            OutputData[20] = (byte)Extra_Adaptor_Slider18.Value;
            OutputData[21] = (byte)Extra_Adaptor_Slider19.Value;
            OutputData[22] = (byte)Extra_Adaptor_Slider20.Value;
            OutputData[23] = (byte)Extra_Adaptor_Slider21.Value;
            OutputData[24] = (byte)Extra_Adaptor_Slider22.Value;
            OutputData[25] = (byte)Extra_Adaptor_Slider23.Value;

            // Downloaded_Primal_Positions[0..23] receives OutputData[2..25], which are the
            // positions without the two header bytes.
            for (int i = 0; i < 24; i++)
            {
                Downloaded_Primal_Positions[i] = OutputData[i + 2];
            }
            // The window is disabled until the send finishes; backgroundworker1 completing without
            // an error starts backgroundworker2, whose completion closes the window. Calling
            // RunWorkerAsync again while the worker is busy throws, and the disabled window keeps
            // that from happening.
            backgroundworker1.RunWorkerAsync();
            // The title shows a waiting message while the send runs.
            TitleText.Text = "下载中，请稍候";
            // Disabling the whole window blocks Agreed, Cancel and every slider until
            // backgroundworker1_RunWorkerCompleted either re-enables it or starts the closing
            // step.
            IsEnabled = false;
        }

        void backgroundworker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // Only the first 26 bytes of the 32-byte buffer go out: byte 0 is 26, byte 1 is 4,
            // bytes 2 to 25 are the 24 slider positions. The packet is built on the UI thread
            // before the worker starts, so this thread only reads it.
            byte[] indata = UsbDataTransfer.DataToUSB(OutputData.Take(26).ToArray());
            // An exception thrown by the write ends DoWork. BackgroundWorker then reports it
            // through e.Error in backgroundworker1_RunWorkerCompleted instead of crashing the
            // thread.
            iStream.Write(indata);
            // A 50 ms pause after the write, before completion is reported.
            Thread.Sleep(50);
        }

        void backgroundworker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // BackgroundWorker raises RunWorkerCompleted on the thread that started it. Because
            // that is the UI thread here, Close can be called directly.
            Close();
        }

        void backgroundworker2_DoWork(object sender, DoWorkEventArgs e)
        {
            // The second worker only adds a 50 ms delay between a successful send and closing the
            // window.
            Thread.Sleep(50);
        }

        void Cancel_Clicked(object sender, RoutedEventArgs e)
        {
            // Is_Window_Canceled is set only on this path. A window closed after a successful send
            // leaves it untouched, which tells the two outcomes apart.
            Is_Conntinue = false;
            Is_Window_Canceled = true;
            Close();
        }

        void PositionEditWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing by the title bar stops the workers as Cancel does.
            Is_Conntinue = false;
        }

        private void ModelView_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Is_Move_Model)
            {
                int Move_distance = e.Delta;
                // Integer division by the standard 120-per-notch delta: one notch up gives 1, two
                // notches down give -2, and a partial delta under 120 gives 0, so no move.
                MoveModel((Move_distance / 120));
            }
        }

        private void ResetCamera_Click(object sender, RoutedEventArgs e)
        {
            // The camera is placed 535 units out on +Z, looking back along -Z. The as-cast expects
            // ModelView.Camera to be a PerspectiveCamera.
            PerspectiveCamera camera = ModelView.Camera as PerspectiveCamera;
            camera.Position = new Point3D(0, 0, 535);
            camera.LookDirection = new Vector3D(0, 0, -1);
        }

        /// <summary>
        /// Performs the same camera reset as ResetCamera_Click, but for a mouse-button source
        /// instead of a Click.
        /// </summary>
        private void Reset_Clicked(object sender, MouseButtonEventArgs e)
        {
            PerspectiveCamera camera = ModelView.Camera as PerspectiveCamera;
            camera.Position = new Point3D(0, 0, 535);
            camera.LookDirection = new Vector3D(0, 0, -1);
        }

        private void backgroundworker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On a failed write the window is re-enabled and stays open with its edits, and
            // backgroundworker2 is not started.
            if (e.Error != null)
            {
                IsEnabled = true;
                MessageBox.Show(e.Error.Message);
                return;
            }
            // Only a clean write reaches the delayed close.
            backgroundworker2.RunWorkerAsync();
        }

        /// <summary>
        /// Each label click selects the same organ name the matching slider handler passes. For
        /// example, the RightUpperArm label and BackArmRightSlider both select Shoulder_Right, and
        /// the Head label selects Elbow_Right like HeadSlider. Unlike the slider handlers, these
        /// select regardless of Is_Initializing.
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

        void RotateBottomLeft(double p)
        {
            // Only the change since the last call is applied, because each part's matrix already
            // holds the earlier rotations. If LastSlider[0] is 10 and p is 25, delta_p is -15 and
            // the leg turns -15 degrees.
            double delta_p = LastSlider[0] - p;
            // With no change there is nothing to rotate, and LastSlider[0] stays as it was.
            if (delta_p == 0) return;

            Matrix3D temp;

            temp = bottoml00_Matrix.Matrix;
            // The Quaternion angle is in degrees about the Z axis. RotateAt appends this rotation
            // about the shared pivot to each part's existing matrix, so all the left-leg and tire
            // pieces swing together as one rigid chain.
            temp.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta_p), new Point3D(26.499, 198.231, 0));
            bottoml00_Matrix.Matrix = temp;

            temp = bottoml01_Matrix.Matrix;
            temp.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta_p), new Point3D(26.499, 198.231, 0));
            bottoml01_Matrix.Matrix = temp;

            temp = thighl00_Matrix.Matrix;
            temp.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta_p), new Point3D(26.499, 198.231, 0));
            thighl00_Matrix.Matrix = temp;

            temp = thighl01_Matrix.Matrix;
            temp.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta_p), new Point3D(26.499, 198.231, 0));
            thighl01_Matrix.Matrix = temp;

            temp = kneel00_Matrix.Matrix;
            temp.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta_p), new Point3D(26.499, 198.231, 0));
            kneel00_Matrix.Matrix = temp;

            temp = legl00_Matrix.Matrix;
            temp.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta_p), new Point3D(26.499, 198.231, 0));
            legl00_Matrix.Matrix = temp;

            temp = legl01_Matrix.Matrix;
            temp.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta_p), new Point3D(26.499, 198.231, 0));
            legl01_Matrix.Matrix = temp;

            temp = legl02_Matrix.Matrix;
            temp.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta_p), new Point3D(26.499, 198.231, 0));
            legl02_Matrix.Matrix = temp;

            temp = legl03_Matrix.Matrix;
            temp.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta_p), new Point3D(26.499, 198.231, 0));
            legl03_Matrix.Matrix = temp;

            temp = legl04_Matrix.Matrix;
            temp.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta_p), new Point3D(26.499, 198.231, 0));
            legl04_Matrix.Matrix = temp;

            temp = tirel00_Matrix.Matrix;
            temp.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta_p), new Point3D(26.499, 198.231, 0));
            tirel00_Matrix.Matrix = temp;

            temp = tirel01_Matrix.Matrix;
            temp.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta_p), new Point3D(26.499, 198.231, 0));
            tirel01_Matrix.Matrix = temp;

            temp = ankell00_Matrix.Matrix;
            temp.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta_p), new Point3D(26.499, 198.231, 0));
            ankell00_Matrix.Matrix = temp;

            temp = ankell01_Matrix.Matrix;
            temp.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta_p), new Point3D(26.499, 198.231, 0));
            ankell01_Matrix.Matrix = temp;

            temp = footl00_Matrix.Matrix;
            temp.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta_p), new Point3D(26.499, 198.231, 0));
            footl00_Matrix.Matrix = temp;

            temp = footl01_Matrix.Matrix;
            temp.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta_p), new Point3D(26.499, 198.231, 0));
            footl01_Matrix.Matrix = temp;

            temp = footl02_Matrix.Matrix;
            temp.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta_p), new Point3D(26.499, 198.231, 0));
            footl02_Matrix.Matrix = temp;

            temp = footl03_Matrix.Matrix;
            temp.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta_p), new Point3D(26.499, 198.231, 0));
            footl03_Matrix.Matrix = temp;

            temp = footl04_Matrix.Matrix;
            temp.RotateAt(new Quaternion(new Vector3D(0, 0, 1), delta_p), new Point3D(26.499, 198.231, 0));
            footl04_Matrix.Matrix = temp;

            // Storing p makes the next call rotate only by its difference from this value;
            // skipping it would reapply the whole offset every time.
            LastSlider[0] = p;
        }
    }

}
