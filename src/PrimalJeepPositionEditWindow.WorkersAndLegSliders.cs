/*
 * Drives a WPF editor for a robot's 24 servo channels. Each slider change can turn a part of a 3D
 * model relative to a reference pose. It also writes the truncated value into a shared byte frame
 * and raises a write flag. PositionWorker checks that flag after each 500 ms sleep, sends the
 * frame over the HID stream and, when a write throws, closes the window through its progress
 * report. FreeModeWorker runs free mode, a command exchange with the device that the button
 * handler and the worker advance through the shared FreeCmd value; it ends with the hardware's
 * angles copied back into the sliders. The constructors fill the reference pose and frames before
 * starting both workers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Media.Media3D;
using System.ComponentModel;
using HidSharp;
using System.Collections.ObjectModel;

namespace WPFPriviRel
{
    /// <summary>
    /// 星形特工的位置调整窗口
    /// </summary>
    public partial class PrimalJeepPositionEditWindow : Window
    { 
        #region 全局变量
        //是否在初始化
        private bool Is_Initializing = false;
        //所有部件的初始画刷
        private Collection<Brush> Model_Brush = new Collection<Brush>();
        //后台工作线程
        private BackgroundWorker backgroundworker1 = new BackgroundWorker();
        //后台工作线程
        private BackgroundWorker backgroundworker2 = new BackgroundWorker();
        //右上猞猁臂的轴心
        private Point3D RightShoulder_CenterPoint = new Point3D(0, 83.956, 20.031);
        //右上猞猁臂此时的轴心
        private Point3D RightShoulder_CenterPoint_Now = new Point3D(0, 83.956, 20.031);
        //右背猞猁臂的轴心
        private Point3D RightBackArm_CenterPoint = new Point3D(-72.646, 83.956, 15.865);
        //右背猞猁臂此时的轴心
        private Point3D RightBackArm_CenterPoint_Now = new Point3D(-72.646, 83.956, 15.865);
        //左猞猁臂的轴心
        private Point3D LeftBackArm_CenterPoint = new Point3D(71.862, 83.833, -19.997);
        //右背猞猁臂的初始方向
        private Quaternion RightBackArm_Quaternion = new Quaternion(new Vector3D(0.0, 0.0, 1.0), 0);
        //右背猞猁臂此时的方向
        private Quaternion RightBackArm_Quaternion_Now = new Quaternion(new Vector3D(0.0, 0.0, 1.0), 0);
        //右背猞猁臂在没有旋转时的方向
        private Vector3D RightBackArm_Vector = new Vector3D(0.0, 0.0, 1.0);
        //指令缓冲数组
        private double[] servos = new double[3];
        //上一次组合里滑动条的值
        private double[] LastSlider = new double[24];
        //所有滑动条目前的值
        private double[] Sliders = new double[17];
        //舵机校准位置
        private double[] Proof_Positions = new double[24];
        //上一次的鼠标位置
        private Point LastCursorPosition = new Point(0.0, 0.0);
        //上一个状态标志文本块
        private TextBlock Last_Block = new TextBlock();
        //是否拖动视角模式
        private bool Is_Move_Camera = false;
        //是否旋转部件
        private bool Is_Move_Model = false;
        //正在操作的部件
        private string MovingModel = "";
        //上一次模型的材料
        private DiffuseMaterial LastMat = new DiffuseMaterial();
        //上一次模型的画刷
        private Brush LastBrush = Brushes.White;
        //是否需要改变姿态
        private bool Is_Need_Change_Model = false;
        //自由模式的指令变量
        private int FreeCmd = -1;
        //通讯是否出错
        public bool IsError = false;
        //窗口是否被取消
        public bool Is_Window_Canceled = false;
        //速度等级
        public int SpeedLevel = 0;
        //延迟时间
        public int TimeDelayed = 0;
        //下载的初始姿态
        public double[] Downloaded_Primal_Positions = new double[24];
        #endregion

        #region 构造方法

        /// <summary>
        /// 使用默认参照姿态初始化
        /// </summary>
        public PrimalJeepPositionEditWindow()
        {
            // InitializeComponent must run first so the named sliders, labels and buttons used
            // below exist before any of them is touched.
            this.InitializeComponent();
            // True while the sliders are first loaded so that the change handlers also turn the 3D
            // model parts; it is cleared again before the second slider pass.
            Is_Need_Change_Model = true;
            // FreeModeWorker needs progress reporting because its progress codes are how
            // FreeModeWorker_ProgressChanged learns to load the sliders or restore the buttons on
            // the UI thread.
            FreeModeWorker = new BackgroundWorker();
            FreeModeWorker.WorkerReportsProgress = true;
            FreeModeWorker.ProgressChanged += new ProgressChangedEventHandler(FreeModeWorker_ProgressChanged);
            FreeModeWorker.DoWork += new DoWorkEventHandler(FreeModeWorker_DoWork);
            this.backgroundworker1.DoWork += new DoWorkEventHandler(backgroundworker1_DoWork);
            this.backgroundworker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundworker1_RunWorkerCompleted);
            this.backgroundworker2.DoWork += new DoWorkEventHandler(backgroundworker2_DoWork);
            this.backgroundworker2.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundworker2_RunWorkerCompleted);
            //右键取消鼠标拖动视图事件
            this.MouseRightButtonUp += new MouseButtonEventHandler(MainWindow_MouseRightButtonUp);
            //左键取消鼠标拖动模型事件
            this.MouseLeftButtonUp += new MouseButtonEventHandler(MainWindow_MouseLeftButtonUp);
            //在关闭之前释放所有资源
            Closing += new CancelEventHandler(PositionEditWindow_Closing);
            // Is_To_Write starts false so PositionWorker sends nothing until a slider handler sets
            // it; both worker loops keep running while Is_Conntinue is true.
            Is_To_Write = false;
            Is_Connected = true;
            Is_Conntinue = true;
            #region 初始化部件
            //初始化参照姿态
            Proof_Positions[0] = 125.0;         //左大腿
            Proof_Positions[1] = 125.0;         //左小腿
            Proof_Positions[2] = 35.0;          //左脚踝
            Proof_Positions[3] = 60.0;         //右大腿
            Proof_Positions[4] = 125.0;         //右小腿
            Proof_Positions[5] = 125.0;         //右脚踝
            Proof_Positions[6] = 125.0;         //左举臂
            Proof_Positions[7] = 215.0;         //右举臂
            Proof_Positions[8] = 190.0;         //左肩
            Proof_Positions[9] = 125.0;         //左前臂
            Proof_Positions[10] = 195.0;        //右肩
            Proof_Positions[11] = 165.0;        //右前臂
            Proof_Positions[12] = 215.0;        //左上背臂
            Proof_Positions[13] = 10.0;         //左手
            Proof_Positions[14] = 55.0;         //右上背臂
            Proof_Positions[15] = 85.0;         //右手
            Proof_Positions[16] = 35.0;         //头部
            //额外的7个舵机，备用
            Proof_Positions[17] = 240.0;
            Proof_Positions[18] = 40.0;
            Proof_Positions[19] = 80.0;
            Proof_Positions[20] = 0.0;
            // Channels 21 to 23 get reference 0, so together with the lines above every one of the
            // 24 entries is set.
            for (int i = 0; i < 3; i++)
            {
                Proof_Positions[21 + i] = 0.0;
            }
            // Array assignment stores a reference to the same array, not a copy, so later changes
            // to Proof_Positions are visible through Downloaded_Primal_Positions.
            this.Downloaded_Primal_Positions = Proof_Positions;
            //复制参照关节角度
            Adaptor_Positions[0] = 27;
            // Adaptor_Positions is laid out as two header bytes (27 and 1, written again in hex
            // below), one byte per channel at index i + 2 for channel i, and a counter byte at
            // index 26.
            Adaptor_Positions[1] = 1;
            for (int i = 0; i < 24; i++)// 24路设备
            {
                // The cast drops any fraction, so a reference of 125.0 becomes byte 125; all
                // reference values set above lie within 0 to 255.
                Adaptor_Positions[i + 2] = (byte)Proof_Positions[i];
            }
            //计时器数值清零
            Adaptor_Positions[26] = 0;
            Adaptor_Positions[0] = 0x1b;
            Adaptor_Positions[1] = 0x01;
            //将进度条复位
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
            //复制回提前定义好的关节状态
            _defauts[0] = 0xfd;
            // _defauts uses the same layout as Adaptor_Positions, with channels at indexes 2 to
            // 25, but a different header: 0xfd then 0x08.
            _defauts[1] = 0x08;
            for (int i = 0; i < 24; i++)// 24路设备
            {
                _defauts[i + 2] = (byte)Proof_Positions[i];
            }
            //置空上一次的信息标志
            Last_Block = new TextBlock();
            // Clearing it before the second pass stops the handlers from turning the model, so
            // they only update command bytes, labels and the write flag.
            Is_Need_Change_Model = false;
            //滑块更新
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
            //将所有部件的初始画刷保存起来
            Save_All_Brushes();
            //各部件旋转到统一位置
            RotateLegLeft(-180.0);
            RotateLegRight(180.0);
            RotateAnkelLeft(90.0);
            RotateAnkelRight(90.0);
            RotateElbowLeft(90.0);
            RotateElbowRight(-90.0);
            RotateHandLeft(180.0);
            RotateHandRight(-180);
            RotateChest00(170);
            RotateChest01(-100);
            ServoChest(12);
            RotateKneeLeft(90.0);
            RotateKneeRight(90.0);
            #endregion
            #region 启动自由模式线程
            // Set only after all slider setup, so Select_Organ is skipped during construction and
            // is used for slider changes from then on.
            this.Is_Initializing = true;
            // FreeModeWorker sends nothing while Is_Free_Mode is false or iStream is null.
            // Starting it here only begins its 100 ms polling loop.
            FreeModeWorker.RunWorkerAsync();
            #endregion

            #region 创建串口通讯线程
            // PositionWorker is created fresh in each constructor. It needs progress reporting
            // because its one report is the write-failure path handled by
            // PositionWorker_ProgressChanged.
            PositionWorker = new BackgroundWorker();
            PositionWorker.WorkerReportsProgress = true;
            PositionWorker.DoWork += new DoWorkEventHandler(PositionWorker_DoWork);
            PositionWorker.ProgressChanged += new ProgressChangedEventHandler(PositionWorker_ProgressChanged);
            PositionWorker.RunWorkerAsync();
            #endregion
            // Slider handlers that run during setup store a part name in MovingModel; it is
            // emptied here so the window opens with no part name recorded.
            this.MovingModel = "";
        }
        /// <summary>
        /// 主要的初始化
        /// </summary>
        /// <param name="Port">当前通讯设备资源</param>
        /// <param name="Positions">机器人的当前状态</param>
        /// <param name="Need_Change_Position">动态模型是否要在旋转时发生变化（预留）</param>
        /// <param name="_proofpositions">机器人的参考状态</param>
        /// <param name="Speed_Value">动作执行速度（预留）</param>
        /// <param name="Delay_Value">动作延迟时间（预留）</param>
        public PrimalJeepPositionEditWindow(HidStream Port, double[] Positions, bool Need_Change_Position, double[] _proofpositions, int Speed_Value, int Delay_Value)
        {
            this.InitializeComponent();
            // The caller's array is kept by reference, so later changes the caller makes to it are
            // seen through Downloaded_Primal_Positions.
            this.Downloaded_Primal_Positions = _proofpositions;
            Is_Need_Change_Model = true;
            FreeModeWorker = new BackgroundWorker();
            FreeModeWorker.WorkerReportsProgress = true;
            FreeModeWorker.ProgressChanged += new ProgressChangedEventHandler(FreeModeWorker_ProgressChanged);
            FreeModeWorker.DoWork += new DoWorkEventHandler(FreeModeWorker_DoWork);
            Is_Need_Change_Model = true;
            this.backgroundworker1.DoWork += new DoWorkEventHandler(backgroundworker1_DoWork);
            this.backgroundworker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundworker1_RunWorkerCompleted);
            this.backgroundworker2.DoWork += new DoWorkEventHandler(backgroundworker2_DoWork);
            this.backgroundworker2.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundworker2_RunWorkerCompleted);
            //鼠标右键取消拖动事件
            this.MouseRightButtonUp += new MouseButtonEventHandler(MainWindow_MouseRightButtonUp);
            //鼠标左键取消模型旋转事件
            this.MouseLeftButtonUp += new MouseButtonEventHandler(MainWindow_MouseLeftButtonUp);
            //在关闭之前释放所有信息资源
            Closing += new CancelEventHandler(PositionEditWindow_Closing);
            //是否可以写入通讯
            Is_To_Write = false;
            Is_Connected = true;
            Is_Conntinue = true;
            //复制参照角度
            _proofpositions.CopyTo(Proof_Positions, 0);
            //复制参照关节角度
            Adaptor_Positions[0] = 27;
            Adaptor_Positions[1] = 1;
            for (int i = 0; i < 24; i++)// 24路设备
            {
                // The reference pose fills the frame here. Positions is not copied into
                // Adaptor_Positions directly; only the slider handlers further down can write it
                // there.
                Adaptor_Positions[i + 2] = (byte)Proof_Positions[i];
            }
            //计时器数值清零
            Adaptor_Positions[26] = 0;
            Adaptor_Positions[0] = 0x1b;
            Adaptor_Positions[1] = 0x01;
            //将进度条复位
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
            // CopyTo throws if _proofpositions is null or has more than 24 entries. A shorter
            // array leaves the remaining reference entries at 0. This repeats the copy made above,
            // so the values are the same.
            _proofpositions.CopyTo(Proof_Positions, 0);
            // The stream is stored only now, and both PositionWorker and FreeModeWorker skip all
            // device traffic while iStream is null.
            iStream = Port;
            //转储对应的角度
            _defauts[0] = 0xfd;
            _defauts[1] = 0x08;
            for (int i = 0; i < 24; i++)// 24路设备
            {
                // Positions must have at least 24 entries. Here the current pose, not the
                // reference, fills _defauts, and the cast truncates a value such as 90.6 to 90.
                _defauts[i + 2] = (byte)Positions[i];
            }

            //置空上一次的信息标志
            Last_Block = new TextBlock();
            // From here on the handlers no longer turn the model, so applying the current pose
            // below updates command bytes, labels and the write flag only.
            Is_Need_Change_Model = false;
            //滑块更新
            LeftThighSlider.Value = Positions[0];
            LeftLegSlider.Value = Positions[1];
            LeftAnkleSlider.Value = Positions[2];
            RightThighSlider.Value = Positions[3];
            RightLegSlider.Value = Positions[4];
            RightAnkleSlider.Value = Positions[5];
            LeftArmSlider.Value = Positions[6];
            RightArmSlider.Value = Positions[7];
            LeftBottomSlider.Value = Positions[8];
            LeftFootSlider.Value = Positions[9];
            RightBottomSlider.Value = Positions[10];
            RightFootSlider.Value = Positions[11];
            BackArmLeftSlider.Value = Positions[12];
            LeftHandSlider.Value = Positions[13];
            BackArmRightSlider.Value = Positions[14];
            RightHandSlider.Value = Positions[15];
            HeadSlider.Value = Positions[16];
            Extra_Adaptor_Slider17.Value = Positions[17];
            Extra_Adaptor_Slider18.Value = Positions[18];
            Extra_Adaptor_Slider19.Value = Positions[19];
            Extra_Adaptor_Slider20.Value = Positions[20];
            Extra_Adaptor_Slider21.Value = Positions[21];
            Extra_Adaptor_Slider22.Value = Positions[22];
            Extra_Adaptor_Slider23.Value = Positions[23];

            //各部件旋转到统一位置
            RotateLegLeft(-180.0);
            RotateLegRight(180.0);
            RotateAnkelLeft(90.0);
            RotateAnkelRight(90.0);
            RotateElbowLeft(90.0);
            RotateElbowRight(-90.0);
            RotateHandLeft(180.0);
            RotateHandRight(-180);
            RotateChest00(170);
            RotateChest01(-100);
            ServoChest(12);
            RotateKneeLeft(90.0);
            RotateKneeRight(90.0);
            //将所有部件的初始画刷保存起来
            Save_All_Brushes();
            // Set before either worker starts, as in the other constructor; here PositionWorker is
            // started before FreeModeWorker.
            Is_Initializing = true;
            //创建串口通讯线程
            PositionWorker = new BackgroundWorker();
            PositionWorker.WorkerReportsProgress = true;
            PositionWorker.DoWork += new DoWorkEventHandler(PositionWorker_DoWork);
            PositionWorker.ProgressChanged += new ProgressChangedEventHandler(PositionWorker_ProgressChanged);
            PositionWorker.RunWorkerAsync();

            //创建自由模式的线程
            FreeModeWorker.RunWorkerAsync();
        }
        #endregion

        #region 状态更改方法
        /// <summary>
        /// 通讯出错时释放端口并关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PositionWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread because the worker was started from the constructor. The only
            // progress report PositionWorker makes is for a failed write. The handler therefore
            // drops the stream reference, so neither worker loop touches the device again, raises
            // IsError for the caller and closes the window.
            if (iStream != null)
            {
                iStream = null;
            }
            IsError = true;
            // Close raises the Closing event, which the constructor subscribed to
            // PositionEditWindow_Closing.
            Close();
        }
        #endregion

        #region 主线程部分
        /// <summary>
        /// 与设备通讯的主线程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PositionWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Each pass sleeps 500 ms before looking at the write flag. At most one frame goes out
            // per pass, and several slider moves within that time collapse into a single write of
            // the latest Adaptor_Positions.
            while (Is_Conntinue)
            {
                System.Threading.Thread.Sleep(500);
                if (Is_To_Write)
                {
                    // With no stream or with Is_Connected false the flag stays set and nothing is
                    // sent on this pass.
                    if ((iStream != null) && (Is_Connected))
                    {
                        // The flag is cleared before the frame is encoded, so a slider change made
                        // during the write sets it again and goes out on a later pass instead of
                        // being lost.
                        Is_To_Write = false;
                        //准备数据
                        byte[] dataToSend = new byte[27];
                        dataToSend[0] = 0x1b;
                        dataToSend[1] = 0x01;
                        for (int i = 2; i < dataToSend.Length; i++)
                            dataToSend[i] = Adaptor_Positions[i];
                        // The whole Adaptor_Positions array, header and counter byte included, is
                        // what gets encoded and written.
                        byte[] _USB_Data = UsbDataTransfer.DataToUSB(Adaptor_Positions);
                        //执行动作
                        try
                        {
                            iStream.Write(_USB_Data);
                        }
                        catch (Exception ex)
                        {
                            // ReportProgress hands the failure to the UI thread, which nulls
                            // iStream and closes the window. This loop keeps polling but stops
                            // writing once iStream is null.
                            PositionWorker.ReportProgress(0);
                        }
                        // Byte 26 was zeroed at construction; after a send, it is reset to 0
                        // whenever it equals 50.
                        if (Adaptor_Positions[26] == 50)
                        {
                            Adaptor_Positions[26] = 0;
                        }
                    }
                }
            }
        }
        #endregion

        #region 自由模式
        /// <summary>
        /// Starts or ends free mode by setting FreeCmd for FreeModeWorker. Entering queues command
        /// 1 and disables the Agree and Cancel buttons. Leaving queues command 2 and disables this
        /// button until the worker reports code 4, which re-enables all three.
        /// </summary>
        private void FreeButton_Click(object sender, RoutedEventArgs e)
        {
            if (Is_Free_Mode == false)
            {
                Is_Free_Mode = true;
                AgreeButton.IsEnabled = false;
                CancelButton.IsEnabled = false;
                FreeCmd = 1;
                FreeButton.Content = "退出模式";
            }
            else
            {
                // Command 2 starts the worker's read-back sequence 2, then 4, then 3, which ends
                // free mode after the device's angles reach the sliders or after an exception in
                // the worker.
                FreeCmd = 2;
                FreeButton.IsEnabled = false;
                FreeButton.Content = "手动模式";
            }
        }

        /// <summary>
        /// The UI-thread half of the free-mode exchange. Code 1 means outputData holds 24 freshly
        /// read angles, code 4 means the exchange is over and the buttons can be restored, and any
        /// other code is ignored.
        /// </summary>
        private void FreeModeWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 1)
            {
                // outputData holds bytes, so each slider receives a whole value from 0 to 255.
                // Each slider handler that runs copies it back into Adaptor_Positions and raises
                // Is_To_Write, so PositionWorker resends the read-back pose.
                LeftThighSlider.Value = outputData[0];
                LeftLegSlider.Value = outputData[1];
                LeftAnkleSlider.Value = outputData[2];
                RightThighSlider.Value = outputData[3];
                RightLegSlider.Value = outputData[4];
                RightAnkleSlider.Value = outputData[5];
                LeftArmSlider.Value = outputData[6];
                RightArmSlider.Value = outputData[7];
                LeftBottomSlider.Value = outputData[8];
                LeftFootSlider.Value = outputData[9];
                RightBottomSlider.Value = outputData[10];
                RightFootSlider.Value = outputData[11];
                BackArmLeftSlider.Value = outputData[12];
                LeftHandSlider.Value = outputData[13];
                BackArmRightSlider.Value = outputData[14];
                RightHandSlider.Value = outputData[15];
                HeadSlider.Value = outputData[16];
                Extra_Adaptor_Slider17.Value = outputData[17];
                Extra_Adaptor_Slider18.Value = outputData[18];
                Extra_Adaptor_Slider19.Value = outputData[19];
                Extra_Adaptor_Slider20.Value = outputData[20];
                Extra_Adaptor_Slider21.Value = outputData[21];
                Extra_Adaptor_Slider22.Value = outputData[22];
                Extra_Adaptor_Slider23.Value = outputData[23];
                // Command 3 is set only after all 24 sliders hold the read-back values, so the
                // worker's exit command follows the slider update.
                FreeCmd = 3;
            }
            else if (e.ProgressPercentage == 4)
            {
                // Code 4 comes from both the normal exit and the worker's exception path, so the
                // same reset restores the buttons and clears FreeCmd in either case.
                AgreeButton.IsEnabled = true;
                CancelButton.IsEnabled = true;
                FreeCmd = -1;
                Is_Free_Mode = false;
                FreeButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// The background half of free mode. Every 100 ms, while a stream exists and Is_Free_Mode
        /// is set, it acts on FreeCmd by writing a two-byte command encoded by
        /// UsbDataTransfer.DataToUSB. The first byte is 0x02; the second is 0x08 to enter, 0x0a to
        /// request angles or 0x09 to exit. In state 4 it reads the device's reply.
        /// </summary>
        private void FreeModeWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            //需要发送的数组
            byte[] dataToSend = new byte[2];
            byte[] _USB_Data;
            Collection<byte> ReceiveCollection = new Collection<byte>();
            //退出进入模式发送指令的次数
            int EnterModeTimes = 0;
            int ExitModeTimes = -1;
            //计时器
            int DelayValue = 0;
            //是否需要接受信息
            bool NeedReq = false;
            //是否可能成功接受到信息了
            bool IsReqPossibly = false;
            // Is_Conntinue is the only loop condition, so this worker keeps polling for the
            // window's lifetime until that flag becomes false.
            while (Is_Conntinue)
            {
                System.Threading.Thread.Sleep(100);
                if ((iStream != null) && Is_Free_Mode)
                {
                    try
                    {
                    // Commands 1, 2 and 3 each replace FreeCmd after acting, so each is sent once
                    // per request; state 4 stays in place until a valid reply arrives.
                    switch (FreeCmd)
                    {
                        case 1://发送进入命令
                            dataToSend[0] = 0x02;
                            dataToSend[1] = 0x08;
                            _USB_Data = UsbDataTransfer.DataToUSB(dataToSend);
                            iStream.Write(_USB_Data);
                            FreeCmd = -1;
                            break;
                        case 2://发送读取命令
                            dataToSend[0] = 0x02;
                            dataToSend[1] = 0x0a;
                            _USB_Data = UsbDataTransfer.DataToUSB(dataToSend);
                            iStream.Write(_USB_Data);
                            // Moving straight to state 4 makes the next pass, about 100 ms later,
                            // start reading the reply.
                            FreeCmd = 4;
                            break;
                        case 3://发送退出命令
                            dataToSend[0] = 0x02;
                            dataToSend[1] = 0x09;
                            _USB_Data = UsbDataTransfer.DataToUSB(dataToSend);
                            iStream.Write(_USB_Data);
                            FreeCmd = -1;
                            // Free mode is cleared here in the worker before the UI sees code 4,
                            // so from the next pass the loop stops acting on FreeCmd.
                            Is_Free_Mode = false;
                            FreeModeWorker.ReportProgress(4);
                            break;
                        case 4://接收硬件角度值
                            ExitModeTimes = 0;
                            DelayValue = 0;
                            // Each read attempt waits a further 50 ms on top of the loop's 100 ms,
                            // so retries run about every 150 ms while FreeCmd stays 4.
                            System.Threading.Thread.Sleep(50);
                            //通讯准备资源
                            byte[] _inputData = new byte[64];
                            int _Output_Value;
                            try
                            {
                                // A read that throws breaks out of the switch with FreeCmd still
                                // 4, so the next pass simply tries again.
                                _Output_Value = iStream.Read(_inputData, 0, 64);
                            }
                            catch (Exception ex)
                            {
                                IsReqPossibly = false;
                                break;
                            }
                            byte[] CMD_Temp = UsbDataTransfer.USBToData(_inputData);
                            // Only a decoded reply of exactly 26 bytes is accepted: two leading
                            // bytes followed by 24 angles. Any other length leaves FreeCmd at 4,
                            // and the read is retried.
                            if (CMD_Temp.Length == 26)
                            {
                                IsReqPossibly = true;
                                NeedReq = true;
                                //如果符合条件将数据转存
                                outputData = new byte[24];
                                // Skip(2) drops the two leading bytes, so decoded byte 2 becomes
                                // channel 0 and decoded byte 25 becomes channel 23.
                                CMD_Temp.Skip(2).ToArray().CopyTo(outputData, 0);
                                // The state is reset before the report, so nothing more is sent
                                // until the UI answers with FreeCmd 3, and that answer is never
                                // overwritten.
                                FreeCmd = -1;
                                // IsReqPossibly was set true just above, so this reports code 1,
                                // which loads the sliders on the UI thread.
                                FreeModeWorker.ReportProgress(IsReqPossibly ? 1 : 2);
                                ReceiveCollection.Clear();
                                NeedReq = false;

                                //处理状态变量
                                ExitModeTimes = -1;
                                IsReqPossibly = false;
                            }
                            break;
                        default:
                            break;
                    }
                    }
                    catch (Exception)
                    {
                        // Any other exception, such as a failed command write, abandons free mode
                        // and reports code 4 so the UI re-enables its buttons.
                        FreeCmd = -1;
                        Is_Free_Mode = false;
                        FreeModeWorker.ReportProgress(4);
                    }
                }
            }
        }
        #endregion

        #region 滑动条滑动时指令变化
        /// <summary>
        /// 左上肢大腿
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeftThighRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Channel 0: when the model is to follow, its part turns by reference minus slider,
            // e.g. reference 125 and slider 100 pass 25. The truncated value goes to
            // Adaptor_Positions[2], the channel index plus 2, and Is_To_Write makes PositionWorker
            // send it.
            if (Is_Need_Change_Model)
                RotateBottomLeft(Proof_Positions[0] - LeftThighSlider.Value);
            // The int cast drops the fraction, e.g. 99.8 becomes 99. The byte cast keeps values 0
            // to 255 unchanged; in an unchecked context larger ones wrap, e.g. 300 becomes 44.
            int value = (int)LeftThighSlider.Value;
            // Is_Initializing is false during the constructors, so parts are selected only for
            // slider changes made after setup.
            if (Is_Initializing)
                Select_Organ("Bottom_Left");
            Adaptor_Positions[2] = (byte)value;
            Is_To_Write = true;
            // The null check keeps the handler from failing if it runs before the label exists,
            // for example while InitializeComponent is still building the window.
            if (Num_Label_LeftThigh != null)
                Num_Label_LeftThigh.Text = value.ToString();
            // Is_Move_Model and MovingModel record the part this slider last moved, using a name
            // without the underscore that Select_Organ receives.
            this.Is_Move_Model = true;
            this.MovingModel = "BottomLeft";
        }
        /// <summary>
        /// 左上肢大腿上的小腿
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeftLegRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Channel 1 follows the same pattern: its part turns by reference minus slider, and
            // the value goes to Adaptor_Positions[3].
            if (Is_Need_Change_Model)
                RotateThighLeft(Proof_Positions[1] - LeftLegSlider.Value);
            int value = (int)LeftLegSlider.Value;
            if (Is_Initializing)
                Select_Organ("Thigh_Left");
            Adaptor_Positions[3] = (byte)value;
            Is_To_Write = true;
            if (Num_Label_LeftLeg != null)
                Num_Label_LeftLeg.Text = value.ToString();
            this.Is_Move_Model = true;
            this.MovingModel = "ThighLeft";
        }
        /// <summary>
        /// 左上肢小腿上的脚
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeftAnkleRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Channel 2 turns its part by slider minus reference, the opposite sign to channel 0.
            // It also sets a second joint from d = reference minus slider: d from 0 to 60 gives d
            // × 1.5 (0 to 90), d below 0 gives 0, and d above 60 gives 90. With reference 35 and
            // slider 5, d is 30 and that joint gets 45.
            if (Is_Need_Change_Model)
            {
                RotateLegLeft(LeftAnkleSlider.Value - Proof_Positions[2]);
                if ((Proof_Positions[2] - LeftAnkleSlider.Value >= 0) && (Proof_Positions[2] - LeftAnkleSlider.Value <= 60))
                {
                    RotateKneeLeft((Proof_Positions[2] - LeftAnkleSlider.Value) * 1.5);
                }
                else if (Proof_Positions[2] - LeftAnkleSlider.Value < 0)
                {
                    RotateKneeLeft(0);
                }
                else if (Proof_Positions[2] - LeftAnkleSlider.Value > 60)
                {
                    RotateKneeLeft(90);
                }
            }
            int value = (int)LeftAnkleSlider.Value;
            if (Is_Initializing)
                Select_Organ("Leg_Left");
            // Stored at index 4, two past the channel number, as in every handler here.
            Adaptor_Positions[4] = (byte)value;
            Is_To_Write = true;
            if (Num_Label_LeftAnkel != null)
                Num_Label_LeftAnkel.Text = value.ToString();
            this.Is_Move_Model = true;
            this.MovingModel = "LegLeft";
        }
        /// <summary>
        /// 右下肢大腿
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RightThighRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Channel 3 turns by slider minus reference; with reference 60 and slider 90 the part
            // turns by 30. The value goes to Adaptor_Positions[5].
            if (Is_Need_Change_Model)
                RotateAnkelLeft(RightThighSlider.Value - Proof_Positions[3]);
            int value = (int)RightThighSlider.Value;
            if (Is_Initializing)
                Select_Organ("Ankel_Left");
            Adaptor_Positions[5] = (byte)value;
            Is_To_Write = true;
            if (Num_Label_RightThigh != null)
                Num_Label_RightThigh.Text = value.ToString();
            this.Is_Move_Model = true;
            this.MovingModel = "AnkelLeft";
        }
        /// <summary>
        /// 右下肢大腿上的小腿
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RightLegRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Channel 4 turns by slider minus reference and stores its value at
            // Adaptor_Positions[6].
            if (Is_Need_Change_Model)
                RotateFootLeft(RightLegSlider.Value - Proof_Positions[4]);

            int value = (int)RightLegSlider.Value;
            if (Is_Initializing)
                Select_Organ("Foot_Left");
            Adaptor_Positions[6] = (byte)value;
            Is_To_Write = true;
            if (Num_Label_RightLeg != null)
                Num_Label_RightLeg.Text = value.ToString();
            this.Is_Move_Model = true;
            this.MovingModel = "FootLeft";
        }
        /// <summary>
        /// 右下肢小腿上的脚
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RightAnkleRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Channel 5 turns by reference minus slider and stores its value at
            // Adaptor_Positions[7].
            if (Is_Need_Change_Model)
                RotateBottomRight(Proof_Positions[5] - RightAnkleSlider.Value);
            int value = (int)RightAnkleSlider.Value;
            if (Is_Initializing)
                Select_Organ("Bottom_Right");
            Adaptor_Positions[7] = (byte)value;
            Is_To_Write = true;
            if (Num_Label_RightAnkel != null)
                Num_Label_RightAnkel.Text = value.ToString();
            this.Is_Move_Model = true;
            this.MovingModel = "BottomRight";
        }
        /// <summary>
        /// 左上猞肩大臂
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeftArmRotated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Channel 6 turns by reference minus slider and stores its value at
            // Adaptor_Positions[8].
            if (Is_Need_Change_Model)
                RotateThighRight(Proof_Positions[6] - LeftArmSlider.Value);
            int value = (int)LeftArmSlider.Value;
            if (Is_Initializing)
                Select_Organ("Thigh_Right");
            Adaptor_Positions[8] = (byte)value;
            Is_To_Write = true;
            if (Num_Label_LeftShoulder != null)
                Num_Label_LeftShoulder.Text = value.ToString();
            this.Is_Move_Model = true;
            this.MovingModel = "ThighRight";
        }
        /// <summary>
        /// 右上猞肩大臂上的小臂
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RightArmRotated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Channel 7 mirrors channel 2 with the signs swapped: its part turns by reference
            // minus slider, and d = slider minus reference drives the second joint. That joint
            // gets d × 1.5 for d from 0 to 60, 0 below that and 90 above. With reference 215 and
            // slider 235, d is 20 and the joint gets 30.
            if (Is_Need_Change_Model)
            {
                RotateLegRight(Proof_Positions[7] - RightArmSlider.Value);
                if ((RightArmSlider.Value - Proof_Positions[7] >= 0) && (RightArmSlider.Value - Proof_Positions[7] <= 60))
                {
                    RotateKneeRight((RightArmSlider.Value - Proof_Positions[7]) * 1.5);
                }
                else if (RightArmSlider.Value - Proof_Positions[7] < 0)
                {
                    RotateKneeRight(0);
                }
                else if (RightArmSlider.Value - Proof_Positions[7] > 60)
                {
                    RotateKneeRight(90);
                }
            }
            if (Is_Initializing)
                Select_Organ("Leg_Right");
            int value = (int)RightArmSlider.Value;
            // The slider value is cast straight to byte here; for values 0 to 255 this gives the
            // same byte as casting the truncated value.
            Adaptor_Positions[9] = (byte)RightArmSlider.Value;
            Is_To_Write = true;
            if (Num_Label_RightShoulder != null)
                Num_Label_RightShoulder.Text = value.ToString();
            this.Is_Move_Model = true;
            this.MovingModel = "LegRight";
        }
        /// <summary>
        /// 左上猞肩
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeftBottomRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Channel 8 turns by reference minus slider and stores its value at
            // Adaptor_Positions[10].
            if (Is_Need_Change_Model)
                RotateAnkelRight(Proof_Positions[8] - LeftBottomSlider.Value);
            int value = (int)LeftBottomSlider.Value;
            if (Is_Initializing)
                Select_Organ("Ankel_Right");
            Adaptor_Positions[10] = (byte)value;
            Is_To_Write = true;
            if (Num_Label_LeftButtom != null)
                Num_Label_LeftButtom.Text = value.ToString();
            this.Is_Move_Model = true;
            this.MovingModel = "AnkelRight";
        }
        /// <summary>
        /// 左上猞肩上的前臂
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeftFootRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Channel 9 turns by reference minus slider and stores its value at
            // Adaptor_Positions[11].
            if (Is_Need_Change_Model)
                RotateFootRight(Proof_Positions[9] - LeftFootSlider.Value);
            int value = (int)LeftFootSlider.Value;
            if (Is_Initializing)
                Select_Organ("Foot_Right");
            Adaptor_Positions[11] = (byte)value;
            Is_To_Write = true;
            if (Num_Label_LeftFoot != null)
                Num_Label_LeftFoot.Text = value.ToString();
            this.Is_Move_Model = true;
            this.MovingModel = "FootRight";
        }
        /// <summary>
        /// 右上猞肩
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RightBottomRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Channel 10 turns by reference minus slider and stores its value at
            // Adaptor_Positions[12].
            if (Is_Need_Change_Model)
                RotateShoulderLeft(Proof_Positions[10] - RightBottomSlider.Value);

            int value = (int)RightBottomSlider.Value;
            if (Is_Initializing)
                Select_Organ("Shoulder_Left");
            Adaptor_Positions[12] = (byte)value;
            Is_To_Write = true;
            if (Num_Label_RightButtom != null)
                Num_Label_RightButtom.Text = value.ToString();
            this.Is_Move_Model = true;
            this.MovingModel = "ShoulderLeft";
        }
        /// <summary>
        /// 右上猞肩上的前臂
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RightFootRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Channel 11 turns by reference minus slider and stores its value at
            // Adaptor_Positions[13].
            if (Is_Need_Change_Model)
                RotateArmLeft(Proof_Positions[11] - RightFootSlider.Value);
            int value = (int)RightFootSlider.Value;
            if (Is_Initializing)
                Select_Organ("Arm_Left");
            Adaptor_Positions[13] = (byte)value;
            Is_To_Write = true;
            if (Num_Label_RightFoot != null)
                Num_Label_RightFoot.Text = value.ToString();
            this.Is_Move_Model = true;
            this.MovingModel = "ArmLeft";
        }
        /// <summary>
        /// 左猞猁的上背臂
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeftBackArmRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Channel 12 turns by slider minus reference; with reference 215 and slider 200 the
            // part turns by -15. The value goes to Adaptor_Positions[14].
            if (Is_Need_Change_Model)
                RotateElbowLeft(BackArmLeftSlider.Value - Proof_Positions[12]);
            int value = (int)BackArmLeftSlider.Value;
            if (Is_Initializing)
                Select_Organ("Elbow_Left");
            Adaptor_Positions[14] = (byte)value;
            Is_To_Write = true;
            if (Num_Label_LeftUpperArm != null)
                Num_Label_LeftUpperArm.Text = value.ToString();
            this.Is_Move_Model = true;
            this.MovingModel = "ElbowLeft";
        }
        /// <summary>
        /// 左猞猁上背臂上的手
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeftHandRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Channel 13 scales its offset by 1.2: reference 10 and slider 60 give (10 - 60) × 1.2
            // = -60. The value goes to Adaptor_Positions[15].
            if (Is_Need_Change_Model)
                RotateHandLeft(((Proof_Positions[13] - LeftHandSlider.Value) * 1.2));
            int value = (int)LeftHandSlider.Value;
            if (Is_Initializing)
                Select_Organ("Hand_Left");
            Adaptor_Positions[15] = (byte)value;
            Is_To_Write = true;
            if (Num_Label_LeftHand != null)
                Num_Label_LeftHand.Text = value.ToString();
            this.Is_Move_Model = true;
            this.MovingModel = "HandLeft";
        }
        #endregion
    }
}
