/*用于调整机器人初始位置的各个角度的窗口。
 * 
 * 事件处理函数组中定义了当用户点击关节标签，或者用户拖动游标时，窗口会选中相应关节，更新数值标签并改变模型。
 * 
 * Agreed_Clicked中是当用户点击确认后，开始写入数据，同时如果当前步模式为“步行”则传递15作为数据包的电机转速信息。
 * 
 * backgroundWork的事件函数负责数据的写入，写入完成后关闭窗口。
 * 
 * RcomChecked根据展开模式重设各关节角度。
 * 
 * Reset_Clicked是重置3D显示区的相机位置与方向。
 */

using HidSharp;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using System.ComponentModel;
using System.Threading;

namespace WPFPriviRel
{
    /// <summary>
    /// PrimalPositionEditWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PrimalPositionEditWindow : Window
    {
        /// <summary>
        /// Keeps a set of joint sliders, a 3D robot model, a byte buffer of joint angles and a USB
        /// write in step with each other while the user edits starting angles. Each slider handler
        /// turns the 3D part by its offset from the Proof_Positions reference, stores the truncated
        /// value in Adaptor_Positions at the slider's reference index plus 2, and updates the
        /// number label. Mouse handlers share Is_Move_Camera and Is_Move_Model to rotate the camera
        /// or move the model. Agreed_Clicked packs 26 bytes into OutputData, then backgroundworker1
        /// writes them, backgroundworker2 runs after it, and its completion closes the window.
        /// </summary>
        private void LeftArmRotated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The model is turned only while Is_Need_Change_Model is set. The angle is the
            // reference minus the slider value, so a slider at its reference leaves the part
            // unturned and moving it up turns the part the negative way.
            if (Is_Need_Change_Model)
                RotateThighRight(Proof_Positions[6] - LeftArmSlider.Value);
            // The cast truncates toward zero, so 37.8 becomes 37 in both the stored byte and the
            // label.
            int Int_LeftArm = (int)LeftArmSlider.Value;

            if (Is_Initializing)
            {
                Select_Organ("Thigh_Right");
            }
            // Adaptor_Positions index is the reference index plus 2 (6 becomes 8), the same layout
            // Agreed_Clicked uses for OutputData, where bytes 0 and 1 are the header.
            Adaptor_Positions[8] = (byte)Int_LeftArm;
            // Is_To_Write marks that an angle has changed since the last write.
            Is_To_Write = true;
            // The label can still be null when the slider raises ValueChanged during XAML loading,
            // before the named label is created.
            if (Num_Label_LeftShoulder != null)
                Num_Label_LeftShoulder.Text = Int_LeftArm.ToString();
            // Lets later mouse-wheel input move the model, and MovingModel names the part that was
            // last adjusted.
            Is_Move_Model = true;
            MovingModel = "ThighRight";
        }

        private void RightArmRotated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
            {
                // The leg turns by the reference minus the value, as in the other handlers, but
                // the knee follows the opposite difference, value minus reference, mapped
                // piecewise below.
                RotateLegRight(Proof_Positions[7] - RightArmSlider.Value);
                // Clamps the knee angle: a difference d from 0 to 60 gives d times 1.5 (d = 40
                // gives 60, d = 60 gives 90), below 0 gives 0 and above 60 gives 90, so the knee
                // angle always stays between 0 and 90.
                if (RightArmSlider.Value - Proof_Positions[7] >= 0 && RightArmSlider.Value - Proof_Positions[7] <= 60)
                {
                    RotateKneeRight((RightArmSlider.Value - Proof_Positions[7]) * 1.5);
                }
                else if(RightArmSlider.Value - Proof_Positions[7] < 0)
                {
                    RotateKneeRight(0);
                }
                else if(RightArmSlider.Value - Proof_Positions[7] > 60)
                {
                    RotateKneeRight(90);
                }
            }
               
            if (Is_Initializing)
            {
                Select_Organ("Leg_Right");
            }
            int Int_RightArm = (int)RightArmSlider.Value;
            // Casts the double straight to byte rather than reusing the int, which truncates the
            // same way for in-range values.
            Adaptor_Positions[9] = (byte)RightArmSlider.Value;
            Is_To_Write = true;
            if (Num_Label_RightShoulder != null)
                Num_Label_RightShoulder.Text = Int_RightArm.ToString();
            Is_Move_Model = true;
            MovingModel = "LegRight";
        }

        private void LeftBottomRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
                RotateAnkelRight(Proof_Positions[8] - LeftBottomSlider.Value);
            int Int_LeftBottom = (int)LeftBottomSlider.Value;

            if (Is_Initializing)
            {
                Select_Organ("Ankel_Right");
            }
            Adaptor_Positions[10] = (byte)Int_LeftBottom;
            Is_To_Write = true;
            if (Num_Label_LeftButtom != null)
                Num_Label_LeftButtom.Text = Int_LeftBottom.ToString();
            Is_Move_Model = true;
            MovingModel = "AnkelRight";
        }

        private void LeftFootRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
                    RotateFootRight(Proof_Positions[9] - LeftFootSlider.Value);
            int Int_LeftFoot = (int)LeftFootSlider.Value;
            if (Is_Initializing)
            {
                Select_Organ("Foot_Right");
            }
            Adaptor_Positions[11] = (byte)Int_LeftFoot;
            Is_To_Write = true;
            if (Num_Label_LeftFoot != null)
                Num_Label_LeftFoot.Text = Int_LeftFoot.ToString();
            Is_Move_Model = true;
            MovingModel = "FootRight";
        }

        private void RightBottomRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
                RotateShoulderLeft(Proof_Positions[10] - RightBottomSlider.Value);
            int Int_RightBottom = (int)RightBottomSlider.Value;
            if (Is_Initializing)
            {
                Select_Organ("Shoulder_Left");
            }
            Adaptor_Positions[12] = (byte)Int_RightBottom;
            Is_To_Write = true;
            if (Num_Label_RightButtom != null)
                Num_Label_RightButtom.Text = Int_RightBottom.ToString();
            Is_Move_Model = true;
            MovingModel = "ShoulderLeft";
        }

        private void RightFootRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
                RotateArmLeft(Proof_Positions[11] - RightFootSlider.Value - 20);
            int Int_RightFoot = (int)RightFootSlider.Value;
            if (Is_Initializing)
            {
                Select_Organ("Arm_Left");
            }
            Adaptor_Positions[13] = (byte)Int_RightFoot;
            Is_To_Write = true;
            if (Num_Label_RightFoot != null)
                Num_Label_RightFoot.Text = Int_RightFoot.ToString();
            Is_Move_Model = true;
            MovingModel = "ArmLeft";
        }

        private void LeftBackArmRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The sign here is value minus reference, the opposite of most handlers, so raising
            // this slider turns the left elbow the positive way.
            if (Is_Need_Change_Model)
                RotateElbowLeft(BackArmLeftSlider.Value - Proof_Positions[12]);
            int Int_BackArmLeft = (int)BackArmLeftSlider.Value;
            if (Is_Initializing)
            {
                Select_Organ("Elbow_Left");
            }
            Adaptor_Positions[14] = (byte)Int_BackArmLeft;
            Is_To_Write = true;
            if (Num_Label_LeftUpperArm != null)
                Num_Label_LeftUpperArm.Text = Int_BackArmLeft.ToString();
            Is_Move_Model = true;
            MovingModel = "ElbowLeft";
        }

        private void LeftHandRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The difference is scaled by 1.2, so a 10-step slider change turns the left hand by
            // 12.
            if (Is_Need_Change_Model)
                RotateHandLeft((Proof_Positions[13] - LeftHandSlider.Value) * 1.2);
            int Int_LeftHand = (int)LeftHandSlider.Value;

            if (Is_Initializing)
            {
                Select_Organ("Hand_Left");
            }
            Adaptor_Positions[15] = (byte)Int_LeftHand;
            Is_To_Write = true;
            if (Num_Label_LeftHand != null)
                Num_Label_LeftHand.Text = Int_LeftHand.ToString();
            Is_Move_Model = true;
            MovingModel = "HandLeft";
        }

        private void RightBackArmRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
                RotateShoulderRight(BackArmRightSlider.Value - Proof_Positions[14]);
            int Int_BackArmRight = (int)BackArmRightSlider.Value;
            if (Is_Initializing)
            {
                Select_Organ("Shoulder_Right");
            }
            Adaptor_Positions[16] = (byte)BackArmRightSlider.Value;
            Is_To_Write = true;
            if (Num_Label_RightUpperArm != null)
                Num_Label_RightUpperArm.Text = Int_BackArmRight.ToString();
            Is_Move_Model = true;
            MovingModel = "ShoulderRight";
        }

        private void RightHandRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
                RotateArmRight(Proof_Positions[15] - RightHandSlider.Value + 20);
            int Int_RightHand = (int)RightHandSlider.Value;

            if (Is_Initializing)
            {
                Select_Organ("Arm_Right");
            }
            Adaptor_Positions[17] = (byte)RightHandSlider.Value;
            Is_To_Write = true;
            if (Num_Label_RightHand != null)
                Num_Label_RightHand.Text = Int_RightHand.ToString();
            Is_Move_Model = true;
            MovingModel = "ArmRight";
        }

        /// <summary>
        /// 与旧版头部对应。
        /// </summary>
        private void HeadRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
                RotateElbowRight(Proof_Positions[16] - HeadSlider.Value);
            int Int_Head = (int)HeadSlider.Value;
            if (Is_Initializing)
            {
                Select_Organ("Elbow_Right");
            }
            Adaptor_Positions[18] = (byte)Int_Head;
            if (Num_Label_Head != null)
                Num_Label_Head.Text = Int_Head.ToString();
            Is_To_Write = true;
            Is_Move_Model = true;
            MovingModel = "ElbowRight";
        }

        private void Extra_Adaptor_Slider17_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
                RotateHandRight((Extra_Adaptor_Slider17.Value - Proof_Positions[17]) * 1.2);
            int Int_Extra17 = (int)Extra_Adaptor_Slider17.Value;
            if (Is_Initializing)
            {
                Select_Organ("Hand_Right");
            }
            Adaptor_Positions[19] = (byte)Int_Extra17;
            if (Num_Label_Extra_Adaptor17 != null)
                Num_Label_Extra_Adaptor17.Text = Int_Extra17.ToString();
            Is_To_Write = true;
            Is_Move_Model = true;
            MovingModel = "HandRight";
        }

        private void Extra_Adaptor_Slider18_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            int Int_Extra18 = (int)Extra_Adaptor_Slider18.Value;
            // The label value is computed before the model turns, but the order has no effect
            // because neither step reads the other.
            if (Is_Need_Change_Model)
                RotateChest00(Proof_Positions[18] - Extra_Adaptor_Slider18.Value);

            if (Is_Initializing)
            {
                Select_Organ("Chest00");
            }
            Adaptor_Positions[20] = (byte)Int_Extra18;
            if (Num_Label_Extra_Adaptor18 != null)
                Num_Label_Extra_Adaptor18.Text = Int_Extra18.ToString();
            Is_To_Write = true;
            Is_Move_Model = true;
            MovingModel = "Chest00";
        }

        private void Extra_Adaptor_Slider19_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Change_Model)
            {
                // Chest01 turns by value minus reference, while the servo below follows the
                // opposite difference, reference minus value.
                RotateChest01(Extra_Adaptor_Slider19.Value - Proof_Positions[19]);
                // Clamps the servo: a difference d from 0 to 48 gives d / 4 (d = 20 gives 5, d =
                // 48 gives 12), a negative d gives 0 and d above 48 gives 12, so the servo value
                // stays between 0 and 12.
                if (Proof_Positions[19] - Extra_Adaptor_Slider19.Value >= 0 && Proof_Positions[19] - Extra_Adaptor_Slider19.Value <= 48)
                {
                    ServoChest((Proof_Positions[19] - Extra_Adaptor_Slider19.Value)/4);
                }
                else if(Proof_Positions[19] - Extra_Adaptor_Slider19.Value < 0)
                {
                    ServoChest(0);
                }
                else if(Proof_Positions[19] - Extra_Adaptor_Slider19.Value > 48)
                {
                    ServoChest(12);
                }
            }
            if (Is_Initializing)
            {
                Select_Organ("Chest01");
            }
            // Unlike the handlers above, this label is written without a null check.
            Num_Label_Extra_Adaptor19.Text = ((int)Extra_Adaptor_Slider19.Value).ToString();
            Adaptor_Positions[21] = (byte)Extra_Adaptor_Slider19.Value;
            Is_To_Write = true;
            Is_Move_Model = true;
            MovingModel = "Chest01";
        }

        private void Extra_Adaptor_Slider20_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // This slider has no 3D part to turn; it only selects the part during initialization
            // and stores the value at index 22.
            if (Is_Initializing)
            {
                Select_Organ("Tire_Left");
            }
            Num_Label_Extra_Adaptor20.Text = ((int)Extra_Adaptor_Slider20.Value).ToString();
            Adaptor_Positions[22] = (byte)Extra_Adaptor_Slider20.Value;
            Is_To_Write = true;
            Is_Move_Model = true;
            MovingModel = "TireLeft";
        }

        private void Extra_Adaptor_Slider21_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Initializing)
            {
                Select_Organ("Tire_Right");
            }

            // The previous highlighted block takes this block's current colour before this block
            // turns dark red. The inequality check skips the copy when the same block is chosen
            // twice, so it never copies dark red onto itself.
            if (Last_Block != null && Last_Block != Extra_Adaptor21)
                Last_Block.Foreground = Extra_Adaptor21.Foreground;
            Extra_Adaptor21.Foreground = Brushes.DarkRed;
            Last_Block = Extra_Adaptor21;

            Num_Label_Extra_Adaptor21.Text = ((int)Extra_Adaptor_Slider21.Value).ToString();
            Adaptor_Positions[23] = (byte)Extra_Adaptor_Slider21.Value;
            Is_To_Write = true;
            // Unlike the earlier handlers, this one leaves Is_Move_Model unchanged.
            MovingModel = "TireRight";
        }

        private void Extra_Adaptor_Slider22_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider 22 and 23 handlers use the same highlight hand-off as slider 21. They do
            // not select a model part or set MovingModel.
            if (Last_Block != null && Last_Block != Extra_Adaptor22)
                Last_Block.Foreground = Extra_Adaptor22.Foreground;
            Extra_Adaptor22.Foreground = Brushes.DarkRed;
            Last_Block = Extra_Adaptor22;

            Num_Label_Extra_Adaptor22.Text = ((int)Extra_Adaptor_Slider22.Value).ToString();
            Adaptor_Positions[24] = (byte)Extra_Adaptor_Slider22.Value;
            Is_To_Write = true;
        }

        private void Extra_Adaptor_Slider23_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Last_Block != null && Last_Block != Extra_Adaptor23)
                Last_Block.Foreground = Extra_Adaptor23.Foreground;
            Extra_Adaptor23.Foreground = Brushes.DarkRed;
            Last_Block = Extra_Adaptor23;

            Num_Label_Extra_Adaptor23.Text = ((int)Extra_Adaptor_Slider23.Value).ToString();
            Adaptor_Positions[25] = (byte)Extra_Adaptor_Slider23.Value;
            Is_To_Write = true;
        }

        /// <summary>
        /// 当用户按下鼠标右键，改变相机视角。
        /// </summary>
        private void Viewport_MouseRightButtonDown_handler(object sender, MouseButtonEventArgs e)
        {
            // Marking the event handled stops the routed event from bubbling on to the window's
            // own right-button handlers.
            e.Handled = true;
            Is_Move_Camera = true;
            this.Cursor = Cursors.SizeAll;
            // Stores the cursor position relative to the window, the same reference frame that
            // Gird_MouseMoveEventHandler passes to MoveCamera.
            LastCursorPosition = Mouse.GetPosition(this);
        }

        /// <summary>
        /// 当用户按下鼠标左键，开始部分模型的观察。
        /// </summary>
        private void Viewport_MouseLeftButtonDown_handler(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            // The position is taken relative to ModelView because the hit test below runs in that
            // viewport's coordinates.
            Point mousePosition = Mouse.GetPosition(ModelView);
            // Puts LastBrush back on LastMat before the new hit test, so the part picked last time
            // loses its highlight whether or not anything is hit now.
            LastMat.Brush = LastBrush;

            // No filter is used, so every hit visual under the point is passed to HitTestDown,
            // which decides when to stop.
            VisualTreeHelper.HitTest(
                ModelView,
                null,
                new HitTestResultCallback(HitTestDown),
                new PointHitTestParameters(mousePosition));
        }

        private void Viewport_MouseLeftButtonUp_handler(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// 用户松开右键，停止旋转视角
        /// </summary>
        private void Viewport_MouseRightButtonUp_handler(object sender, MouseButtonEventArgs e)
        {
            // The check makes sure only the first right-button-up handler that sees an active drag
            // ends it and marks the event handled; later handlers find the flag cleared and do
            // nothing.
            if (Is_Move_Camera)
            {
                e.Handled = true;
                Is_Move_Camera = false;
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// 用户拖动时，如果之前符合视角旋转的条件，则改变视角。
        /// </summary>
        private void Gird_MouseMoveEventHandler(object sender, MouseEventArgs e)
        {
            // Handled is set on every move, even when no camera drag is active.
            e.Handled = true;
            Point MouseCursor = Mouse.GetPosition(this);
            if (Is_Move_Camera)
            {
                // Camera moves happen only between a right-button press in the viewport and the
                // first right-button release seen by any of the three release handlers.
                MoveCamera(MouseCursor);
            }
        }
        /// <summary>
        /// 当用户停止按下右键时，停止改变视角。
        /// </summary>
        private void Grid_MouseRightButtonUpHandler(object sender, MouseButtonEventArgs e)
        {
            if (Is_Move_Camera)
            {
                Is_Move_Camera = false;
                this.Cursor = Cursors.Arrow;
                e.Handled = true;
            }
        }
        /// <summary>
        /// 用户松开右键，停止旋转视角
        /// </summary>
        private void MainWindow_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Is_Move_Camera)
            {
                e.Handled = true;
                Is_Move_Camera = false;
                this.Cursor = Cursors.Arrow;
            }
        }

        private void MainWindow_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing the left button anywhere in the window allows the mouse wheel to move the
            // model.
            e.Handled = true;
            Is_Move_Model = true;
        }

        /// <summary>
        /// 收集各关节角度写入数据。
        /// 之后开始下载数据线程。
        /// </summary>
        private void Agreed_Clicked(object sender, RoutedEventArgs e)
        {
            // Cleared before the write starts, as Cancel_Clicked and the Closing handler also do.
            Is_Conntinue = false; 

            // Byte 0 is the same in both modes; only byte 1 differs, 0x03 when not walking and
            // 0x0f when walking.
            if (!Is_Walk)
            {
                OutputData[0] = 0x1a;
                OutputData[1] = 0x03;
            }
            else
            {
                OutputData[0] = 0x1a;
                OutputData[1] = 0x0f;
            }

            // Bytes 2 to 25 take the 24 slider values in the same order as Proof_Positions and
            // Walk_Positions, truncated to bytes.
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
            // Keeps a copy of the 24 angle bytes without the 2-byte header, so index i here
            // matches OutputData[i + 2].
            for (int i = 0; i < 24; i++)
                Downloaded_Primal_Positions[i] = OutputData[i + 2];
            // The write runs on a background thread, and backgroundworker1_RunWorkerCompleted
            // continues the chain on the UI thread.
            backgroundworker1.RunWorkerAsync();
            TitleText.Text = "Downloading";
            // Disabling the window blocks further edits while the write is in progress. It is
            // enabled again only if the write fails; on success the window closes.
            IsEnabled = false;
        }

        /// <summary>
        /// 写数据线程。
        /// </summary>
        void backgroundworker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // Takes exactly the first 26 entries of OutputData, the header and 24 angles, converts
            // them to bytes and passes them to DataToUSB before writing.
            byte[] temp332_2 = UsbDataTransfer.DataToUSB(OutputData.Select(s => (byte)s).Take(26).ToArray());
            // An exception thrown here is caught by BackgroundWorker and reported as e.Error in
            // backgroundworker1_RunWorkerCompleted.
            iStream.Write(temp332_2);

            // Waits 50 ms after the write before the worker reports completion.
            Thread.Sleep(50);
        }

        /// <summary>
        /// 下载完成后关闭当前窗口。
        /// </summary>
        void backgroundworker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread once backgroundworker2 finishes, which is the only path that
            // closes the window after a successful write.
            Close();
        }

        /// <summary>
        /// 确认是否成功下载线程。
        /// </summary>
        void backgroundworker2_DoWork(object sender, DoWorkEventArgs e)
        {
            // Waits 50 ms and then completes, which in turn triggers the window to close.
            bool b1 = false;
            Thread.Sleep(50);
            b1 = true;
        }

        /// <summary>
        /// 取消调整并关闭窗口。
        /// </summary>
        private void Cancel_Clicked(object sender, RoutedEventArgs e)
        {
            Is_Conntinue = false;
            // Marks that the window closed without a confirmed write, unlike a close that follows
            // Agreed_Clicked.
            Is_Window_Canceled = true;
            Close();
        }

        /// <summary>
        /// 展开模式切换后重新调整模型角度。
        /// </summary>
        private void RcomChecked(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so the indeterminate state also takes the
            // Walk_Positions branch.
            if (recomBtn.IsChecked == true)
            {
                // Setting each Value raises that slider's ValueChanged handler when the value
                // changes, so the model, labels and Adaptor_Positions all update through the
                // handlers above. WPF clamps each value to its slider's range.
                LeftThighSlider.Value = Proof_Positions[0];
                // Some joints are shifted from their reference values (-20, -40, +20, +40). For
                // example, the slider for Thigh_Right sits 20 above its reference, so
                // RotateThighRight receives -20.
                LeftLegSlider.Value = Proof_Positions[1] - 20;
                LeftAnkleSlider.Value = Proof_Positions[2] - 40;
                RightThighSlider.Value = Proof_Positions[3] - 20;
                RightLegSlider.Value = Proof_Positions[4];
                RightAnkleSlider.Value = Proof_Positions[5];
                LeftArmSlider.Value = Proof_Positions[6] + 20;
                RightArmSlider.Value = Proof_Positions[7] + 40;
                LeftBottomSlider.Value = Proof_Positions[8] + 20;
                LeftFootSlider.Value = Proof_Positions[9];
                RightBottomSlider.Value = Proof_Positions[10];
                RightFootSlider.Value = Proof_Positions[11];
                BackArmLeftSlider.Value = Proof_Positions[12];
                LeftHandSlider.Value = Proof_Positions[13];
                BackArmRightSlider.Value = Proof_Positions[14];
                RightHandSlider.Value = Proof_Positions[15];
                HeadSlider.Value = Proof_Positions[16];
                Extra_Adaptor_Slider17.Value = Proof_Positions[17];
                Extra_Adaptor_Slider18.Value = Proof_Positions[18];
                Extra_Adaptor_Slider19.Value = Proof_Positions[19];
                Extra_Adaptor_Slider20.Value = Proof_Positions[20];
                Extra_Adaptor_Slider21.Value = Proof_Positions[21];
                Extra_Adaptor_Slider22.Value = Proof_Positions[22];
                Extra_Adaptor_Slider23.Value = Proof_Positions[23];
            }
            else
            {
                // The other branch copies Walk_Positions into all 24 sliders unchanged, with no
                // offsets.
                LeftThighSlider.Value = Walk_Positions[0];
                LeftLegSlider.Value = Walk_Positions[1];
                LeftAnkleSlider.Value = Walk_Positions[2];
                RightThighSlider.Value = Walk_Positions[3];
                RightLegSlider.Value = Walk_Positions[4];
                RightAnkleSlider.Value = Walk_Positions[5];
                LeftArmSlider.Value = Walk_Positions[6];
                RightArmSlider.Value = Walk_Positions[7];
                LeftBottomSlider.Value = Walk_Positions[8];
                LeftFootSlider.Value = Walk_Positions[9];
                RightBottomSlider.Value = Walk_Positions[10];
                RightFootSlider.Value = Walk_Positions[11];
                BackArmLeftSlider.Value = Walk_Positions[12];
                LeftHandSlider.Value = Walk_Positions[13];
                BackArmRightSlider.Value = Walk_Positions[14];
                RightHandSlider.Value = Walk_Positions[15];
                HeadSlider.Value = Walk_Positions[16];
                Extra_Adaptor_Slider17.Value = Walk_Positions[17];
                Extra_Adaptor_Slider18.Value = Walk_Positions[18];
                Extra_Adaptor_Slider19.Value = Walk_Positions[19];
                Extra_Adaptor_Slider20.Value = Walk_Positions[20];
                Extra_Adaptor_Slider21.Value = Walk_Positions[21];
                Extra_Adaptor_Slider22.Value = Walk_Positions[22];
                Extra_Adaptor_Slider23.Value = Walk_Positions[23];
            }
        }

        private void PositionEditWindow_Closing(object sender, CancelEventArgs e)
        {
            // Closing by the title bar stops the workers as Cancel does.
            Is_Conntinue = false;
        }

        /// <summary>
        /// 向内向外移动视角。
        /// </summary>
        private void ModelView_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The wheel does nothing until a slider change or a left-button release has set
            // Is_Move_Model.
            if (Is_Move_Model)
            {
                int Delta = e.Delta;
                // Integer division by 120, the size of one standard wheel notch: one notch moves
                // by 1, -240 moves by -2, and partial deltas below 120 move by 0.
                MoveModel(Delta/120);
            }
        }

        /// <summary>
        /// 重置视角
        /// </summary>
        private void ResetCamera_Click(object sender, RoutedEventArgs e)
        {
            // Needs ModelView.Camera to be a PerspectiveCamera; any other camera makes the as-cast
            // null and the next line throws.
            PerspectiveCamera camera = ModelView.Camera as PerspectiveCamera;
            // Puts the camera 680 units along +Z and points it back toward the origin along -Z.
            camera.Position = new Point3D(0, 0, 680);
            camera.LookDirection = new Vector3D(0, 0, -1);
        }

        /// <summary>
        /// 重置视角
        /// </summary>
        private void Reset_Clicked(object sender, MouseButtonEventArgs e)
        {
            // Same camera reset as ResetCamera_Click, wired to a mouse-button event instead of a
            // Click.
            PerspectiveCamera camera = ModelView.Camera as PerspectiveCamera;
            camera.Position = new Point3D(0, 0, 680);
            camera.LookDirection = new Vector3D(0, 0, -1);
        }

        /// <summary>
        /// 写数据完成后启动确认线程。
        /// </summary>
        void backgroundworker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A failed write re-enables the window so the user can retry, shows the exception
            // message and does not start the second worker.
            if (e.Error != null)
            {
                IsEnabled = true;
                MessageBox.Show(e.Error.Message);
                return;
            }
            backgroundworker2.RunWorkerAsync();
        }

        /// <summary>
        /// Each label click selects the same model part as its slider's handler. The label names do
        /// not match the part names; this one selects Bottom_Left.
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

        /// <summary>
        /// Tire_Right is the last part that label clicks can select; the labels for sliders 22 and
        /// 23 have no click handlers here.
        /// </summary>
        private void Extra_Adaptor21_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Select_Organ("Tire_Right");
        }
    }
}
