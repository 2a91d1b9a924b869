/*
 * Keeps 24 servo channels in step across sliders, a 3D model and a byte buffer, and exchanges that
 * buffer with a USB device through two polling background workers. The constructor loads rest
 * positions, builds Adaptor_Positions from them, sets the sliders and starts both workers. Each
 * slider handler may turn a model part by its distance from rest, stores its value at channel
 * index plus 2 and raises Is_To_Write. PositionWorker sends the buffer when that flag is up.
 * FreeModeWorker sends commands chosen by FreeCmd and reads samples that its ProgressChanged
 * copies into sliders whose Lockers entry is 0. These flags are plain fields shared by the UI
 * thread and both worker threads.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace WPFPriviRel
{
    public partial class PositionEditControl : UserControl
    {
        // 声明事件处理函数委托到事件依赖属性
        public event ExitEventHandler ExitEvent;

        // 激活事件
        public virtual void OnExitEvent(ExitEventArgs e)
        {
            // 如果已经有方法赋于了该处理器，则激活
            if (ExitEvent != null)
            {
                ExitEvent(this, e);
            }
        }

        #region Fields

        /// <summary>
        /// When false, slider handlers skip every Rotate call and update only the byte buffer and
        /// the number labels, so the model keeps its pose.
        /// </summary>
        private Boolean Is_Need_Move_Model = false;
        /// <summary>
        /// Becomes true at the end of the constructor. From then on, each slider change also
        /// selects its model part by calling Select_Organ.
        /// </summary>
        private Boolean Is_Initializing = false;
        private System.Collections.ObjectModel.Collection<Brush> Model_Brush = new System.Collections.ObjectModel.Collection<Brush>();

        //记录3D模型的各个关节仿真坐标
        Point3D RightShoulder_CenterPoint = new Point3D(0, 83.956, 20.031);         //右肩坐标
        Point3D RightShoulder_CenterPoint_Now = new Point3D(0, 83.956, 20.031);     //右肩当前坐标
        
        Point3D RightBackArm_CenterPoint = new Point3D(-72.646, 83.956, 15.865);    //星际特工雅西怪模型的右肩后支点坐标
        Point3D RightBackArm_CenterPoint_Now = new Point3D(-72.646, 83.956, 15.865);//星际特工雅西怪模型的右肩后支点已经变化后的当前支点坐标
        Point3D LeftBackArm_CenterPoint = new Point3D(71.862, 83.833, -19.997);     //左支点反转后坐标

        Quaternion RightBackArm_Quaternion = new Quaternion(new Vector3D(0, 0, 1), 0);      //星际特工雅西怪右肩后支点的初始旋转矩阵
        Quaternion RightBackArm_Quaternion_Now = new Quaternion(new Vector3D(0, 0, 1), 0);  //星际特工雅西怪右肩后支点已经移动后的矩阵

        Vector3D RightBackArm_Vector = new Vector3D(0, 0, 1);   //右侧支点向量
       
        double[] servos = new double[3];        //3个坐标值
      
        double[] LastSlider = new double[25];       //预留坐标值
        double[] Sliders = new double[17];          //实际显示在3d图上的所有滑块值
        
        /// <summary>
        /// Rest value for each of the 24 channels. Slider handlers turn their model part by the
        /// slider's distance from this value, so a slider at rest gives a turn of 0. The two arm
        /// handlers are the exception: they add a fixed offset of 15.
        /// </summary>
        double[] Proof_Positions = new double[24];  //各舵机的初始位置值
        /// <summary>
        /// Per-channel lock state, all 0 at start. FreeModeWorker_ProgressChanged enables a slider
        /// only when its entry is 1, and lets sampled data overwrite the slider only when its entry
        /// is 0. Channels 20 and 21 ignore this array there.
        /// </summary>
        byte[] Lockers = new byte[24];     //设置锁定的舵机

        Point LastCursorPosition = new Point(0, 0);         //记录上次点击的鼠标点

        TextBlock Last_Block = new TextBlock();             //记录上个点击的3D关节实体，用于该变3D关节实体颜色

        bool Is_Move_Camera = false;        //控制相机移动
        bool Is_Move_Model = false;         //控制仿真模型移动
        bool[] LockedOnes = new bool[24];   //锁定舵机操作
        /// <summary>
        /// Every slider handler stores its model part name here and sets Is_Move_Model. The
        /// constructor clears this again as its last step.
        /// </summary>
        string MovingModel = "";            //用于保存正在移动的仿真模型关节

        #endregion

        #region Properties

        public bool Is_Window_Canceled = false; //窗口取消Event标记

        #region Public Vars
        public int SpeedLevel = 0;      //四挡速度等级
        public int TimeDelayed = 0;     //延迟时间
        public int Music_Bit = 0;       //音乐类型
        public int Music_State = 0;     //音乐状态
        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Order matters here. Rest values come first, then the buffer and sliders built from them,
        /// then the arm offsets and brushes. Only then are Is_Initializing and the workers set, so
        /// any handler fired while the sliders get their start values skips Select_Organ, and the
        /// loops start with a filled buffer.
        /// </summary>
        public PositionEditControl()
        {
            InitializeComponent();

            TimeTextBox.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(TimeTextBox_PreviewKeyDown);

            MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(MainWindow_MouseRightButtonUp);
            MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(MainWindow_MouseLeftButtonUp);

            Trans.ClickEvent += new TransButton.ClickEventHandler(Trans_ClickEvent);

            // FreeModeWorker reports progress so that sampled values reach the sliders on the UI
            // thread.
            FreeModeWorker = new BackgroundWorker();
            FreeModeWorker.WorkerReportsProgress = true;
            FreeModeWorker.ProgressChanged += FreeModeWorker_ProgressChanged;
            FreeModeWorker.DoWork += FreeModeWorker_DoWork;

            // While Is_Connected is false, the position loop sends nothing, even when Is_To_Write
            // is set.
            Is_Connected = false;
            //星际特工的所有的可控舵机的初始位置状态
            Proof_Positions[0] = 125;    //左大腿
            Proof_Positions[1] = 125;    //左小腿
            Proof_Positions[2] = 215;    //左脚
            Proof_Positions[3] = 145;    //右大腿
            Proof_Positions[4] = 125;    //右小腿
            Proof_Positions[5] = 125;    //右脚
            Proof_Positions[6] = 125;    //左手
            Proof_Positions[7] = 35;     //右手
            Proof_Positions[8] = 105;    //左前肢
            Proof_Positions[9] = 125;    //左脚
            Proof_Positions[10] = 195;   //右前肢
            Proof_Positions[11] = 150;   //右脚
            Proof_Positions[12] = 125;   //左大臂
            Proof_Positions[13] = 165;   //左小臂
            Proof_Positions[14] = 55;    //右大臂
            Proof_Positions[15] = 100;   //右小臂
            Proof_Positions[16] = 125;   //头部
            Proof_Positions[17] = 85;    //右手
            Proof_Positions[18] = 210;   //左手
            Proof_Positions[19] = 180;   //腰部
            Proof_Positions[20] = 0;     //背部锅盖
            
            // Channels 21 to 23 have no named rest value and start at 0.
            for (int i = 0; i < 3; i++)
            {
                Proof_Positions[21 + i] = 0;
            }

            // Adaptor_Positions holds two header bytes, then the 24 channel values at indices 2 to
            // 25, then one more byte at 26. For example, Proof_Positions[3] = 145 lands at index
            // 5.
            Adaptor_Positions[0] = 0xFD;
            Adaptor_Positions[1] = 8;       //初始位置状态下给予8

            for (int i = 0; i < 24; i++)
            {
                // Each rest value is cast to a byte. All rest values set above lie within 0 to
                // 255, so none wraps.
                Adaptor_Positions[i + 2] = (byte)Proof_Positions[i];
            }
            Adaptor_Positions[26] = 40;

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
          
            Head_TextBlock.Foreground = LeftAnkel_TextBlock.Foreground;//清除最后选择的控件及单位的颜色
            Extra_Adaptor23.Foreground = LeftAnkel_TextBlock.Foreground;
            Speed_TextBlock.Foreground = LeftAnkel_TextBlock.Foreground;
            Delay_TextBlock.Foreground = LeftAnkel_TextBlock.Foreground;

            Last_Block = new TextBlock();    //清除上次被点击过的单元格颜色

            // These starting offsets match the -15 and +15 terms in RightFootRoatated and
            // RightHandRoatated, so a slider at rest reproduces this pose. With RightFootSlider at
            // 150, RotateArmLeft gets 150 - 150 - 15 = -15.
            RotateArmLeft(-15);
            RotateArmRight(15);

            Save_All_Brushes();

            Is_Initializing = true;

            Continue_RadioButton.IsChecked = true;

            PositionWorker = new BackgroundWorker();        //持续工作的定期检查USB串口
            PositionWorker.WorkerReportsProgress = true;
            PositionWorker.DoWork += PositionWorker_DoWork; //持续工作函数
            PositionWorker.ProgressChanged += PositionWorker_ProgressChanged;

            // Both loops run while Is_Conntinue is true. They are started last, after every field
            // they read has its start value.
            PositionWorker.RunWorkerAsync();        //启动持续运行BackWorker
            FreeModeWorker.RunWorkerAsync();

            MovingModel = "";
        }

        #region Workers

        /// <summary>
        /// Runs on the UI thread after PositionWorker reports a failed write. Clearing iStream also
        /// halts FreeModeWorker, whose loop works only while iStream is non-null. Setting stopping
        /// keeps the position loop from sending again, and ExitEvent then passes code 4 to
        /// listeners.
        /// </summary>
        void PositionWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (iStream != null)        //确保关闭程序时分开线程不会错误运行
            {
                iStream = null;
            }
            stopping = true;
            OnExitEvent(new ExitEventArgs(4));
        }

        /// <summary>
        /// Polls every 500 ms. Slider changes within one interval collapse into a single send of
        /// the latest buffer, because the loop checks only whether the flag is set, not how often
        /// it was set.
        /// </summary>
        void PositionWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            while (Is_Conntinue)
            {
                System.Threading.Thread.Sleep(500);
                // All four conditions must hold: a pending change, an open stream, a connection,
                // and no earlier write failure.
                if (Is_To_Write && (iStream != null) && Is_Connected && !stopping)     //向开发板写位置数据，这是个持续工作的线程
                {
                    // The flag is cleared before sending, so a slider change during the write
                    // raises it again and gets its own send on the next pass.
                    Is_To_Write = false;
                    byte[] rd = new byte[27];  //27
                    rd[0] = 27;
                    rd[1] = 1;
                    for (int i = 2; i < rd.Length; i++)
                    {
                        rd[i] = Adaptor_Positions[i];
                    }
                    // The full Adaptor_Positions buffer, header bytes included, is encoded and
                    // written as one packet.
                    byte[] data = UsbDataTransfer.DataToUSB(Adaptor_Positions);       //进入USBdatatransfer进行bit转换

                    try
                    {
                        iStream.Write(data);
                    }
                    catch (System.Exception e1)
                    {
                        // ReportProgress hands the failure to PositionWorker_ProgressChanged on
                        // the UI thread, which shuts the link down. This loop itself keeps
                        // sleeping until Is_Conntinue is false.
                        PositionWorker.ReportProgress(0);
                    }
                    // A 50 in byte 26 is sent once and then reset to 0, even if the write failed.
                    // The start value 40 is left as it is.
                    if (Adaptor_Positions[26] == 50)
                    {
                        Adaptor_Positions[26] = 0;
                    }
                }
            }
        }


        /// <summary>
        /// Runs on the UI thread after each sample. It re-enables the buttons and lock boxes, sets
        /// each slider's IsEnabled from its Lockers entry, and, with progress 1, copies sampled
        /// bytes into every slider whose entry is 0.
        /// </summary>
        void FreeModeWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

            ConfirmButton.IsEnabled = true;
            CancelButton.IsEnabled = true;
            ReadPositionButton.IsEnabled = true;           
            
            LeftThighSlider.IsEnabled = Lockers[0] == 1 ? true : false;
            LeftLegSlider.IsEnabled = Lockers[1] == 1 ? true : false;
            LeftAnkleSlider.IsEnabled = Lockers[2] == 1 ? true : false;
            RightThighSlider.IsEnabled = Lockers[3] == 1 ? true : false;
            RightLegSlider.IsEnabled = Lockers[4] == 1 ? true : false;
            RightAnkleSlider.IsEnabled = Lockers[5] == 1 ? true : false;
            LeftArmSlider.IsEnabled = Lockers[6] == 1 ? true : false;
            RightArmSlider.IsEnabled = Lockers[7] == 1 ? true : false;
            LeftBottomSlider.IsEnabled = Lockers[8] == 1 ? true : false;
            LeftFootSlider.IsEnabled = Lockers[9] == 1 ? true : false;
            RightBottomSlider.IsEnabled = Lockers[10] == 1 ? true : false;
            RightFootSlider.IsEnabled = Lockers[11] == 1 ? true : false;
            BackArmLeftSlider.IsEnabled = Lockers[12] == 1 ? true : false;
            LeftHandSlider.IsEnabled = Lockers[13] == 1 ? true : false;
            BackArmRightSlider.IsEnabled = Lockers[14] == 1 ? true : false;
            RightHandSlider.IsEnabled = Lockers[15] == 1 ? true : false;
            HeadSlider.IsEnabled = Lockers[16] == 1 ? true : false;
            Extra_Adaptor_Slider17.IsEnabled = Lockers[17] == 1 ? true : false;
            Extra_Adaptor_Slider18.IsEnabled = Lockers[18] == 1 ? true : false;
            Extra_Adaptor_Slider19.IsEnabled = Lockers[19] == 1 ? true : false;
            // Sliders 20 and 21 stay enabled whatever their Lockers entries say. Their lock boxes
            // are disabled, and the sample below never overwrites them.
            Extra_Adaptor_Slider20.IsEnabled = true;
            Extra_Adaptor_Slider21.IsEnabled = true;
            Extra_Adaptor_Slider22.IsEnabled = Lockers[22] == 1 ? true : false;
            Extra_Adaptor_Slider23.IsEnabled = Lockers[23] == 1 ? true : false;

            Lock0.IsEnabled = true;
            Lock1.IsEnabled = true;
            Lock2.IsEnabled = true;
            Lock3.IsEnabled = true;
            Lock4.IsEnabled = true;
            Lock5.IsEnabled = true;
            Lock6.IsEnabled = true;
            Lock7.IsEnabled = true;
            Lock8.IsEnabled = true;
            Lock9.IsEnabled = true;
            Lock10.IsEnabled = true;
            Lock11.IsEnabled = true;
            Lock12.IsEnabled = true;
            Lock13.IsEnabled = true;
            Lock14.IsEnabled = true;
            Lock15.IsEnabled = true;
            Lock16.IsEnabled = true;
            Lock17.IsEnabled = true;
            Lock18.IsEnabled = true;
            Lock19.IsEnabled = true;

            Lock20.IsEnabled = false;
            Lock21.IsEnabled = false;
            Lock22.IsEnabled = true;
            Lock23.IsEnabled = true;
            
            // FreeModeWorker_DoWork reports 1 for each sample. Any other progress value leaves all
            // slider values untouched, and only the enable states and brushes are reset.
            if (e.ProgressPercentage == 1)
            {
                // An entry of 0 means the device's reading wins. With Lockers[0] = 0 and
                // outputData[0] = 130, LeftThighSlider moves to 130; with Lockers[0] = 1, the
                // user's value stays.
                LeftThighSlider.Value = Lockers[0] == 0 ? outputData[0] : LeftThighSlider.Value;  
                LeftLegSlider.Value = Lockers[1] == 0 ? outputData[1] : LeftLegSlider.Value;
                LeftAnkleSlider.Value = Lockers[2] == 0 ? outputData[2] : LeftAnkleSlider.Value;
                RightThighSlider.Value = Lockers[3] == 0 ? outputData[3] : RightThighSlider.Value;
                RightLegSlider.Value = Lockers[4] == 0 ? outputData[4] : RightLegSlider.Value;
                RightAnkleSlider.Value = Lockers[5] == 0 ? outputData[5] : RightAnkleSlider.Value;
                LeftArmSlider.Value = Lockers[6] == 0 ? outputData[6] : LeftArmSlider.Value;
                RightArmSlider.Value = Lockers[7] == 0 ? outputData[7] : RightArmSlider.Value;
                LeftBottomSlider.Value = Lockers[8] == 0 ? outputData[8] : LeftBottomSlider.Value;
                LeftFootSlider.Value = Lockers[9] == 0 ? outputData[9] : LeftFootSlider.Value;
                RightBottomSlider.Value = Lockers[10] == 0 ? outputData[10] : RightBottomSlider.Value;
                RightFootSlider.Value = Lockers[11] == 0 ? outputData[11] : RightFootSlider.Value;
                BackArmLeftSlider.Value = Lockers[12] == 0 ? outputData[12] : BackArmLeftSlider.Value;
                LeftHandSlider.Value = Lockers[13] == 0 ? outputData[13] : LeftHandSlider.Value;
                BackArmRightSlider.Value = Lockers[14] == 0 ? outputData[14] : BackArmRightSlider.Value;
                RightHandSlider.Value = Lockers[15] == 0 ? outputData[15] : RightHandSlider.Value;
                HeadSlider.Value = Lockers[16] == 0 ? outputData[16] : HeadSlider.Value;
                Extra_Adaptor_Slider17.Value = Lockers[17] == 0 ? outputData[17] : Extra_Adaptor_Slider17.Value;
                Extra_Adaptor_Slider18.Value = Lockers[18] == 0 ? outputData[18] : Extra_Adaptor_Slider18.Value;
                Extra_Adaptor_Slider19.Value = Lockers[19] == 0 ? outputData[19] : Extra_Adaptor_Slider19.Value;
                Extra_Adaptor_Slider22.Value = Lockers[22] == 0 ? outputData[22] : Extra_Adaptor_Slider22.Value;
                Extra_Adaptor_Slider23.Value = Lockers[23] == 0 ? outputData[23] : Extra_Adaptor_Slider23.Value;
            }
            else
            { }
            Reset_All_Brushes();
        }

        /// <summary>
        /// Polls every 100 ms while the port is open and free mode is on, acting on FreeCmd.
        /// Commands go out as two bytes {2, n} encoded by UsbDataTransfer.DataToUSB: 1 sends 8, 2
        /// sends 10 and moves on to reading, and 3 sends 9 and leaves free mode.
        /// </summary>
        void FreeModeWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            byte[] data = new byte[2];
            byte[] rd;

            Collection<byte> outputDataCollection = new Collection<byte>();

            int i = 0;
            int Successful_Tag = -1;
            int BackLoads_Qishu = 0;

            bool Is_InOpen = false;
            bool SeriesPart = false;

            while (Is_Conntinue)
            {
                System.Threading.Thread.Sleep(100);

                if ((iStream != null) && (Is_Free_Mode))    //USB通讯端口开着并且处于自由动作模式
                {
                    try
                    {
                    // A FreeCmd that matches no case, such as -1, does nothing, so the loop just
                    // idles until another value is set.
                    switch (FreeCmd)
                    {
                        case 1:
                            data[0] = 2;
                            data[1] = 8;
                            rd = UsbDataTransfer.DataToUSB(data);
                            iStream.Write(rd);
                            FreeCmd = -1;
                            break;

                        case 2:         //自检
                            data[0] = 2;
                            data[1] = 10;
                            rd = UsbDataTransfer.DataToUSB(data);
                            iStream.Write(rd);
                            // After the 10 command, the next pass, about 100 ms later, reads a
                            // sample in case 4.
                            FreeCmd = 4;
                            break;

                        case 3:         //离开自由动作模式
                            data[0] = 2;
                            data[1] = 9;		//断电命令
                            rd = UsbDataTransfer.DataToUSB(data);
                            iStream.Write(rd);
                            FreeCmd = -1;
                            // Clearing Is_Free_Mode and iStream ends free-mode work. It also stops
                            // PositionWorker from writing, since that loop needs a non-null
                            // iStream.
                            Is_Free_Mode = false;
                            iStream = null;
                            break;

                        case 4:         //返回采样的值
                            Successful_Tag = 0;
                            BackLoads_Qishu = 0;
                            {
                                // This extra 50 ms wait means that, while FreeCmd stays 4, reads
                                // are at least 150 ms apart.
                                System.Threading.Thread.Sleep(50);
                                byte[] Read_Bytes = new byte[64];
                                try
                                {
                                    iStream.Read(Read_Bytes, 0, 64);        //从iStream中读取64字节数据
                                }
                                catch (System.Exception ex)
                                {
                                    Is_InOpen = false;
                                    // This break leaves the switch, not a loop. FreeCmd stays 4,
                                    // so the read is tried again on the next pass.
                                    break;
                                }

                                byte[] Results = UsbDataTransfer.USBToData(Read_Bytes);     //采样读缓存
                                // Only a decoded result of exactly 26 bytes counts as a sample.
                                // Bytes 2 to 25 become the 24 channel values, so Results[2] ends
                                // up in outputData[0].
                                if (Results.Length == 26)
                                {
                                    Is_InOpen = true;
                                    SeriesPart = true;

                                    outputData = new byte[24];
                                    System.Array.Copy(Results, 2, outputData, 0, 24);

                                    // Is_InOpen was just set to true, so this reports 1 and the UI
                                    // copies the values.
                                    FreeModeWorker.ReportProgress(Is_InOpen == true ? 1 : 2);

                                    outputDataCollection.Clear();
                                    SeriesPart = false;
                                    // Back to idle: another sample is read only after FreeCmd is
                                    // set to 2 or 4 again.
                                    FreeCmd = -1;        //Wait for the new sample.
                                    Successful_Tag = -1;
                                    Is_InOpen = false;
                                }
                                else
                                {
                                    // A result of any other length is dropped. FreeCmd stays 4, so
                                    // reading repeats on the next pass.
                                    break;
                                }
                            }
                            break;
                    }
                    }
                    catch (System.Exception)
                    {
                        // FreeCmd is left as it was, so the command is tried again on the next
                        // pass.
                    }
                }
            }
        }

        #endregion

        private void Trans_ClickEvent(object sender, TransButton.ClickEventArgs e)
        {
            if (e.Type == 1)        //Position Mode changing
            {
            }
            else
            {
            }
        }

        #region Untility

        /// <summary>
        /// Every slider handler here follows the same pattern. It optionally turns the linked model
        /// part, truncates the slider value to a whole number (124.7 becomes 124), stores it as one
        /// byte at channel index plus 2, raises Is_To_Write for PositionWorker, shows the number
        /// and records the moving part. This one is channel 0 at byte 2. The model turns by rest
        /// minus value, so 135 gives 125 - 135 = -10.
        /// </summary>
        private void LeftThighRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                RotateBottomLeft(Proof_Positions[0] - LeftThighSlider.Value);
            }

            Int32 angle = (Int32)LeftThighSlider.Value;
            if (Is_Initializing) 
            {
                Select_Organ("Bottom_Left");
            }

            // The byte is stored before Is_To_Write is raised, so the send that the flag triggers
            // carries the new value.
            Adaptor_Positions[2] = (byte)angle;
            Is_To_Write = true;

            if(Num_Label_LeftThigh != null)
            {
                Num_Label_LeftThigh.Text = angle.ToString();
            }

            Is_Move_Model = true;
            MovingModel = "BottomLeft";           
        }

        /// <summary>
        /// Channel 1 at byte 3, turning by rest minus value: 110 gives 125 - 110 = 15.
        /// </summary>
        private void LeftLegRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                RotateThighLeft(Proof_Positions[1] - LeftLegSlider.Value);
            }

            Int32 angle = (Int32)LeftLegSlider.Value;
            if (Is_Initializing) 
            {
                Select_Organ("Thigh_Left");
            }
            Adaptor_Positions[3] = (byte)angle;     
            Is_To_Write = true;

            if (Num_Label_LeftLeg != null)
            {
                Num_Label_LeftLeg.Text = angle.ToString();
            }

            Is_Move_Model = true;
            MovingModel = "ThighLeft";
        }

        /// <summary>
        /// Channel 2 at byte 4. The lower part turns by value minus rest. The knee follows the
        /// opposite difference, d = rest - value, scaled by 1.5 and held to 0 to 90. With rest 215,
        /// a value of 185 gives d = 30 and a knee of 45; 150 gives d = 65 and the limit 90; 230
        /// gives d = -15 and a knee of 0.
        /// </summary>
        private void LeftAnkleRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                RotateLegLeft(LeftAnkleSlider.Value - Proof_Positions[2]);
                if (Proof_Positions[2] - LeftAnkleSlider.Value >= 0 && Proof_Positions[2] - LeftAnkleSlider.Value <= 60)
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

            Int32 angle = (Int32)LeftAnkleSlider.Value;

            if (Is_Initializing) 
            {
                Select_Organ("Leg_Left");
            }
            Adaptor_Positions[4] = (byte)angle;      
            Is_To_Write = true;

            if (Num_Label_LeftAnkel != null)
            {
                Num_Label_LeftAnkel.Text = angle.ToString();
            }

            Is_Move_Model = true;
            MovingModel = "LegLeft";           
        }

        /// <summary>
        /// Channel 3 at byte 5, turning by rest minus value: 155 gives 145 - 155 = -10.
        /// </summary>
        private void RightThighRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                RotateAnkelLeft(Proof_Positions[3] - RightThighSlider.Value);
            }

            Int32 angle = (Int32)RightThighSlider.Value;

            if (Is_Initializing) 
            {
                Select_Organ("Ankel_Left");
            }
            Adaptor_Positions[5] = (byte)angle;     
            Is_To_Write = true;

            if (Num_Label_RightThigh != null)
            {
                Num_Label_RightThigh.Text = angle.ToString();
            }

            Is_Move_Model = true;
            MovingModel = "AnkelLeft";
        }

        /// <summary>
        /// Channel 4 at byte 6, turning by rest minus value: 135 gives -10.
        /// </summary>
        private void RightLegRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                RotateFootLeft(Proof_Positions[4] - RightLegSlider.Value);
            }

            Int32 angle = (Int32)RightLegSlider.Value;

            if (Is_Initializing) 
            {
                Select_Organ("Foot_Left");
            }
            Adaptor_Positions[6] = (byte)angle;     
            Is_To_Write = true;

            if (Num_Label_RightLeg != null)
            {
                Num_Label_RightLeg.Text = angle.ToString();
            }

            Is_Move_Model = true;
            MovingModel = "FootLeft";
        }

        /// <summary>
        /// Channel 5 at byte 7, turning by rest minus value.
        /// </summary>
        private void RightAnkleRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                RotateBottomRight(Proof_Positions[5] - RightAnkleSlider.Value);
            }

            Int32 angle = (Int32)RightAnkleSlider.Value;

            if (Is_Initializing) 
            {
                Select_Organ("Bottom_Right");
            }
            Adaptor_Positions[7] = (byte)angle;      
            Is_To_Write = true;

            if (Num_Label_RightAnkel != null)
            {
                Num_Label_RightAnkel.Text = angle.ToString();
            }

            Is_Move_Model = true;
            MovingModel = "BottomRight";
        }

        /// <summary>
        /// Channel 6 at byte 8. Here the turn is value minus rest, so 135 gives 10.
        /// </summary>
        private void LeftArmRotated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                RotateThighRight(LeftArmSlider.Value - Proof_Positions[6]);
            }

            Int32 angle = (Int32)LeftArmSlider.Value;

            if (Is_Initializing) 
            {
                Select_Organ("Thigh_Right");
            }
            Adaptor_Positions[8] = (byte)angle;     
            Is_To_Write = true;

            if (Num_Label_LeftShoulder != null)
            {
                Num_Label_LeftShoulder.Text = angle.ToString();
            }

            Is_Move_Model = true;
            MovingModel = "ThighRight";
        }

        /// <summary>
        /// Channel 7 at byte 9. The lower part turns by rest minus value, and the knee by d = value
        /// - rest times 1.5, held to 0 to 90. With rest 35, a value of 55 gives d = 20 and a knee
        /// of 30, and anything above 95 gives 90.
        /// </summary>
        private void RightArmRotated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                RotateLegRight(Proof_Positions[7] - RightArmSlider.Value);
                if (RightArmSlider.Value - Proof_Positions[7] >= 0 && RightArmSlider.Value - Proof_Positions[7] <= 60)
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
            {
                Select_Organ("Leg_Right");
            }
                    
            Int32 angle = (Int32)RightArmSlider.Value;
            Adaptor_Positions[9] = (byte)RightArmSlider.Value;   
            Is_To_Write = true;

            if (Num_Label_RightShoulder != null)
            {
                Num_Label_RightShoulder.Text = angle.ToString();
            }

            Is_Move_Model = true;
            MovingModel = "LegRight";
        }

        /// <summary>
        /// Channel 8 at byte 10, turning by value minus rest: 115 gives 10.
        /// </summary>
        private void LeftBottomRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                RotateAnkelRight(LeftBottomSlider.Value - Proof_Positions[8]);
            }

            Int32 angle = (Int32)LeftBottomSlider.Value;

            if (Is_Initializing) 
            {
                Select_Organ("Ankel_Right");
            }
            Adaptor_Positions[10] = (byte)angle;     
            Is_To_Write = true;

            if (Num_Label_LeftButtom != null)
            {
                Num_Label_LeftButtom.Text = angle.ToString();
            }

            Is_Move_Model = true;
            MovingModel = "AnkelRight";
        }

        /// <summary>
        /// Channel 9 at byte 11, turning by rest minus value.
        /// </summary>
        private void LeftFootRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                RotateFootRight(Proof_Positions[9] - LeftFootSlider.Value);
            }

            Int32 angle = (Int32)LeftFootSlider.Value;
            
            if (Is_Initializing) 
            {
                Select_Organ("Foot_Right");
            }
            Adaptor_Positions[11] = (byte)angle;     
            Is_To_Write = true;

            if (Num_Label_LeftFoot != null)
            {
                Num_Label_LeftFoot.Text = angle.ToString();
            }

            Is_Move_Model = true;
            MovingModel = "FootRight";
        }

        /// <summary>
        /// Channel 10 at byte 12, turning by rest minus value: 185 gives 195 - 185 = 10.
        /// </summary>
        private void RightBottomRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                RotateShoulderLeft(Proof_Positions[10] - RightBottomSlider.Value);
            }

            Int32 angle = (Int32)RightBottomSlider.Value;
            
            if (Is_Initializing) 
            {
                Select_Organ("Shoulder_Left");
            }
            Adaptor_Positions[12] = (byte)angle;     
            Is_To_Write = true;

            if (Num_Label_RightButtom != null)
            {
                Num_Label_RightButtom.Text = angle.ToString();
            }

            Is_Move_Model = true;
            MovingModel = "ShoulderLeft";
        }

        /// <summary>
        /// Channel 11 at byte 13. The model turn is value minus rest minus 15, which matches the
        /// constructor's RotateArmLeft(-15), so the pose is unchanged at rest.
        /// </summary>
        private void RightFootRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                RotateArmLeft(RightFootSlider.Value - Proof_Positions[11] - 15);
            }

            Int32 angle = (Int32)RightFootSlider.Value;

            if (Is_Initializing) 
            {
                Select_Organ("Arm_Left");
            }
            Adaptor_Positions[13] = (byte)angle;     
            Is_To_Write = true;

            if (Num_Label_RightFoot != null)
            {
                Num_Label_RightFoot.Text = angle.ToString();
            }

            Is_Move_Model = true;
            MovingModel = "ArmLeft";
        }

        /// <summary>
        /// Channel 12 at byte 14, turning by value minus rest.
        /// </summary>
        private void LeftBackArmRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                RotateElbowLeft(BackArmLeftSlider.Value - Proof_Positions[12]);
            }
            
            Int32 angle = (Int32)BackArmLeftSlider.Value;

            if (Is_Initializing) 
            {
                Select_Organ("Elbow_Left");
            }
            Adaptor_Positions[14] = (byte)angle;     
            Is_To_Write = true;

            if (Num_Label_LeftUpperArm != null)
            {
                Num_Label_LeftUpperArm.Text = angle.ToString();
            }

            Is_Move_Model = true;
            MovingModel = "ElbowLeft";
        }

        /// <summary>
        /// Channel 13 at byte 15. The turn is value minus rest, scaled by 1.2, so 175 gives (175 -
        /// 165) times 1.2 = 12.
        /// </summary>
        private void LeftHandRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                RotateHandLeft((LeftHandSlider.Value - Proof_Positions[13]) * 1.2);
            }

            Int32 angle = (Int32)LeftHandSlider.Value;

            if (Is_Initializing) 
            {
                Select_Organ("Hand_Left");
            }
            Adaptor_Positions[15] = (byte)angle;     
            Is_To_Write = true;

            if (Num_Label_LeftHand != null)
            {
                Num_Label_LeftHand.Text = angle.ToString();
            }

            Is_Move_Model = true;
            MovingModel = "HandLeft";
        }

        /// <summary>
        /// Channel 14 at byte 16, turning by value minus rest: 65 gives 10.
        /// </summary>
        private void RightBackArmRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                RotateShoulderRight(BackArmRightSlider.Value - Proof_Positions[14]);
            }

            Int32 angle = (Int32)BackArmRightSlider.Value;

            if (Is_Initializing) 
            {
                Select_Organ("Shoulder_Right");
            }
            Adaptor_Positions[16] = (byte)BackArmRightSlider.Value;     
            Is_To_Write = true;

            if (Num_Label_RightUpperArm != null)
            {
                Num_Label_RightUpperArm.Text = angle.ToString();
            }

            Is_Move_Model = true;
            MovingModel = "ShoulderRight";
        }

        /// <summary>
        /// Channel 15 at byte 17. The turn is value minus rest plus 15, matching the constructor's
        /// RotateArmRight(15): at 100 the call gets 15.
        /// </summary>
        private void RightHandRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                RotateArmRight(RightHandSlider.Value - Proof_Positions[15] + 15);
            }

            Int32 angle = (Int32)RightHandSlider.Value;

            if (Is_Initializing) 
            {
                Select_Organ("Arm_Right");
            }
            Adaptor_Positions[17] = (byte)RightHandSlider.Value;     
            Is_To_Write = true;

            if (Num_Label_RightHand != null)
            {
                Num_Label_RightHand.Text = angle.ToString();
            }

            Is_Move_Model = true;
            MovingModel = "ArmRight";
        }

        /// <summary>
        /// Channel 16 at byte 18, turning by value minus rest. Is_To_Write is raised after the byte
        /// and label are updated.
        /// </summary>
        private void HeadRoatated(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                RotateElbowRight(HeadSlider.Value - Proof_Positions[16]);
            }

            Int32 angle = (Int32)HeadSlider.Value;

            if (Is_Initializing) 
            {
                Select_Organ("Elbow_Right");
            }
            Adaptor_Positions[18] = (byte)angle;     
            
            if (Num_Label_Head != null)
            {
                Num_Label_Head.Text = angle.ToString();
            }

            Is_To_Write = true;
            Is_Move_Model = true;
            MovingModel = "ElbowRight";
        }

        /// <summary>
        /// Channel 17 at byte 19. The turn is value minus rest, scaled by 1.2: 95 gives (95 - 85)
        /// times 1.2 = 12.
        /// </summary>
        private void Extra_Adaptor_Slider17_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                RotateHandRight((Extra_Adaptor_Slider17.Value - Proof_Positions[17]) * 1.2);
            }

            Int32 angle = (Int32)Extra_Adaptor_Slider17.Value;

            if (Is_Initializing) 
            {
                Select_Organ("Hand_Right");
            }
            Adaptor_Positions[19] = (byte)angle;     
            
            if (Num_Label_Extra_Adaptor17 != null)
            {
                Num_Label_Extra_Adaptor17.Text = angle.ToString();
            }

            Is_To_Write = true;
            Is_Move_Model = true;
            MovingModel = "HandRight";
        }

        /// <summary>
        /// Channel 18 at byte 20, turning by rest minus value: 200 gives 210 - 200 = 10.
        /// </summary>
        private void Extra_Adaptor_Slider18_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Is_Need_Move_Model)
            {
                RotateChest00(Proof_Positions[18] - Extra_Adaptor_Slider18.Value);
            }

            Int32 angle = (Int32)Extra_Adaptor_Slider18.Value;
            
            if (Is_Initializing) 
            {
                Select_Organ("Chest00");
            }
            Adaptor_Positions[20] = (byte)angle;     
            
            if (Num_Label_Extra_Adaptor18 != null)
            {
                Num_Label_Extra_Adaptor18.Text = angle.ToString();
            }

            Is_To_Write = true;
            Is_Move_Model = true;
            MovingModel = "Chest00";
        }

        #endregion

        #endregion
    }
}
