/*
 * Edits a 24-value robot posture in a WPF window, where sliders move a 3D model and fill a shared
 * byte buffer that two background loops exchange with a HID stream. One of three constructors
 * loads a default, downloaded or walking posture into Proof_Positions, Walk_Positions,
 * Adaptor_Positions, _defauts and the sliders, then starts both workers last. A slider handler
 * writes its value into Adaptor_Positions and raises Is_To_Write, and PositionWorker sends the
 * buffer on its next 500 ms cycle; a failed write closes the window through progress 0.
 * FreeModeWorker follows the FreeCmd states, which FreeButton_Click and the progress handler
 * change on the UI thread. Both loops run while Is_Conntinue stays true.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Controls;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Windows.Media.Media3D;
using System.Threading;

namespace WPFPriviRel {
  /// <summary>
  /// PrimalPositionEditWindow.xaml 的交互逻辑
  /// </summary>
  public partial class PrimalPositionEditWindow : Window {

    #region 成员变量

    /// <summary>
    /// 判断当前是否为初始化值
    /// </summary>
    private bool Is_Initializing = false;

    /// <summary>
    /// 需要高亮显示的刷子
    /// </summary>
    private Collection<Brush> Model_Brush = new Collection<Brush>();

    /// <summary>
    /// 自动位置恢复
    /// </summary>
    private BackgroundWorker backgroundworker1 = new BackgroundWorker();

    /// <summary>
    /// 还原自动模式
    /// </summary>
    private BackgroundWorker backgroundworker2 = new BackgroundWorker();

    /// <summary>
    /// 定义右肩锁好中点坐标
    /// </summary>
    private Point3D RightShoulder_CenterPoint = new Point3D(0, 83.956, 20.031);

    /// <summary>
    /// 定义右肩旋转前的中点坐标
    /// </summary>
    private Point3D RightShoulder_CenterPoint_Now = new Point3D(0, 83.956, 20.031);

    /// <summary>
    /// 定义右后臂中心点坐标
    /// </summary>
    private Point3D RightBackArm_CenterPoint = new Point3D(-72.646, 83.956, 15.865);

    /// <summary>
    /// 定义旋转前右后臂中心点坐标
    /// </summary>
    private Point3D RightBackArm_CenterPoint_Now = new Point3D(-72.646, 83.956, 15.865);

    /// <summary>
    /// 定义左后臂模型中心点坐标
    /// </summary>
    private Point3D LeftBackArm_CenterPoint = new Point3D(71.862, 83.833, -19.997);

    /// <summary>
    /// 定义右后臂四元数
    /// </summary>
    private Quaternion RightBackArm_Quaternion = new Quaternion(new Vector3D(0, 0, 1), 0);

    /// <summary>
    /// 定义旋转前右后臂四元数
    /// </summary>
    private Quaternion RightBackArm_Quaternion_Now = new Quaternion(new Vector3D(0, 0, 1), 0);

    /// <summary>
    /// 定义四元数矢量
    /// </summary>
    private Vector3D RightBackArm_Vector = new Vector3D(0, 0, 1);

    /// <summary>
    /// 定义转换成机器人空间坐标的上肢位置
    /// </summary>
    private double[] servos = new double[3];

    /// <summary>
    /// 定义前一个滑动块的值
    /// </summary>
    private double[] LastSlider = new Double[24];

    /// <summary>
    /// 定义当前的滑动快的值
    /// </summary>
    private double[] Sliders = new Double[17];

    /// <summary>
    /// 定义初始姿态
    /// </summary>
    private double[] Proof_Positions = new double[24];

    /// <summary>
    /// 定义行走的姿态
    /// </summary>
    private double[] Walk_Positions = new double[24];

    /// <summary>
    /// 定义鼠标的位置
    /// </summary>
    private Point LastCursorPosition = new Point(0, 0);

    /// <summary>
    /// 定义最后被点击的控件
    /// </summary>
    private TextBlock Last_Block = new TextBlock();

    /// <summary>
    /// 是否移动摄像机
    /// </summary>
    private bool Is_Move_Camera = false;

    /// <summary>
    /// 是否按下模型
    /// </summary>
    private bool Is_Move_Model = false;

    /// <summary>
    /// 发生异常
    /// </summary>
    public bool IsError = false;

    /// <summary>
    /// 记录当前正在移动的动力模块
    /// </summary>
    private string MovingModel = "";

    /// <summary>
    /// 定义上一个高亮模型的材质
    /// </summary>
    private DiffuseMaterial LastMat = new DiffuseMaterial();

    /// <summary>
    /// 定义上一个高亮模型的刷子
    /// </summary>
    private Brush LastBrush = Brushes.White;

    /// <summary>
    /// 判断当前是否需要移动模型
    /// </summary>
    private bool Is_Need_Change_Model = false;

    /// <summary>
    /// Set to true only at the end of the walking-posture constructor; the other two constructors
    /// leave it false.
    /// </summary>
    private bool Is_Walk = false;

    /// <summary>
    /// Manual-mode state shared by the UI thread and FreeModeWorker: -1 idle, 1 send the enter
    /// command, 2 send the read request, 4 wait for the reply, 3 send the exit command. A click
    /// sets 1 or 2, the worker moves 2 to 4 and 4 back to -1, and progress 1 on the UI thread sets
    /// 3.
    /// </summary>
    private int FreeCmd = -1;

    public bool Is_Window_Canceled = false;

    /// <summary>
    /// 速度视图
    /// </summary>
    public int SpeedLevel = 0;

    /// <summary>
    /// 时间延迟视图
    /// </summary>
    public int TimeDelayed = 0;

    /// <summary>
    /// 下载的初始姿态
    /// </summary>
    public double[] Downloaded_Primal_Positions = new double[24];
    #endregion

    #region 构造函数

    /// <summary>
    /// 不需要传任何参数的构造函数
    /// </summary>
    public PrimalPositionEditWindow ( ) {

      // Must come first, because it creates every slider, label and button that the rest of the
      // constructor touches.
      InitializeComponent ( );
      // While this is true, the slider assignments below make the shown slider handlers rotate
      // their model parts as well as fill Adaptor_Positions.
      Is_Need_Change_Model = true;
      this.FreeModeWorker = new BackgroundWorker ( );
      // ReportProgress throws unless WorkerReportsProgress is true. Progress events are raised on
      // the UI thread that started the worker, so the handler can update sliders directly.
      this.FreeModeWorker.WorkerReportsProgress = true;
      this.FreeModeWorker.ProgressChanged += new ProgressChangedEventHandler ( this.FreeModeWorker_ProgressChanged );
      this.FreeModeWorker.DoWork += new DoWorkEventHandler ( this.FreeModeWorker_DoWork );

      // The two restore workers are only wired here; none of the constructors starts them.
      this.backgroundworker1.DoWork += new DoWorkEventHandler ( this.backgroundworker1_DoWork );
      this.backgroundworker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler ( this.backgroundworker1_RunWorkerCompleted );
      this.backgroundworker2.DoWork += new DoWorkEventHandler ( this.backgroundworker2_DoWork );
      this.backgroundworker2.RunWorkerCompleted += new RunWorkerCompletedEventHandler ( this.backgroundworker2_RunWorkerCompleted );
      this.MouseRightButtonUp += new MouseButtonEventHandler ( this.MainWindow_MouseRightButtonUp );
      this.MouseLeftButtonUp += new MouseButtonEventHandler ( this.MainWindow_MouseLeftButtonUp );
      this.Closing += new CancelEventHandler ( this.PositionEditWindow_Closing );
      // Is_To_Write starts false, so nothing is sent until a slider value changes. Is_Conntinue
      // must be true before the workers start, because both loops exit as soon as it is false.
      Is_To_Write = false;
      Is_Connected = true;
      Is_Conntinue = true;
      // Every default lies within 0–255, since the values are later cast to byte. Indexes 20 to 23
      // are zero.
      this.Proof_Positions [ 0 ] = 125;
      this.Proof_Positions [ 1 ] = 125;
      this.Proof_Positions [ 2 ] = 215;
      this.Proof_Positions [ 3 ] = 145;
      this.Proof_Positions [ 4 ] = 125;
      this.Proof_Positions [ 5 ] = 125;
      this.Proof_Positions [ 6 ] = 125;
      this.Proof_Positions [ 7 ] = 35;
      this.Proof_Positions [ 8 ] = 105;
      this.Proof_Positions [ 9 ] = 125;
      this.Proof_Positions [ 10 ] = 195;
      this.Proof_Positions [ 11 ] = 150;
      this.Proof_Positions [ 12 ] = 125;
      this.Proof_Positions [ 13 ] = 165;
      this.Proof_Positions [ 14 ] = 55;
      this.Proof_Positions [ 15 ] = 100;
      this.Proof_Positions [ 16 ] = 125;
      this.Proof_Positions [ 17 ] = 85;
      this.Proof_Positions [ 18 ] = 210;
      this.Proof_Positions [ 19 ] = 180;

      this.Proof_Positions [ 20 ] = 0;
      for ( int i = 0 ; i < 3 ; i++ ) {
        this.Proof_Positions [ 21 + i ] = 0;
      }
      // This assigns the same array, not a copy, so Downloaded_Primal_Positions always reads
      // whatever Proof_Positions holds.
      this.Downloaded_Primal_Positions = Proof_Positions;
      // Adaptor_Positions layout: bytes 0 and 1 are header bytes, and posture value i sits at byte
      // i+2 (indexes 2 to 25). For example, Proof_Positions[3] = 145 becomes Adaptor_Positions[5]
      // = 145. The (byte) cast drops any fraction.
      Adaptor_Positions [ 0 ] = 0x1b;
      Adaptor_Positions [ 1 ] = 1;
      for ( int index = 0 ; index < 24 ; index++ ) {
        Adaptor_Positions [ index + 2 ] = (byte) this.Proof_Positions [ index ];
      }
      // 0x1a is index 26, the byte right after the last posture value. It starts at 0, and
      // PositionWorker_DoWork resets it to 0 after it has gone out as 50.
      Adaptor_Positions [ 0x1a ] = 0;
      Adaptor_Positions [ 0 ] = 0x1b;
      // In the slider pass that follows, Is_Initializing is still false, so the handlers skip
      // Select_Organ. A ValueChanged handler runs only when the new value differs from the
      // slider's current one.
      Adaptor_Positions [ 1 ] = 1;
      //更改滑竿的值
      this.LeftThighSlider.Value = Proof_Positions [ 0 ];
      this.LeftLegSlider.Value = Proof_Positions [ 1 ];
      this.LeftAnkleSlider.Value = Proof_Positions [ 2 ];
      this.RightThighSlider.Value = Proof_Positions [ 3 ];
      this.RightLegSlider.Value = Proof_Positions [ 4 ];
      this.RightAnkleSlider.Value = Proof_Positions [ 5 ];
      this.LeftArmSlider.Value = Proof_Positions [ 6 ];
      this.RightArmSlider.Value = Proof_Positions [ 7 ];
      this.LeftBottomSlider.Value = Proof_Positions [ 8 ];
      this.LeftFootSlider.Value = Proof_Positions [ 9 ];
      this.RightBottomSlider.Value = Proof_Positions [ 10 ];
      this.RightFootSlider.Value = Proof_Positions [ 11 ];
      this.BackArmLeftSlider.Value = Proof_Positions [ 12 ];
      this.LeftHandSlider.Value = Proof_Positions [ 13 ];
      this.BackArmRightSlider.Value = Proof_Positions [ 14 ];
      this.RightHandSlider.Value = Proof_Positions [ 15 ];
      this.HeadSlider.Value = Proof_Positions [ 16 ];
      this.Extra_Adaptor_Slider17.Value = Proof_Positions [ 17 ];
      this.Extra_Adaptor_Slider18.Value = Proof_Positions [ 18 ];
      this.Extra_Adaptor_Slider19.Value = Proof_Positions [ 19 ];
      this.Extra_Adaptor_Slider20.Value = Proof_Positions [ 20 ];
      this.Extra_Adaptor_Slider21.Value = Proof_Positions [ 21 ];
      this.Extra_Adaptor_Slider22.Value = Proof_Positions [ 22 ];
      this.Extra_Adaptor_Slider23.Value = Proof_Positions [ 23 ];
      //组织通讯机器人的默认初始化协议
      _defauts [ 0x00 ] = (byte) 0xfd;
      // _defauts has the same shape as Adaptor_Positions, two header bytes and then posture value
      // i at index i+2, but its own header bytes. Here it is filled from the default posture.
      _defauts [ 0x01 ] = 0x08;
      for (int i = 0; i < 24; i++) {
        _defauts [ i + 2 ] = (byte) this.Proof_Positions [ i ];
      }
      //初始化模型方法
      Last_Block = new TextBlock ( );
      // With model changes off, this second pass rotates nothing. It assigns the same values as
      // the first pass, so the sliders already hold them and their handlers do not run again.
      this.Is_Need_Change_Model = false;
      //更改滑竿的值
      this.LeftThighSlider.Value = Proof_Positions [ 0 ];
      this.LeftLegSlider.Value = Proof_Positions [ 1 ];
      this.LeftAnkleSlider.Value = Proof_Positions [ 2 ];
      this.RightThighSlider.Value = Proof_Positions [ 3 ];
      this.RightLegSlider.Value = Proof_Positions [ 4 ];
      this.RightAnkleSlider.Value = Proof_Positions [ 5 ];
      this.LeftArmSlider.Value = Proof_Positions [ 6 ];
      this.RightArmSlider.Value = Proof_Positions [ 7 ];
      this.LeftBottomSlider.Value = Proof_Positions [ 8 ];
      this.LeftFootSlider.Value = Proof_Positions [ 9 ];
      this.RightBottomSlider.Value = Proof_Positions [ 10 ];
      this.RightFootSlider.Value = Proof_Positions [ 11 ];
      this.BackArmLeftSlider.Value = Proof_Positions [ 12 ];
      this.LeftHandSlider.Value = Proof_Positions [ 13 ];
      this.BackArmRightSlider.Value = Proof_Positions [ 14 ];
      this.RightHandSlider.Value = Proof_Positions [ 15 ];
      this.HeadSlider.Value = Proof_Positions [ 16 ];
      this.Extra_Adaptor_Slider17.Value = Proof_Positions [ 17 ];
      this.Extra_Adaptor_Slider18.Value = Proof_Positions [ 18 ];
      this.Extra_Adaptor_Slider19.Value = Proof_Positions [ 19 ];
      this.Extra_Adaptor_Slider20.Value = Proof_Positions [ 20 ];
      this.Extra_Adaptor_Slider21.Value = Proof_Positions [ 21 ];
      this.Extra_Adaptor_Slider22.Value = Proof_Positions [ 22 ];
      this.Extra_Adaptor_Slider23.Value = Proof_Positions [ 23 ];

      // Is_Initializing turns true only after the brushes are saved, so from now on each slider
      // move also calls Select_Organ.
      this.Save_All_Brushes ( );
      Is_Initializing = true;

      // Fixed arm angles are applied directly, independent of any slider value.
      this.RotateArmLeft ( -20 );
      this.RotateArmRight ( 20 );
      // The workers start only after the buffers, flags and sliders are ready, because both loops
      // read this shared state from their first iteration. PositionWorker is created here rather
      // than with the others.
      this.FreeModeWorker.RunWorkerAsync ( );
      this.PositionWorker = new BackgroundWorker ( );
      this.PositionWorker.WorkerReportsProgress = true;
      this.PositionWorker.DoWork += new DoWorkEventHandler ( this.PositionWorker_DoWork );
      this.PositionWorker.ProgressChanged += new ProgressChangedEventHandler ( this.PositionWorker_ProgressChanged );
      this.PositionWorker.RunWorkerAsync ( );

      // Reset because the slider handlers run during construction set MovingModel to the last part
      // they moved.
      this.MovingModel = "";
    }

    /// <summary>
    /// 需要传滑动数组初始值，主动姿态等参数
    /// </summary>
    /// <param name="Port">传入通讯串口</param>
    /// <param name="Positions">传入滑动数组初始值</param>
    /// <param name="Need_Change_Position">是否更改</param>
    /// <param name="_proofpositions">初始化姿态的值可能为空</param>
    public PrimalPositionEditWindow ( HidSharp.HidStream Port , double [ ] Positions , bool Need_Change_Position , double [ ] _proofpositions,int Speed_Value,int Delay_Value ) {
      // Preconditions: _proofpositions must be non-null with at most 24 elements, since CopyTo
      // into the 24-slot Proof_Positions throws otherwise; shorter arrays leave the rest at 0.
      // Positions must have at least 24 elements, because it is read at indexes 0 to 23.
      InitializeComponent ( );

      // The field keeps the caller's array itself, so any later change to that array is also
      // visible here.
      this.Downloaded_Primal_Positions = _proofpositions;
      this.Is_Need_Change_Model = true;
      this.FreeModeWorker = new BackgroundWorker ( );
      this.FreeModeWorker.WorkerReportsProgress = true;
      this.FreeModeWorker.ProgressChanged += new ProgressChangedEventHandler ( this.FreeModeWorker_ProgressChanged );
      this.FreeModeWorker.DoWork += new DoWorkEventHandler ( this.FreeModeWorker_DoWork );

      this.backgroundworker1.DoWork += new DoWorkEventHandler ( this.backgroundworker1_DoWork );
      this.backgroundworker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler ( this.backgroundworker1_RunWorkerCompleted );
      this.backgroundworker2.DoWork += new DoWorkEventHandler ( this.backgroundworker2_DoWork );
      this.backgroundworker2.RunWorkerCompleted += new RunWorkerCompletedEventHandler ( this.backgroundworker2_RunWorkerCompleted );
      this.MouseRightButtonUp += new MouseButtonEventHandler ( this.MainWindow_MouseRightButtonUp );
      this.MouseLeftButtonUp += new MouseButtonEventHandler ( this.MainWindow_MouseLeftButtonUp );
      this.Closing += new CancelEventHandler ( this.PositionEditWindow_Closing );
      Is_To_Write = false;
      Is_Connected = true;
      Is_Conntinue = true;

      //这个是下载样本的方法
      _proofpositions.CopyTo ( Proof_Positions , 0 );
      // The device buffer starts from the downloaded posture, not from Positions. The slider pass
      // further down overwrites the bytes that differ.
      Adaptor_Positions [ 0 ] = 0x1b;
      Adaptor_Positions [ 1 ] = 1;
      for (int i = 0; i < 24; i++) {
        Adaptor_Positions [ i + 2 ] = (byte) this.Proof_Positions [ i ];
      }
      Adaptor_Positions [ 0x1a ] = 0;
      Adaptor_Positions [ 0 ] = 0x1b;
      Adaptor_Positions [ 1 ] = 1;
      //更改滑竿的值
      this.LeftThighSlider.Value = Proof_Positions [ 0 ];
      // In this first pass each slider is set to its Proof_Positions value, so the rotation deltas
      // the shown handlers compute, proof minus slider or slider minus proof, are all 0.
      this.LeftLegSlider.Value = Proof_Positions [ 1 ];
      this.LeftAnkleSlider.Value = Proof_Positions [ 2 ];
      this.RightThighSlider.Value = Proof_Positions [ 3 ];
      this.RightLegSlider.Value = Proof_Positions [ 4 ];
      this.RightAnkleSlider.Value = Proof_Positions [ 5 ];
      this.LeftArmSlider.Value = Proof_Positions [ 6 ];
      this.RightArmSlider.Value = Proof_Positions [ 7 ];
      this.LeftBottomSlider.Value = Proof_Positions [ 8 ];
      this.LeftFootSlider.Value = Proof_Positions [ 9 ];
      this.RightBottomSlider.Value = Proof_Positions [ 10 ];
      this.RightFootSlider.Value = Proof_Positions [ 11 ];
      this.BackArmLeftSlider.Value = Proof_Positions [ 12 ];
      this.LeftHandSlider.Value = Proof_Positions [ 13 ];
      this.BackArmRightSlider.Value = Proof_Positions [ 14 ];
      this.RightHandSlider.Value = Proof_Positions [ 15 ];
      this.HeadSlider.Value = Proof_Positions [ 16 ];
      this.Extra_Adaptor_Slider17.Value = Proof_Positions [ 17 ];
      this.Extra_Adaptor_Slider18.Value = Proof_Positions [ 18 ];
      this.Extra_Adaptor_Slider19.Value = Proof_Positions [ 19 ];
      this.Extra_Adaptor_Slider20.Value = Proof_Positions [ 20 ];
      this.Extra_Adaptor_Slider21.Value = Proof_Positions [ 21 ];
      this.Extra_Adaptor_Slider22.Value = Proof_Positions [ 22 ];
      this.Extra_Adaptor_Slider23.Value = Proof_Positions [ 23 ];
      _proofpositions.CopyTo ( Proof_Positions , 0 );
      // The stream is stored before either worker starts. Both loops read iStream and skip device
      // I/O while it is null.
      iStream = Port;
      //组织通讯机器人的默认初始化协议
      _defauts [ 0x00 ] = (byte) 0xfd;
      // Unlike the default constructor, _defauts here holds the caller's Positions rather than the
      // downloaded proof posture.
      _defauts [ 0x01 ] = 0x08;
      for (int i = 0; i < 24; i++) {
        _defauts [ i + 2 ] = (byte) Positions [ i ];
      }
      //初始化模型方法
      Last_Block = new TextBlock ( );
      // The second pass loads Positions with model rotation off, so the shown handlers make no
      // rotation calls for these values. Each value that differs from the proof posture rewrites
      // its byte and sets Is_To_Write, so PositionWorker's first cycle sends Positions.
      this.Is_Need_Change_Model = false;
      //更改滑竿的值
      this.LeftThighSlider.Value = Positions [ 0 ];
      this.LeftLegSlider.Value = Positions [ 1 ];
      this.LeftAnkleSlider.Value = Positions [ 2 ];
      this.RightThighSlider.Value = Positions [ 3 ];
      this.RightLegSlider.Value = Positions [ 4 ];
      this.RightAnkleSlider.Value = Positions [ 5 ];
      this.LeftArmSlider.Value = Positions [ 6 ];
      this.RightArmSlider.Value = Positions [ 7 ];
      this.LeftBottomSlider.Value = Positions [ 8 ];
      this.LeftFootSlider.Value = Positions [ 9 ];
      this.RightBottomSlider.Value = Positions [ 10 ];
      this.RightFootSlider.Value = Positions [ 11 ];
      this.BackArmLeftSlider.Value = Positions [ 12 ];
      this.LeftHandSlider.Value = Positions [ 13 ];
      this.BackArmRightSlider.Value = Positions [ 14 ];
      this.RightHandSlider.Value = Positions [ 15 ];
      this.HeadSlider.Value = Positions [ 16 ];
      this.Extra_Adaptor_Slider17.Value = Positions [ 17 ];
      this.Extra_Adaptor_Slider18.Value = Positions [ 18 ];
      this.Extra_Adaptor_Slider19.Value = Positions [ 19 ];
      this.Extra_Adaptor_Slider20.Value = Positions [ 20 ];
      this.Extra_Adaptor_Slider21.Value = Positions [ 21 ];
      this.Extra_Adaptor_Slider22.Value = Positions [ 22 ];
      this.Extra_Adaptor_Slider23.Value = Positions [ 23 ];

      this.Save_All_Brushes ( );
      Is_Initializing = true;

      this.RotateArmLeft ( -20 );
      this.RotateArmRight ( 20 );
      this.FreeModeWorker.RunWorkerAsync ( );
      this.PositionWorker = new BackgroundWorker ( );
      this.PositionWorker.WorkerReportsProgress = true;
      this.PositionWorker.DoWork += new DoWorkEventHandler ( this.PositionWorker_DoWork );
      this.PositionWorker.ProgressChanged += new ProgressChangedEventHandler ( this.PositionWorker_ProgressChanged );
      this.PositionWorker.RunWorkerAsync ( );

      this.MovingModel = "";
    }

    /// <summary>
    /// 需要传步态动作的构造函数
    /// </summary>
    /// <param name="Port">传入通讯串口</param>
    /// <param name="_walkpositions">每个主动姿态的值</param>
    /// <param name="_proofpositions">初始化姿态的值可能为空</param>
    public PrimalPositionEditWindow ( HidSharp.HidStream Port , double [ ] _walkpositions , double [ ] _proofpositions ) {
      InitializeComponent ( );
      // The recommend button and its text are made visible only in the walking-posture
      // constructor.
      this.recomBtn.Visibility = System.Windows.Visibility.Visible;
      this.RecomText.Visibility = System.Windows.Visibility.Visible;
      // As in the other constructors, the public field holds a reference to the caller's array,
      // here the walking posture.
      this.Downloaded_Primal_Positions = _walkpositions;
      // Model changes stay off in both slider passes here; the model is posed instead by the fixed
      // rotation calls at the end.
      this.Is_Need_Change_Model = false;
      this.FreeModeWorker = new BackgroundWorker ( );
      this.FreeModeWorker.WorkerReportsProgress = true;
      this.FreeModeWorker.ProgressChanged += new ProgressChangedEventHandler ( this.FreeModeWorker_ProgressChanged );
      this.FreeModeWorker.DoWork += new DoWorkEventHandler ( this.FreeModeWorker_DoWork );

      this.backgroundworker1.DoWork += new DoWorkEventHandler ( this.backgroundworker1_DoWork );
      this.backgroundworker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler ( this.backgroundworker1_RunWorkerCompleted );
      this.backgroundworker2.DoWork += new DoWorkEventHandler ( this.backgroundworker2_DoWork );
      this.backgroundworker2.RunWorkerCompleted += new RunWorkerCompletedEventHandler ( this.backgroundworker2_RunWorkerCompleted );
      this.MouseRightButtonUp += new MouseButtonEventHandler ( this.MainWindow_MouseRightButtonUp );
      this.MouseLeftButtonUp += new MouseButtonEventHandler ( this.MainWindow_MouseLeftButtonUp );
      this.Closing += new CancelEventHandler ( this.PositionEditWindow_Closing );
      Is_To_Write = false;
      Is_Connected = true;
      Is_Conntinue = true;

      //这个是下载样本的方法
      _proofpositions.CopyTo ( Proof_Positions , 0 );
      //保存最原始的样本
      _walkpositions.CopyTo ( Walk_Positions , 0 );
      // _walkpositions must have exactly 24 elements: the earlier CopyTo throws if it is longer,
      // and this loop reads indexes 0 to 23. Adaptor_Positions starts from the walking posture.
      Adaptor_Positions [ 0 ] = 0x1b;
      Adaptor_Positions [ 1 ] = 1;
      for (int i = 0; i < 24; i++) {
        Adaptor_Positions [ i + 2 ] = (byte) _walkpositions [ i ];
      }
      Adaptor_Positions [ 0x1a ] = 0;
      Adaptor_Positions [ 0 ] = 0x1b;
      Adaptor_Positions [ 1 ] = 1;
      //更改滑竿的值
      this.LeftThighSlider.Value = Walk_Positions [ 0 ];
      this.LeftLegSlider.Value = Walk_Positions [ 1 ];
      this.LeftAnkleSlider.Value = Walk_Positions [ 2 ];
      this.RightThighSlider.Value = Walk_Positions [ 3 ];
      this.RightLegSlider.Value = Walk_Positions [ 4 ];
      this.RightAnkleSlider.Value = Walk_Positions [ 5 ];
      this.LeftArmSlider.Value = Walk_Positions [ 6 ];
      this.RightArmSlider.Value = Walk_Positions [ 7 ];
      this.LeftBottomSlider.Value = Walk_Positions [ 8 ];
      this.LeftFootSlider.Value = Walk_Positions [ 9 ];
      this.RightBottomSlider.Value = Walk_Positions [ 10 ];
      this.RightFootSlider.Value = Walk_Positions [ 11 ];
      this.BackArmLeftSlider.Value = Walk_Positions [ 12 ];
      this.LeftHandSlider.Value = Walk_Positions [ 13 ];
      this.BackArmRightSlider.Value = Walk_Positions [ 14 ];
      this.RightHandSlider.Value = Walk_Positions [ 15 ];
      this.HeadSlider.Value = Walk_Positions [ 16 ];
      this.Extra_Adaptor_Slider17.Value = Walk_Positions [ 17 ];
      this.Extra_Adaptor_Slider18.Value = Walk_Positions [ 18 ];
      this.Extra_Adaptor_Slider19.Value = Walk_Positions [ 19 ];
      this.Extra_Adaptor_Slider20.Value = Walk_Positions [ 20 ];
      this.Extra_Adaptor_Slider21.Value = Walk_Positions [ 21 ];
      this.Extra_Adaptor_Slider22.Value = Walk_Positions [ 22 ];
      this.Extra_Adaptor_Slider23.Value = Walk_Positions [ 23 ];
      _proofpositions.CopyTo ( Proof_Positions , 0 );
      iStream = Port;
      //组织通讯机器人的默认初始化协议
      _defauts [ 0x00 ] = (byte) 0xfd;
      _defauts [ 0x01 ] = 0x08;
      for (int i = 0; i < 24; i++) {
        // _defauts follows the walking posture here, while Proof_Positions keeps the downloaded
        // proof posture.
        _defauts [ i + 2 ] = (byte) Walk_Positions [ i ];
      }
      //初始化模型方法
      Last_Block = new TextBlock ( );
      this.Is_Need_Change_Model = false;
      //更改滑竿的值
      this.LeftThighSlider.Value = Walk_Positions [ 0 ];
      this.LeftLegSlider.Value = Walk_Positions [ 1 ];
      this.LeftAnkleSlider.Value = Walk_Positions [ 2 ];
      this.RightThighSlider.Value = Walk_Positions [ 3 ];
      this.RightLegSlider.Value = Walk_Positions [ 4 ];
      this.RightAnkleSlider.Value = Walk_Positions [ 5 ];
      this.LeftArmSlider.Value = Walk_Positions [ 6 ];
      this.RightArmSlider.Value = Walk_Positions [ 7 ];
      this.LeftBottomSlider.Value = Walk_Positions [ 8 ];
      this.LeftFootSlider.Value = Walk_Positions [ 9 ];
      this.RightBottomSlider.Value = Walk_Positions [ 10 ];
      this.RightFootSlider.Value = Walk_Positions [ 11 ];
      this.BackArmLeftSlider.Value = Walk_Positions [ 12 ];
      this.LeftHandSlider.Value = Walk_Positions [ 13 ];
      this.BackArmRightSlider.Value = Walk_Positions [ 14 ];
      this.RightHandSlider.Value = Walk_Positions [ 15 ];
      this.HeadSlider.Value = Walk_Positions [ 16 ];
      this.Extra_Adaptor_Slider17.Value = Walk_Positions [ 17 ];
      this.Extra_Adaptor_Slider18.Value = Walk_Positions [ 18 ];
      this.Extra_Adaptor_Slider19.Value = Walk_Positions [ 19 ];
      this.Extra_Adaptor_Slider20.Value = Walk_Positions [ 20 ];
      this.Extra_Adaptor_Slider21.Value = Walk_Positions [ 21 ];
      this.Extra_Adaptor_Slider22.Value = Walk_Positions [ 22 ];
      this.Extra_Adaptor_Slider23.Value = Walk_Positions [ 23 ];

      this.Save_All_Brushes ( );
      Is_Initializing = true;

      // These fixed angles pose the thighs, legs and ankles without using any slider, because
      // Is_Need_Change_Model is false and the slider passes rotated nothing.
      this.RotateArmLeft ( -20 );
      this.RotateArmRight ( 20 );
      this.RotateThighLeft ( 20 );
      this.RotateThighRight ( 20 );
      this.RotateLegLeft ( -40 );
      this.RotateLegRight ( -40 );
      this.RotateAnkelLeft ( 20 );
      this.RotateAnkelRight ( 20 );
      this.FreeModeWorker.RunWorkerAsync ( );
      this.PositionWorker = new BackgroundWorker ( );
      this.PositionWorker.WorkerReportsProgress = true;
      this.PositionWorker.DoWork += new DoWorkEventHandler ( this.PositionWorker_DoWork );
      this.PositionWorker.ProgressChanged += new ProgressChangedEventHandler ( this.PositionWorker_ProgressChanged );
      this.PositionWorker.RunWorkerAsync ( );
      this.MovingModel = "";
      // Is_Walk is set after both workers have started.
      this.Is_Walk = true;
    }
    #endregion

    #region 后台通讯

    /// <summary>
    /// 通讯出错时关闭窗口
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PositionWorker_ProgressChanged ( object sender , ProgressChangedEventArgs e ) {
      // PositionWorker reports only progress 0, so any report means a write failed. Clearing
      // iStream makes both loops skip device I/O from their next iteration. IsError is set before
      // Close, which raises Closing and runs PositionEditWindow_Closing.
      if ( iStream != null ) {
        iStream = null;
      }
      this.IsError = true;
      this.Close ( );
    }

    /// <summary>
    /// 定时把滑竿的位置发送给机器人
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PositionWorker_DoWork ( object sender , DoWorkEventArgs e ) {
      // At most one packet goes out per 500 ms cycle, carrying whatever the buffer holds at that
      // moment. For example, ten slider changes within 300 ms produce a single packet with the
      // last value.
      while ( Is_Conntinue ) {
        Thread.Sleep ( 500 );
        if ( !Is_To_Write || iStream == null || !Is_Connected ) {
          continue;
        }
        // The flag is cleared before the write, so a slider change made during the write raises it
        // again and goes out on the next cycle.
        Is_To_Write = false;
        byte [ ] packet = UsbDataTransfer.DataToUSB ( Adaptor_Positions );
        try {
          iStream.Write ( packet );
        } catch ( Exception ) {
          // After a failure the loop keeps running; once the UI thread has cleared iStream, every
          // later cycle hits the null check and sends nothing.
          this.PositionWorker.ReportProgress ( 0 );
        }
        // When byte 26 holds 50, it goes out in one packet and is then reset to 0 for all later
        // packets.
        if ( Adaptor_Positions [ 0x1a ] == 50 ) {
          Adaptor_Positions [ 0x1a ] = 0;
        }
      }
    }

    /// <summary>
    /// 进入或退出手动模式
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void FreeButton_Click ( object sender , RoutedEventArgs e ) {
      // The first click enters manual mode and disables Agree and Cancel until progress 4
      // re-enables them. The second click requests the current posture and disables FreeButton
      // until the exit exchange completes.
      if ( !Is_Free_Mode ) {
        Is_Free_Mode = true;
        this.AgreeButton.IsEnabled = false;
        this.CancelButton.IsEnabled = false;
        this.FreeCmd = 1;
        this.FreeButton.Content = "退出模式";
      } else {
        this.FreeCmd = 2;
        this.FreeButton.IsEnabled = false;
        this.FreeButton.Content = "手动模式";
      }
    }

    /// <summary>
    /// 手动模式下更新滑竿或恢复按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void FreeModeWorker_ProgressChanged ( object sender , ProgressChangedEventArgs e ) {
      // Progress 1 means outputData holds a fresh 24-byte posture. Setting the sliders runs their
      // handlers, which rewrite Adaptor_Positions and raise Is_To_Write, so PositionWorker sends
      // the read-back posture to the device. FreeCmd = 3 is set afterwards to queue the exit
      // command.
      if ( e.ProgressPercentage == 1 ) {
        this.LeftThighSlider.Value = outputData [ 0 ];
        this.LeftLegSlider.Value = outputData [ 1 ];
        this.LeftAnkleSlider.Value = outputData [ 2 ];
        this.RightThighSlider.Value = outputData [ 3 ];
        this.RightLegSlider.Value = outputData [ 4 ];
        this.RightAnkleSlider.Value = outputData [ 5 ];
        this.LeftArmSlider.Value = outputData [ 6 ];
        this.RightArmSlider.Value = outputData [ 7 ];
        this.LeftBottomSlider.Value = outputData [ 8 ];
        this.LeftFootSlider.Value = outputData [ 9 ];
        this.RightBottomSlider.Value = outputData [ 10 ];
        this.RightFootSlider.Value = outputData [ 11 ];
        this.BackArmLeftSlider.Value = outputData [ 12 ];
        this.LeftHandSlider.Value = outputData [ 13 ];
        this.BackArmRightSlider.Value = outputData [ 14 ];
        this.RightHandSlider.Value = outputData [ 15 ];
        this.HeadSlider.Value = outputData [ 16 ];
        this.Extra_Adaptor_Slider17.Value = outputData [ 17 ];
        this.Extra_Adaptor_Slider18.Value = outputData [ 18 ];
        this.Extra_Adaptor_Slider19.Value = outputData [ 19 ];
        this.Extra_Adaptor_Slider20.Value = outputData [ 20 ];
        this.Extra_Adaptor_Slider21.Value = outputData [ 21 ];
        this.Extra_Adaptor_Slider22.Value = outputData [ 22 ];
        this.Extra_Adaptor_Slider23.Value = outputData [ 23 ];
        this.FreeCmd = 3;
      } else if ( e.ProgressPercentage == 4 ) {
        this.AgreeButton.IsEnabled = true;
        this.CancelButton.IsEnabled = true;
        this.FreeCmd = -1;
        Is_Free_Mode = false;
        this.FreeButton.IsEnabled = true;
      }
    }

    /// <summary>
    /// 手动模式的通讯
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void FreeModeWorker_DoWork ( object sender , DoWorkEventArgs e ) {
      // One 2-byte command buffer is reused for every request; it holds two command bytes that
      // DataToUSB wraps.
      byte [ ] command = new byte [ 2 ];
      byte [ ] packet;
      while ( Is_Conntinue ) {
        Thread.Sleep ( 100 );
        // FreeCmd is acted on only while Is_Free_Mode is true, so a command queued after manual
        // mode has ended waits, unsent, until the mode is entered again.
        if ( iStream == null || !Is_Free_Mode ) {
          continue;
        }
        try {
        switch ( this.FreeCmd ) {
          case 1:
            //进入手动模式
            command [ 0 ] = 2;
            command [ 1 ] = 8;
            packet = UsbDataTransfer.DataToUSB ( command );
            iStream.Write ( packet );
            // After the enter command is sent, the worker idles until the next click sets FreeCmd
            // to 2.
            this.FreeCmd = -1;
            break;
          case 2:
            //读取当前姿态
            command [ 0 ] = 2;
            command [ 1 ] = 10;
            packet = UsbDataTransfer.DataToUSB ( command );
            iStream.Write ( packet );
            // From the next iteration on, the worker reads until a valid reply arrives.
            this.FreeCmd = 4;
            break;
          case 3:
            //退出手动模式
            command [ 0 ] = 2;
            command [ 1 ] = 9;
            packet = UsbDataTransfer.DataToUSB ( command );
            iStream.Write ( packet );
            this.FreeCmd = -1;
            // Is_Free_Mode is cleared on the worker thread, so the loop idles from its next
            // iteration. Progress 4 then restores the buttons on the UI thread.
            Is_Free_Mode = false;
            this.FreeModeWorker.ReportProgress ( 4 );
            break;
          case 4:
            // Each read attempt waits about 150 ms in total (100 + 50). A read exception leaves
            // the switch with FreeCmd still 4, so the read is tried again.
            Thread.Sleep ( 50 );
            byte [ ] buffer = new byte [ 64 ];
            try {
              iStream.Read ( buffer , 0 , 64 );
            } catch ( Exception ) {
              break;
            }
            byte [ ] data = UsbDataTransfer.USBToData ( buffer );
            // Only a 26-byte decoded reply is accepted: two leading bytes are dropped and the 24
            // that remain map onto the sliders, so data[2] goes to outputData[0] and
            // LeftThighSlider. Any other length leaves FreeCmd at 4 and the read repeats.
            if ( data.Length == 26 ) {
              outputData = new byte [ 24 ];
              data.Skip ( 2 ).ToArray ( ).CopyTo ( outputData , 0 );
              // FreeCmd is reset before the report, so the exit command 3 that the UI thread
              // sets on progress 1 is never overwritten.
              this.FreeCmd = -1;
              this.FreeModeWorker.ReportProgress ( 1 );
            }
            break;
        }
        } catch ( Exception ) {
          // A failed write ends manual mode and gives the buttons back, as progress 4 does.
          this.FreeCmd = -1;
          Is_Free_Mode = false;
          this.FreeModeWorker.ReportProgress ( 4 );
        }
      }
    }
    #endregion

    #region 滑竿旋转事件

    #region 下盘左脚旋转

    /// <summary>
    /// 下盘左脚左右旋转
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void LeftThighRoatated ( object sender , RoutedPropertyChangedEventArgs<double> e ) {

      // The rotation is proof minus slider. With the default Proof_Positions[0] = 125, a slider
      // value of 140 gives RotateBottomLeft(-15).
      if ( this.Is_Need_Change_Model )
      {
        this.RotateBottomLeft ( Proof_Positions [ 0 ] - LeftThighSlider.Value );
      }

      // The int cast drops the fraction, for example 140.6 becomes 140. That one value is used for
      // both the label and the sent byte, so the two always agree.
      int value = (int) LeftThighSlider.Value;
      // Select_Organ runs only once the constructor has set Is_Initializing, so construction does
      // not highlight parts.
      if (this.Is_Initializing) {
        this.Select_Organ("Bottom_Left");
      }
      // Slider 0 maps to byte 2 (value index + 2). The value is picked up by PositionWorker within
      // about 500 ms.
      Adaptor_Positions [ 2 ] = (byte) value;
      Is_To_Write = true;
      // The label field may still be null if the event fires early, for example while
      // InitializeComponent is still setting slider values.
      if ( this.Num_Label_LeftThigh != null ) {
        this.Num_Label_LeftThigh.Text = value.ToString ( );
      }
      // Records that a model part is moving and which one, by the part name the handler chose.
      this.Is_Move_Model = true;
      this.MovingModel = "BottomLeft";
    }

    /// <summary>
    /// 下盘左脚前后旋转
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void LeftLegRoatated ( object sender , RoutedPropertyChangedEventArgs<double> e ) {
      if ( this.Is_Need_Change_Model )
      {
        // The rotation is proof minus slider, as for the left thigh.
        this.RotateThighLeft ( Proof_Positions [ 1 ] - LeftLegSlider.Value );
      }

      int value = (int) LeftLegSlider.Value;
      if (this.Is_Initializing) {
        this.Select_Organ("Thigh_Left");
      }
      // Slider 1 maps to byte 3.
      Adaptor_Positions [ 3 ] = (byte) value;
      Is_To_Write = true;
      if ( this.Num_Label_LeftLeg != null ) {
        this.Num_Label_LeftLeg.Text = value.ToString ( );
      }
      this.Is_Move_Model = true;
      this.MovingModel = "ThighLeft";
    }

    /// <summary>
    /// 下盘左脚滚动腿
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void LeftAnkleRoatated ( object sender , RoutedPropertyChangedEventArgs<double> e ) {

      if ( this.Is_Need_Change_Model ) {
        // The leg turns by slider minus proof, the opposite sign to the knee input d = proof minus
        // slider below.
        this.RotateLegLeft ( LeftAnkleSlider.Value - Proof_Positions [ 2 ] );


        // Knee angle from d: 1.5·d for d in 0–60, 0 below that, and 90 above, so the curve is
        // continuous at both ends. With the default Proof_Positions[2] = 215: a slider at 185
        // gives d = 30 and a knee of 45; at 140, d = 75 and the knee is 90; at 230, d = -15 and
        // the knee is 0.
        if ( Proof_Positions [ 2 ] - LeftAnkleSlider.Value >= 0 && Proof_Positions [ 2 ] - LeftAnkleSlider.Value <= 60 ) {
          this.RotateKneeLeft ( ( Proof_Positions [ 2 ] - LeftAnkleSlider.Value ) * 1.5 );
        } else if ( Proof_Positions [ 2 ] - LeftAnkleSlider.Value < 0 ) {
          this.RotateKneeLeft ( 0 );
        } else if ( Proof_Positions [ 2 ] - LeftAnkleSlider.Value > 60 ) {
          this.RotateKneeLeft ( 90 );
        }

      }


      int value = (int) LeftAnkleSlider.Value;
      if (this.Is_Initializing) {
        this.Select_Organ("Leg_Left");
      }
      // Slider 2 maps to byte 4.
      Adaptor_Positions [ 4 ] = (byte) value;
      Is_To_Write = true;
      if ( this.Num_Label_LeftAnkel != null ) {
        this.Num_Label_LeftAnkel.Text = value.ToString ( );
      }
      this.Is_Move_Model = true;
      this.MovingModel = "LegLeft";
    }
    #endregion

    #region 下盘右脚旋转
    /// <summary>
    /// 下盘右脚滚动腿
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void RightThighRoatated ( object sender , RoutedPropertyChangedEventArgs<double> e ) {
      if ( this.Is_Need_Change_Model ) {
        // The rotation is slider minus proof. With the default Proof_Positions[3] = 145, a slider
        // value of 160 gives RotateAnkelLeft(15).
        this.RotateAnkelLeft ( RightThighSlider.Value - Proof_Positions [ 3 ] );
      }
      int value = (int) RightThighSlider.Value;
      if (this.Is_Initializing) {
        this.Select_Organ("Ankel_Left");
      }
      // Slider 3 maps to byte 5.
      Adaptor_Positions [ 5 ] = (byte) value;
      Is_To_Write = true;
      if ( this.Num_Label_RightThigh != null ) {
        this.Num_Label_RightThigh.Text = value.ToString ( );
      }
      this.Is_Move_Model = true;
      this.MovingModel = "AnkelLeft";
    }

    /// <summary>
    /// 下盘右脚前后旋转
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void RightLegRoatated ( object sender , RoutedPropertyChangedEventArgs<double> e ) {
      if ( this.Is_Need_Change_Model ) {
        // The rotation is slider minus proof, with the default base Proof_Positions[4] = 125.
        this.RotateFootLeft ( RightLegSlider.Value - Proof_Positions [ 4 ] );
      }
      int value = (int) RightLegSlider.Value;
      if (this.Is_Initializing) {
        this.Select_Organ("Foot_Left");
      }
      // Slider 4 maps to byte 6.
      Adaptor_Positions [ 6 ] = (byte) value;
      Is_To_Write = true;
      if ( this.Num_Label_RightLeg != null ) {
        this.Num_Label_RightLeg.Text = value.ToString ( );
      }
      this.Is_Move_Model = true;
      this.MovingModel = "FootLeft";
    }

    /// <summary>
    /// 下盘右脚左右旋转
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void RightAnkleRoatated ( object sender , RoutedPropertyChangedEventArgs<double> e ) {
      if ( this.Is_Need_Change_Model ) {
        // The rotation is proof minus slider: with the default Proof_Positions[5] = 125, a slider
        // value of 100 gives RotateBottomRight(25).
        this.RotateBottomRight ( Proof_Positions [ 5 ] - RightAnkleSlider.Value );
      }
      int value = (int) RightAnkleSlider.Value;
      if (this.Is_Initializing) {
        this.Select_Organ("Bottom_Right");
      }
      // Slider 5 maps to byte 7.
      Adaptor_Positions [ 7 ] = (byte) value;
      Is_To_Write = true;
      if ( this.Num_Label_RightAnkel != null ) {
        this.Num_Label_RightAnkel.Text = value.ToString ( );
      }
      this.Is_Move_Model = true;
      this.MovingModel = "BottomRight";
    }
    #endregion
    #endregion
  }
}
