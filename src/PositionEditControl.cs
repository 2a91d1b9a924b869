/*
 * Event handlers for a pose editor that holds 24 servo sliders, a 3D preview of the robot, speed
 * and time inputs, and a music choice. Moving a slider updates its number label and, for some
 * channels, a byte in Adaptor_Positions along with the Is_To_Write and Is_Move_Model flags that
 * other code reads. Mouse handlers share Is_Move_Camera: a right press sets it, mouse moves call
 * MoveCamera while it is set, and any of three right-release handlers clears it. The closing
 * buttons each compute every slider's offset from Proof_Positions and pass it to OnExitEvent with
 * a result code: 1 to accept, 2 to cancel or leave free mode, 3 to confirm.
 */
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.IO.Ports;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace WPFPriviRel
{
    /// <summary>
    /// PositionEditControl.xaml 的交互逻辑
    /// </summary>
    public partial class PositionEditControl : System.Windows.Controls.UserControl
    {

        /// <summary>
        /// 额外附加件3 舵机滑动条响应函数
        /// </summary>
        private void Extra_Adaptor_Slider19_ValueChanged(
            object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // 电机转角模块
            if (Is_Need_Move_Model)
            {
                // 电机转角模块
                RotateChest01(Extra_Adaptor_Slider19.Value - Proof_Positions[19]);

                // d = Proof_Positions[19] - slider value. When d is from 0 to 48 it is divided by
                // 4, giving steps 0 through 12; for example proof 100 and slider 80 give d = 20
                // and ServoChest(5).
                if ((Proof_Positions[19] - Extra_Adaptor_Slider19.Value) >= 0
                    && (Proof_Positions[19] - Extra_Adaptor_Slider19.Value) <= 48)
                {
                    // The division is in double, so an offset that is not a multiple of 4, such as
                    // 21, passes a fraction (5.25) rather than a whole step.
                    ServoChest((Proof_Positions[19] - Extra_Adaptor_Slider19.Value) / 4);
                }
                else if ((Proof_Positions[19] - Extra_Adaptor_Slider19.Value) < 0)
                {
                    // A slider above the proof position gives a negative d, which clamps to the
                    // lowest step.
                    ServoChest(0);
                }
                else if ((Proof_Positions[19] - Extra_Adaptor_Slider19.Value) > 48)
                {
                    // An offset over 48 clamps to the highest step, 12, which is the same step d =
                    // 48 reaches.
                    ServoChest(12);
                }

            }

            // The cast truncates toward zero, so 80.9 becomes 80; both the stored byte and the
            // label use this truncated value.
            int value = (int)Extra_Adaptor_Slider19.Value;

            // Highlighting the chest part only happens while Is_Initializing is true.
            if (Is_Initializing == true)
            {
                Select_Organ("Chest01");
            }

            // Slot 21 holds this channel's byte, not slot 19; code that reads Adaptor_Positions
            // must use the same index.
            Adaptor_Positions[21] = (byte)value;
            if (Num_Label_Extra_Adaptor19 != null)
            {
                Num_Label_Extra_Adaptor19.Text = value.ToString();
            }
            // Tells other code that Adaptor_Positions holds a value not yet written out.
            Is_To_Write = true;

            Is_Move_Model = true;
            // Other code may compare against this exact string, so it has to match the name used
            // there.
            MovingModel = "Chest01";
        }



        /// <summary>
        /// 额外附加件4 舵机滑动条响应函数
        /// </summary>
        private void Extra_Adaptor_Slider20_ValueChanged(
            object sender, RoutedPropertyChangedEventArgs<double> e)
        {

            // Only highlights the left tire part while initializing; the same check appears in the
            // other slider handlers.
            if (Is_Initializing == true)
            {
                Select_Organ("Tire_Left");
            }

            // This channel only refreshes its label and MovingModel; it writes nothing to
            // Adaptor_Positions and does not set Is_To_Write.
            Num_Label_Extra_Adaptor20.Text = ((int)(Extra_Adaptor_Slider20.Value)).ToString();
            // This value has no underscore, unlike the "Tire_Left" passed to Select_Organ, so a
            // reader of MovingModel must match "TireLeft".
            MovingModel = "TireLeft";
        }

        /// <summary>
        /// 额外附加件5 舵机滑动条响应函数
        /// </summary>
        private void Extra_Adaptor_Slider21_ValueChanged(
            object sender, RoutedPropertyChangedEventArgs<double> e)
        {

            if (Is_Initializing == true)
            {
                // Same pattern as the left tire: select the part while initializing, then update
                // the label and MovingModel, using "TireRight" without an underscore.
                Select_Organ("Tire_Right");
            }
            Num_Label_Extra_Adaptor21.Text = ((int)(Extra_Adaptor_Slider21.Value)).ToString();
            MovingModel = "TireRight";
        }



        /// <summary>
        /// 额外附加件10-1 舵机滑动条响应函数
        /// </summary>
        private void Extra_Adaptor_Slider22_ValueChanged(
            object sender, RoutedPropertyChangedEventArgs<double> e)
        {

            // No 3D part goes with this channel, so instead of Select_Organ it clears every
            // label's colour, marks its own label dark red, and remembers it in Last_Block.
            if (Is_Initializing == true)
            {
                Reset_All_Textblock();
                Extra_Adaptor22.Foreground = System.Windows.Media.Brushes.DarkRed;
                // Last_Block keeps the highlighted label so that later highlighting code can find
                // it.
                Last_Block = Extra_Adaptor22;
            }
            Num_Label_Extra_Adaptor22.Text = ((int)(Extra_Adaptor_Slider22.Value)).ToString();
            // The slider's value goes into slot 24, two above its own index 22, and is truncated
            // to a byte in the same way as channel 19.
            Adaptor_Positions[24] = (byte)(Extra_Adaptor_Slider22.Value);
            Is_To_Write = true;
        }

        /// <summary>
        /// 额外附加件10-2 舵机滑动条响应函数
        /// </summary>
        private void Extra_Adaptor_Slider23_ValueChanged(
            object sender, RoutedPropertyChangedEventArgs<double> e)
        {

            // Same highlighting as channel 22, applied to this channel's own label.
            if (Is_Initializing == true)
            {
                Reset_All_Textblock();
                Extra_Adaptor23.Foreground = System.Windows.Media.Brushes.DarkRed;
                Last_Block = Extra_Adaptor23;
            }
            Num_Label_Extra_Adaptor23.Text = ((int)(Extra_Adaptor_Slider23.Value)).ToString();
            // Channel 23 writes to slot 25, keeping the same offset of two that channel 22 uses.
            Adaptor_Positions[25] = (byte)(Extra_Adaptor_Slider23.Value);
            Is_To_Write = true;
        }


        



        /// <summary>
        /// 事件处理函数，右键按下机器人仿真显示视口
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">按键属性</param>
        private void Viewport_MouseRightButtonDown_handler(object sender, MouseButtonEventArgs e)
        {
            // Marking the event handled stops enclosing elements from also reacting to this right
            // press.
            e.Handled = true; // 停止冒泡
            // Camera dragging starts only when the model view is active; otherwise the press is
            // swallowed and nothing happens.
            if (Is_Need_Move_Model)
            {
                Is_Move_Camera = true; // 准备调整摄像机视角
                this.Cursor = Cursors.SizeAll;
                // The starting point is taken relative to this control, the same frame
                // Gird_MouseMoveEventHandler uses, so MoveCamera can subtract one point from the
                // other.
                LastCursorPosition = Mouse.GetPosition(this);
            }
        }

        /// <summary>
        /// 事件处理函数，左键按下机器人仿真显示视口
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">按键属性</param>
        private void Viewport_MouseLeftButtonDown_handler(object sender, MouseButtonEventArgs e)
        {
            // The event is handled before the hit test so the click does not reach any other
            // handlers.
            e.Handled = true;
            Point position = Mouse.GetPosition(ModelView);

            // 按下事件中进行光线与模型碰撞监测
            VisualTreeHelper.HitTest(
                ModelView, // 命中测试对象 ，此处为机器人仿真显示视口
                null, // 命中筛选器委托
                new HitTestResultCallback(HitTestDown),// 命中测试结果回调函数
                new PointHitTestParameters(position)); // 命中测试参数
        }

        /// <summary>
        /// 处理左键释放事件，暂时无效
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">按键属性</param>
        private void Viewport_MouseLeftButtonUp_handler(
            object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// 右键释放事件处理函数
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">按键事件属性</param>
        private void Viewport_MouseRightButtonUp_handler(object sender, MouseButtonEventArgs e)
        {
            // The event is handled only when a drag was active, so ordinary right releases still
            // reach other handlers.
            if (Is_Move_Camera) // 调整摄像机视角
            {
                e.Handled = true;
                Is_Move_Camera = false;
                // Restores the cursor that the right press changed to SizeAll.
                this.Cursor = Cursors.Arrow;
            }

        }



        /// <summary>
        /// 事件处理函数，移动机器人用户控件中的鼠标
        /// </summary>
        /// <param name="sender">事件调用者</param>
        /// <param name="e">鼠标移动事件属性</param>
        private void Gird_MouseMoveEventHandler(object sender, MouseEventArgs e)
        {
            // Every move over the grid is marked handled, not just moves during a drag.
            e.Handled = true; // 停止冒泡
            Point mouseCurentPoint = Mouse.GetPosition(this);
            // 调整视角
            if (Is_Move_Camera)
            {
                // MoveCamera gets the current position in this control's coordinates, the same
                // frame as LastCursorPosition set on the right press.
                MoveCamera(mouseCurentPoint);
            }
        }

        /// <summary>
        /// 事件处理函数，机器人网格视图右击鼠标抬起事件处理函数
        /// </summary>
        private void Grid_MouseRightButtonUpHandler(object sender, MouseButtonEventArgs e)
        {
            // One of three right-release handlers (viewport, grid, main window) that end a camera
            // drag; whichever receives the release first clears the flag, and the others then find
            // it false.
            if (Is_Move_Camera)
            {
                Is_Move_Camera = false;
                this.Cursor = Cursors.Arrow;
                e.Handled = true;
            }
        }

        /// <summary>
        /// 鼠标右键抬起被主窗体检测到
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">右键事件属性</param>
        private void MainWindow_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Catches a right release that happens outside the viewport and grid, so a drag still
            // ends if the cursor has left them.
            if (Is_Move_Camera)
            {
                e.Handled = true;
                Is_Move_Camera = false;
                this.Cursor = Cursors.Arrow;
            }
        }




        /// <summary>
        /// 主窗体中的左键鼠标抬起事件处理函数
        /// </summary>
        /// <param name="sender">事件处理函数</param>
        /// <param name="e">左键事件属性</param>
        private void MainWindow_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A left release anywhere the window reports turns Is_Move_Model back on, which the
            // mouse-wheel handler needs before it will move the model.
            e.Handled = true;
            Is_Move_Model = true;
        }




        /// <summary>
        /// Keeps the speed field in step with its slider; the null check skips the update when the
        /// text box field has not been assigned yet.
        /// </summary>
        private void SpeedLevelChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (SpeedTextBox != null)
            {
                Select_Organ("Speed");
                // Truncates the slider value into SpeedLevel, so the text box always shows a whole
                // number.
                SpeedLevel = (int)SpeedSlider.Value;
                SpeedTextBox.Text = SpeedLevel.ToString();

            }

        }

        /// <summary>
        /// The guard checks TimeSlider, yet the body writes to TimeTextBox; the two fields are not
        /// the same check.
        /// </summary>
        private void TimeChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (TimeSlider != null)
            {
                Select_Organ("Time");
                TimeDelayed = (int)TimeSlider.Value;
                TimeTextBox.Text = TimeDelayed.ToString();
            }
        }


        /// <summary>
        /// Accept: works out the music command, stops the stream, and reports the pose offsets with
        /// result code 1.
        /// </summary>
        private void Agreed_Clicked(object sender, RoutedEventArgs e)
        {
            // The radio buttons are checked in order: custom code, then continue, then stop. If
            // none is checked, Music_State and Music_Bit keep whatever values they had before.
            if (Music_RadioButton_L.IsChecked == true)
            {
                Music_State = 2;
                if (Music_Select_Text_Box_L.Text != "")
                {
                    // Combines the two boxes into one 16-bit code, low plus high times 256; for
                    // example L = 5 and H = 1 give 261. The largest possible code is 255 + 250*256
                    // = 64255.
                    Music_Bit
                        = (int.Parse(Music_Select_Text_Box_L.Text))
                        + (int.Parse(Music_Select_Text_Box_H.Text) * 256);
                }
                else
                {
                    // An empty low box switches to state 3 with code 0 and shows an error, but the
                    // method still goes on to report the pose.
                    Music_State = 3;
                    Music_Bit = 0;
                    MessageBox.Show("Wrong Music Code!");
                }
            }
            else if (Continue_RadioButton.IsChecked == true)
            {

                Music_State = 3;
                // 252*256 + 252 = 64764, above every custom code (at most 64255).
                Music_Bit = 252 * 256 + 252;
            }
            else if (Stop_RadioButton.IsChecked == true)
            {
                Music_State = 4;
                // 251*256 + 251 = 64507, also above every custom code.
                Music_Bit = 251 * 256 + 251;
            }


            // Drops the reference to the stream and raises the stopping flag before reporting.
            if (iStream != null)
            {
                iStream = null;
            }

            stopping = true;


            // Each entry is that slider's value minus its proof position, in index order 0 to 23;
            // for example a slider at 110 with proof 100 gives +10.
            double[] Delta_Angles = new double[24];
            Delta_Angles[0] = LeftThighSlider.Value - Proof_Positions[0];
            Delta_Angles[1] = LeftLegSlider.Value - Proof_Positions[1];
            Delta_Angles[2] = LeftAnkleSlider.Value - Proof_Positions[2];
            Delta_Angles[3] = RightThighSlider.Value - Proof_Positions[3];
            Delta_Angles[4] = RightLegSlider.Value - Proof_Positions[4];
            Delta_Angles[5] = RightAnkleSlider.Value - Proof_Positions[5];

            Delta_Angles[6] = LeftArmSlider.Value - Proof_Positions[6];
            Delta_Angles[7] = RightArmSlider.Value - Proof_Positions[7];
            Delta_Angles[8] = LeftBottomSlider.Value - Proof_Positions[8];
            Delta_Angles[9] = LeftFootSlider.Value - Proof_Positions[9];
            Delta_Angles[10] = RightBottomSlider.Value - Proof_Positions[10];
            Delta_Angles[11] = RightFootSlider.Value - Proof_Positions[11];


            Delta_Angles[12] = BackArmLeftSlider.Value - Proof_Positions[12];
            Delta_Angles[13] = LeftHandSlider.Value - Proof_Positions[13];
            Delta_Angles[14] = BackArmRightSlider.Value - Proof_Positions[14];
            Delta_Angles[15] = RightHandSlider.Value - Proof_Positions[15];
            Delta_Angles[16] = HeadSlider.Value - Proof_Positions[16];

            Delta_Angles[17] = Extra_Adaptor_Slider17.Value - Proof_Positions[17];
            Delta_Angles[18] = Extra_Adaptor_Slider18.Value - Proof_Positions[18];
            Delta_Angles[19] = Extra_Adaptor_Slider19.Value - Proof_Positions[19];
            Delta_Angles[20] = Extra_Adaptor_Slider20.Value - Proof_Positions[20];
            Delta_Angles[21] = Extra_Adaptor_Slider21.Value - Proof_Positions[21];

            Delta_Angles[22] = Extra_Adaptor_Slider22.Value - Proof_Positions[22];
            Delta_Angles[23] = Extra_Adaptor_Slider23.Value - Proof_Positions[23];

            // Code 1 tells the listener that the edit was accepted; speed and time are truncated
            // to ints.
            OnExitEvent(new PositionEditControl.ExitEventArgs(
                1, Delta_Angles,
                (int)(SpeedSlider.Value), (int)(TimeSlider.Value), Music_State, Music_Bit));
        }

        /// <summary>
        /// Cancel: reports the same offsets as accept but with code 2, and does not recompute the
        /// music fields, so it passes their current values.
        /// </summary>
        private void Cancel_Clicked(object sender, RoutedEventArgs e)
        {
            // Clears the stream and raises the stopping flag in the same way as accept.
            if (iStream != null)
            {
                iStream = null;
            }

            stopping = true;

            // The offsets are built exactly as in Agreed_Clicked; any change to the channel order
            // must be made in every copy.
            double[] Delta_Angles = new double[24];
            Delta_Angles[0] = LeftThighSlider.Value - Proof_Positions[0];
            Delta_Angles[1] = LeftLegSlider.Value - Proof_Positions[1];
            Delta_Angles[2] = LeftAnkleSlider.Value - Proof_Positions[2];
            Delta_Angles[3] = RightThighSlider.Value - Proof_Positions[3];
            Delta_Angles[4] = RightLegSlider.Value - Proof_Positions[4];
            Delta_Angles[5] = RightAnkleSlider.Value - Proof_Positions[5];

            Delta_Angles[6] = LeftArmSlider.Value - Proof_Positions[6];
            Delta_Angles[7] = RightArmSlider.Value - Proof_Positions[7];
            Delta_Angles[8] = LeftBottomSlider.Value - Proof_Positions[8];
            Delta_Angles[9] = LeftFootSlider.Value - Proof_Positions[9];
            Delta_Angles[10] = RightBottomSlider.Value - Proof_Positions[10];
            Delta_Angles[11] = RightFootSlider.Value - Proof_Positions[11];

            Delta_Angles[12] = BackArmLeftSlider.Value - Proof_Positions[12];
            Delta_Angles[13] = LeftHandSlider.Value - Proof_Positions[13];
            Delta_Angles[14] = BackArmRightSlider.Value - Proof_Positions[14];
            Delta_Angles[15] = RightHandSlider.Value - Proof_Positions[15];
            Delta_Angles[16] = HeadSlider.Value - Proof_Positions[16];

            Delta_Angles[17] = Extra_Adaptor_Slider17.Value - Proof_Positions[17];
            Delta_Angles[18] = Extra_Adaptor_Slider18.Value - Proof_Positions[18];
            Delta_Angles[19] = Extra_Adaptor_Slider19.Value - Proof_Positions[19];
            Delta_Angles[20] = Extra_Adaptor_Slider20.Value - Proof_Positions[20];
            Delta_Angles[21] = Extra_Adaptor_Slider21.Value - Proof_Positions[21];

            Delta_Angles[22] = Extra_Adaptor_Slider22.Value - Proof_Positions[22];
            Delta_Angles[23] = Extra_Adaptor_Slider23.Value - Proof_Positions[23];

            // Code 2 marks a cancelled edit.
            OnExitEvent(new PositionEditControl.ExitEventArgs(
                2, Delta_Angles,
                (int)(SpeedSlider.Value), (int)(TimeSlider.Value), Music_State, Music_Bit));
        }

        /// <summary>
        /// 速度文本框按键过滤，只允许数字键和退格键
        /// </summary>
        private void SpeedLevelChanged(object sender, KeyEventArgs e)
        {
            // Only top-row digits 0 to 9 and Backspace get through; numpad digits, arrow keys,
            // Delete and Tab are all marked handled, so the box does not act on them.
            switch (e.Key)
            {
                case Key.D0:
                    break;
                case Key.D1:
                    break;
                case Key.D2:
                    break;
                case Key.D3:
                    break;
                case Key.D4:
                    break;
                case Key.D5:
                    break;
                case Key.D6:
                    break;
                case Key.D7:
                    break;
                case Key.D8:
                    break;
                case Key.D9:
                    break;
                case Key.Back:
                    break;
                default:
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// Brings the speed text back to a number from 0 to 100 and moves the slider to match; the
        /// slider handler then writes the number back, and that stops once the text equals the
        /// value.
        /// </summary>
        private void SpeedTextChanged(object sender, TextChangedEventArgs e)
        {
            if (SpeedTextBox.Text != string.Empty)
            {
                int value;
                // Text that does not parse, such as a very long digit run beyond int range, is
                // reset to 0.
                if (!int.TryParse(SpeedTextBox.Text, out value))
                {
                    value = 0;
                    SpeedTextBox.Text = "0";
                }
                // Values above 100 are clamped, so typing 250 turns the text into "100".
                if (value > 100)
                {
                    value = 100;
                    SpeedTextBox.Text = "100";
                }
                SpeedSlider.Value = value;
            }
            else
            {
                // An empty box is set to "0", so the field never stays blank; this raises
                // TextChanged once more, which then parses 0.
                SpeedTextBox.Text = "0";
                SpeedSlider.Value = 0;
            }
            // The slider was already used above, so this check only controls whether the speed
            // part is selected.
            if (SpeedSlider != null)
            {
                Select_Organ("Speed");
            }

        }

        /// <summary>
        /// The same digit-and-Backspace filter as the speed box, applied to the time box.
        /// </summary>
        private void TimeTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.D0:
                    break;
                case Key.D1:
                    break;
                case Key.D2:
                    break;
                case Key.D3:
                    break;
                case Key.D4:
                    break;
                case Key.D5:
                    break;
                case Key.D6:
                    break;
                case Key.D7:
                    break;
                case Key.D8:
                    break;
                case Key.D9:
                    break;
                case Key.Back:
                    break;
                default:
                    e.Handled = true;
                    break;
            }
        }
        /// <summary>
        /// The same 0 to 100 clamping as SpeedTextChanged, applied to the time box and slider.
        /// </summary>
        private void TimeTextChanged(object sender, TextChangedEventArgs e)
        {
            if (TimeTextBox.Text != string.Empty)
            {
                int value;
                if (!int.TryParse(TimeTextBox.Text, out value))
                {
                    value = 0;
                    TimeTextBox.Text = "0";
                }
                if (value > 100)
                {
                    value = 100;
                    TimeTextBox.Text = "100";
                }
                TimeSlider.Value = value;
            }
            else
            {
                TimeTextBox.Text = "0";
                TimeSlider.Value = 0;
            }
            if (TimeSlider != null)
            {
                Select_Organ("Time");
            }
        }

        /// <summary>
        /// Moves the model only when Is_Move_Model is on and the editor is not in free mode.
        /// </summary>
        private void ModelView_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Is_Move_Model && Is_Free_Mode == false)
            {
                // Integer division: a standard notch of 120 gives MoveModel(2), -120 gives -2, and
                // any delta with magnitude below 60 gives 0.
                int distance = e.Delta;
                MoveModel(distance / 60);
            }
        }

        private void ResetCamera_Click(object sender, MouseButtonEventArgs e)
        {
            // Puts the perspective camera at z = 680, looking straight down the negative z axis.
            var thecam = ModelView.Camera as PerspectiveCamera;
            thecam.Position = new Point3D(0, 0, 680);
            thecam.LookDirection = new Vector3D(0, 0, -1);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The same camera reset as ResetCamera_Click, but closer in at z = 535.
            var thecam = ModelView.Camera as PerspectiveCamera;
            thecam.Position = new Point3D(0, 0, 535);
            thecam.LookDirection = new Vector3D(0, 0, -1);
        }

        /// <summary>
        /// Moves all 24 sliders back to their proof positions, which makes every offset zero; each
        /// change runs that slider's ValueChanged handler.
        /// </summary>
        private void Default_Pos_Button_Click(object sender, RoutedEventArgs e)
        {
            LeftThighSlider.Value = Proof_Positions[0];
            LeftLegSlider.Value = Proof_Positions[1];
            LeftAnkleSlider.Value = Proof_Positions[2];
            RightThighSlider.Value = Proof_Positions[3];
            RightLegSlider.Value = Proof_Positions[4];
            RightAnkleSlider.Value = Proof_Positions[5];

            LeftArmSlider.Value = Proof_Positions[6];
            RightArmSlider.Value = Proof_Positions[7];
            LeftBottomSlider.Value = Proof_Positions[8];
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

            // Colours are reset last, after the slider handlers may have highlighted parts.
            Reset_All_Brushes();
        }


        /// <summary>
        /// Keeps the low music byte from 0 to 255: text that does not parse becomes "0", zero or
        /// negative becomes "0", and anything above 255 becomes "255".
        /// </summary>
        private void Custom_Text_Changed(object sender, TextChangedEventArgs e)
        {
            int value = 0;
            if (!int.TryParse(Music_Select_Text_Box_L.Text, out value))
            {
                Music_Select_Text_Box_L.Text = "0";
            }
            else if (value <= 0)
            {
                // Also turns "00" or "-3" into "0"; when the text is already "0", setting it again
                // changes nothing, so the handler does not run again.
                Music_Select_Text_Box_L.Text = "0";
            }
            else if (value > 255)
            {
                Music_Select_Text_Box_L.Text = "255";
            }
        }

        /// <summary>
        /// Keeps the high music byte from 0 to 250 with the same rules as the low byte, so the
        /// combined code stays at or below 64255.
        /// </summary>
        private void Instruct_Text_Changed(object sender, TextChangedEventArgs e)
        {
            int value = 0;
            if (!int.TryParse(Music_Select_Text_Box_H.Text, out value))
            {
                Music_Select_Text_Box_H.Text = "0";
            }
            else if (value <= 0)
            {
                Music_Select_Text_Box_H.Text = "0";
            }
            else if (value > 250)
            {
                Music_Select_Text_Box_H.Text = "250";
            }
        }

        /// <summary>
        /// Unchecks the other two options, enables both code boxes, and fills any empty box with
        /// "0" so the int.Parse calls in Agreed_Clicked have digits to read.
        /// </summary>
        private void Music_L_Checked(object sender, RoutedEventArgs e)
        {
            Continue_RadioButton.IsChecked = false;
            Stop_RadioButton.IsChecked = false;
            Music_Select_Text_Box_L.IsEnabled = true;
            Music_Select_Text_Box_H.IsEnabled = true;
            if (Music_Select_Text_Box_H.Text == "")
            {
                Music_Select_Text_Box_H.Text = "0";
            }
            if (Music_Select_Text_Box_L.Text == "")
            {
                Music_Select_Text_Box_L.Text = "0";
            }
        }

        /// <summary>
        /// Continue ignores the custom code, so both boxes are disabled and cleared.
        /// </summary>
        private void Music_Continue_Checked(object sender, RoutedEventArgs e)
        {
            Music_Select_Text_Box_L.IsEnabled = false;
            Music_Select_Text_Box_H.IsEnabled = false;
            Music_Select_Text_Box_L.Text = "";
            Music_Select_Text_Box_H.Text = "";
        }

        /// <summary>
        /// Same as continue: stop uses a fixed code, so the custom boxes are disabled and cleared.
        /// </summary>
        private void Music_Stop_Checked(object sender, RoutedEventArgs e)
        {
            Music_Select_Text_Box_L.IsEnabled = false;
            Music_Select_Text_Box_H.IsEnabled = false;
            Music_Select_Text_Box_L.Text = "";
            Music_Select_Text_Box_H.Text = "";
        }

        private void LockChecked(object sender, RoutedEventArgs e)
        {
            // Shared handler for the Lock toggles: the channel number comes from the button name
            // after its first four characters, so "Lock7" gives 7.
            ToggleButton TheButton = sender as ToggleButton;

            int CmdNum = int.Parse(TheButton.Name.Substring(4));
            bool IsChecked = false;
            // A three-state toggle in its null state counts as unchecked.
            if (TheButton.IsChecked.HasValue)
            {
                IsChecked = TheButton.IsChecked.Value;
            }
            // Lockers is written before the switch, so a number outside 0 to 23 still lands on a
            // Lockers index even though no slider changes.
            Lockers[CmdNum] = (byte)(IsChecked ? 1 : 0);
            // Checked enables the matching slider and unchecked disables it, so a checked lock
            // here means the channel can be edited.
            switch (CmdNum)
            {
                case 0:
                    LeftThighSlider.IsEnabled = IsChecked;
                    break;
                case 1:
                    LeftLegSlider.IsEnabled = IsChecked;
                    break;
                case 2:
                    LeftAnkleSlider.IsEnabled = IsChecked;
                    break;
                case 3:
                    RightThighSlider.IsEnabled = IsChecked;
                    break;
                case 4:
                    RightLegSlider.IsEnabled = IsChecked;
                    break;
                case 5:
                    RightAnkleSlider.IsEnabled = IsChecked;
                    break;
                case 6:
                    LeftArmSlider.IsEnabled = IsChecked;
                    break;
                case 7:
                    RightArmSlider.IsEnabled = IsChecked;
                    break;
                case 8:
                    LeftBottomSlider.IsEnabled = IsChecked;
                    break;
                case 9:
                    LeftFootSlider.IsEnabled = IsChecked;
                    break;
                case 10:
                    RightBottomSlider.IsEnabled = IsChecked;
                    break;
                case 11:
                    RightFootSlider.IsEnabled = IsChecked;
                    break;
                case 12:
                    BackArmLeftSlider.IsEnabled = IsChecked;
                    break;
                case 13:
                    LeftHandSlider.IsEnabled = IsChecked;
                    break;
                case 14:
                    BackArmRightSlider.IsEnabled = IsChecked;
                    break;
                case 15:
                    RightHandSlider.IsEnabled = IsChecked;
                    break;
                case 16:
                    HeadSlider.IsEnabled = IsChecked;
                    break;
                case 17:
                    Extra_Adaptor_Slider17.IsEnabled = IsChecked;
                    break;
                case 18:
                    Extra_Adaptor_Slider18.IsEnabled = IsChecked;
                    break;
                case 19:
                    Extra_Adaptor_Slider19.IsEnabled = IsChecked;
                    break;
                case 20:
                    Extra_Adaptor_Slider20.IsEnabled = IsChecked;
                    break;
                case 21:
                    Extra_Adaptor_Slider21.IsEnabled = IsChecked;
                    break;
                case 22:
                    Extra_Adaptor_Slider22.IsEnabled = IsChecked;
                    break;
                case 23:
                    Extra_Adaptor_Slider23.IsEnabled = IsChecked;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Confirm: reports the offsets with code 3; unlike accept and cancel, it leaves the stream
        /// and the stopping flag as they are.
        /// </summary>
        private void ConfirmBtnClicked(object sender, RoutedEventArgs e)
        {
            // Same offset array as the other exit paths: slider value minus proof position for
            // channels 0 to 23.
            double[] Delta_Angles = new double[24];
            Delta_Angles[0] = LeftThighSlider.Value - Proof_Positions[0];
            Delta_Angles[1] = LeftLegSlider.Value - Proof_Positions[1];
            Delta_Angles[2] = LeftAnkleSlider.Value - Proof_Positions[2];
            Delta_Angles[3] = RightThighSlider.Value - Proof_Positions[3];
            Delta_Angles[4] = RightLegSlider.Value - Proof_Positions[4];
            Delta_Angles[5] = RightAnkleSlider.Value - Proof_Positions[5];

            Delta_Angles[6] = LeftArmSlider.Value - Proof_Positions[6];
            Delta_Angles[7] = RightArmSlider.Value - Proof_Positions[7];
            Delta_Angles[8] = LeftBottomSlider.Value - Proof_Positions[8];
            Delta_Angles[9] = LeftFootSlider.Value - Proof_Positions[9];
            Delta_Angles[10] = RightBottomSlider.Value - Proof_Positions[10];
            Delta_Angles[11] = RightFootSlider.Value - Proof_Positions[11];

            Delta_Angles[12] = BackArmLeftSlider.Value - Proof_Positions[12];
            Delta_Angles[13] = LeftHandSlider.Value - Proof_Positions[13];
            Delta_Angles[14] = BackArmRightSlider.Value - Proof_Positions[14];
            Delta_Angles[15] = RightHandSlider.Value - Proof_Positions[15];
            Delta_Angles[16] = HeadSlider.Value - Proof_Positions[16];

            Delta_Angles[17] = Extra_Adaptor_Slider17.Value - Proof_Positions[17];
            Delta_Angles[18] = Extra_Adaptor_Slider18.Value - Proof_Positions[18];
            Delta_Angles[19] = Extra_Adaptor_Slider19.Value - Proof_Positions[19];
            Delta_Angles[20] = Extra_Adaptor_Slider20.Value - Proof_Positions[20];
            Delta_Angles[21] = Extra_Adaptor_Slider21.Value - Proof_Positions[21];

            Delta_Angles[22] = Extra_Adaptor_Slider22.Value - Proof_Positions[22];
            Delta_Angles[23] = Extra_Adaptor_Slider23.Value - Proof_Positions[23];

            OnExitEvent(new PositionEditControl.ExitEventArgs(
                3, Delta_Angles,
                (int)(SpeedSlider.Value), (int)(TimeSlider.Value), Music_State, Music_Bit));
        }

        /// <summary>
        /// Leaves free mode: sets FreeCmd to 3, restores slider widths and enables all sliders,
        /// resets the lock toggles, swaps the button grids, and then reports code 2 like cancel.
        /// </summary>
        private void FreeModeCancelClicked(object sender, RoutedEventArgs e)
        {
            FreeCmd = 3;
            LeftThighSlider.Width = 250;
            LeftLegSlider.Width = 250;
            LeftAnkleSlider.Width = 250;
            RightThighSlider.Width = 250;
            RightLegSlider.Width = 250;
            RightAnkleSlider.Width = 250;

            LeftArmSlider.Width = 250;
            RightArmSlider.Width = 250;
            LeftBottomSlider.Width = 250;
            LeftFootSlider.Width = 250;
            RightBottomSlider.Width = 250;
            RightFootSlider.Width = 250;

            BackArmLeftSlider.Width = 250;
            LeftHandSlider.Width = 250;
            BackArmRightSlider.Width = 250;
            RightHandSlider.Width = 250;
            HeadSlider.Width = 250;

            Extra_Adaptor_Slider17.Width = 250;
            Extra_Adaptor_Slider18.Width = 250;
            Extra_Adaptor_Slider19.Width = 250;
            Extra_Adaptor_Slider20.Width = 250;
            Extra_Adaptor_Slider21.Width = 250;
            Extra_Adaptor_Slider22.Width = 250;
            Extra_Adaptor_Slider23.Width = 250;

            // All 24 sliders are enabled here, whatever state the lock toggles had left them in.
            LeftThighSlider.IsEnabled = true;
            LeftLegSlider.IsEnabled = true;
            LeftAnkleSlider.IsEnabled = true;
            RightThighSlider.IsEnabled = true;
            RightLegSlider.IsEnabled = true;
            RightAnkleSlider.IsEnabled = true;

            LeftArmSlider.IsEnabled = true;
            RightArmSlider.IsEnabled = true;
            LeftBottomSlider.IsEnabled = true;
            LeftFootSlider.IsEnabled = true;
            RightBottomSlider.IsEnabled = true;
            RightFootSlider.IsEnabled = true;

            BackArmLeftSlider.IsEnabled = true;
            LeftHandSlider.IsEnabled = true;
            BackArmRightSlider.IsEnabled = true;
            RightHandSlider.IsEnabled = true;
            HeadSlider.IsEnabled = true;

            Extra_Adaptor_Slider17.IsEnabled = true;
            Extra_Adaptor_Slider18.IsEnabled = true;
            Extra_Adaptor_Slider19.IsEnabled = true;
            Extra_Adaptor_Slider20.IsEnabled = true;
            Extra_Adaptor_Slider21.IsEnabled = true;
            Extra_Adaptor_Slider22.IsEnabled = true;
            Extra_Adaptor_Slider23.IsEnabled = true;

            #region 将编辑按钮全部隐藏
            // Only Lock0 to Lock20 are hidden and reset here; Lock21 to Lock23 are not touched.
            Lock0.Visibility = Visibility.Hidden;
            Lock1.Visibility = Visibility.Hidden;
            Lock2.Visibility = Visibility.Hidden;
            Lock3.Visibility = Visibility.Hidden;
            Lock4.Visibility = Visibility.Hidden;
            Lock5.Visibility = Visibility.Hidden;

            Lock6.Visibility = Visibility.Hidden;
            Lock7.Visibility = Visibility.Hidden;
            Lock8.Visibility = Visibility.Hidden;
            Lock9.Visibility = Visibility.Hidden;
            Lock10.Visibility = Visibility.Hidden;
            Lock11.Visibility = Visibility.Hidden;

            Lock12.Visibility = Visibility.Hidden;
            Lock13.Visibility = Visibility.Hidden;
            Lock14.Visibility = Visibility.Hidden;
            Lock15.Visibility = Visibility.Hidden;
            Lock16.Visibility = Visibility.Hidden;

            Lock17.Visibility = Visibility.Hidden;
            Lock18.Visibility = Visibility.Hidden;
            Lock19.Visibility = Visibility.Hidden;
            Lock20.Visibility = Visibility.Hidden;

            Lock0.IsChecked = false;
            Lock1.IsChecked = false;
            Lock2.IsChecked = false;
            Lock3.IsChecked = false;
            Lock4.IsChecked = false;
            Lock5.IsChecked = false;
            Lock6.IsChecked = false;
            Lock7.IsChecked = false;
            Lock8.IsChecked = false;
            Lock9.IsChecked = false;
            Lock10.IsChecked = false;
            Lock11.IsChecked = false;
            Lock12.IsChecked = false;
            Lock13.IsChecked = false;
            Lock14.IsChecked = false;
            Lock15.IsChecked = false;
            Lock16.IsChecked = false;
            Lock17.IsChecked = false;
            // Locks 18 to 20 are left checked while 0 to 17 are cleared, so they do not all return
            // to the same state.
            Lock18.IsChecked = true;
            Lock19.IsChecked = true;
            Lock20.IsChecked = true;
            #endregion

            // Hides the free-mode buttons and shows the edit buttons again.
            FreeButtonsGrid.Visibility = Visibility.Hidden;
            EditButtonsGrid.Visibility = Visibility.Visible;

            // The offsets are taken after the sliders are re-enabled; enabling a slider does not
            // change its value, so these are the current offsets.
            double[] Delta_Angles = new double[24];
            Delta_Angles[0] = LeftThighSlider.Value - Proof_Positions[0];
            Delta_Angles[1] = LeftLegSlider.Value - Proof_Positions[1];
            Delta_Angles[2] = LeftAnkleSlider.Value - Proof_Positions[2];
            Delta_Angles[3] = RightThighSlider.Value - Proof_Positions[3];
            Delta_Angles[4] = RightLegSlider.Value - Proof_Positions[4];
            Delta_Angles[5] = RightAnkleSlider.Value - Proof_Positions[5];

            Delta_Angles[6] = LeftArmSlider.Value - Proof_Positions[6];
            Delta_Angles[7] = RightArmSlider.Value - Proof_Positions[7];
            Delta_Angles[8] = LeftBottomSlider.Value - Proof_Positions[8];
            Delta_Angles[9] = LeftFootSlider.Value - Proof_Positions[9];
            Delta_Angles[10] = RightBottomSlider.Value - Proof_Positions[10];
            Delta_Angles[11] = RightFootSlider.Value - Proof_Positions[11];

            Delta_Angles[12] = BackArmLeftSlider.Value - Proof_Positions[12];
            Delta_Angles[13] = LeftHandSlider.Value - Proof_Positions[13];
            Delta_Angles[14] = BackArmRightSlider.Value - Proof_Positions[14];
            Delta_Angles[15] = RightHandSlider.Value - Proof_Positions[15];
            Delta_Angles[16] = HeadSlider.Value - Proof_Positions[16];

            Delta_Angles[17] = Extra_Adaptor_Slider17.Value - Proof_Positions[17];
            Delta_Angles[18] = Extra_Adaptor_Slider18.Value - Proof_Positions[18];
            Delta_Angles[19] = Extra_Adaptor_Slider19.Value - Proof_Positions[19];
            Delta_Angles[20] = Extra_Adaptor_Slider20.Value - Proof_Positions[20];
            Delta_Angles[21] = Extra_Adaptor_Slider21.Value - Proof_Positions[21];

            Delta_Angles[22] = Extra_Adaptor_Slider22.Value - Proof_Positions[22];
            Delta_Angles[23] = Extra_Adaptor_Slider23.Value - Proof_Positions[23];

            // Reports with code 2, the same code as Cancel_Clicked, so the listener cannot tell
            // these two exits apart by the code alone.
            OnExitEvent(new PositionEditControl.ExitEventArgs(
                2, Delta_Angles,
                (int)(SpeedSlider.Value), (int)(TimeSlider.Value), Music_State, Music_Bit));
        }


    }

}
