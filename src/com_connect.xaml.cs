/*
 * A serial connection dialog that lists the machine's ports, opens the chosen one at 9600 baud 8N1
 * and runs a two-stage exchange on background workers. In stage one, "S" is sent repeatedly while
 * a reader waits for a 254 byte, then stores it plus the next 48 bytes in Data. In stage two, a
 * two-byte reply is sent and the bytes from a 252 up to a 253 are recorded in PosData. The
 * completion handler parses both buffers into ProofPositions and CurrentPositions, and the
 * Complete button hands the open port out through Com_Port. Static flags coordinate the workers,
 * the cancel path and the UI.
 */
using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using System.Threading;

using System.IO;




namespace WPFPriviRel
{
    public partial class Com_Connect : Window
    {

        public string Serial_Name;                           //串口名字
        /// <summary>
        /// Static, so the port, buffers and flags below are shared by every instance of this window
        /// and keep their values across instances.
        /// </summary>
        static SerialPort _serialPort=null;                  //串口实例
        /// <summary>
        /// Captured inside workers 1 and 2 so that Cancel_Connect_Click can abort the threads they
        /// run on.
        /// </summary>
        static Thread Current_Thread, Current_Thread2;       //主创建的两个线程，用于超时主动关闭
        static int message = 0;                              //串口通讯byte接收缓存
        /// <summary>
        /// Loop guard shared by the readers and the "S" sender. It is set true before a stage
        /// starts and false when a stage ends, times out or fails, which also stops the sender.
        /// </summary>
        static bool _continue = false;
        static bool Is_Connected = false;                    //是否正在连接标志，串口是否已经成功启动标志
        static bool Is_Completed = false;                    //是否成功的已经建立数据通讯
        static bool Is_Connect_Canceled = false;             //连接取消标志
        /// <summary>
        /// Starts true, so any close other than Complete after stage two has seen a 252 byte
        /// reports a cancel.
        /// </summary>
        public bool Is_Cannceled = true;                     //是否取消标志，用于返回数据
        

        /// <summary>
        /// Stage-one buffer; only indices 0 to 48 are written. PosData is the stage-two buffer.
        /// </summary>
        static double[] Data = new double[100];
        static double[] PosData = new double[100];
        
        //以下为后台线程组建，也用数据通讯的初始化和局部互斥变量
        private BackgroundWorker backgroundWorker1 = new BackgroundWorker();
        private BackgroundWorker backgroundWorker2 = new BackgroundWorker();
        private BackgroundWorker backgroundWorker3 = new BackgroundWorker();
        private BackgroundWorker backgroundWorker4 = new BackgroundWorker();
        public SerialPort Com_Port;
        /// <summary>
        /// Filled from Data after stage two: 48 values here, and 24 in CurrentPositions, which
        /// falls back to the first 24 of these.
        /// </summary>
        public double[] ProofPositions = new double[48];
        public double[] CurrentPositions = new double[24];
        public Com_Connect()
        {
            InitializeComponent();
            Serial_Name = "";
            Is_Cannceled = true;
            //初始化控件状态
            Com_List.SelectionMode = SelectionMode.Single;
            // Only the ports present when the window is built are listed.
            string[] portnames = SerialPort.GetPortNames();
            
            //扫描串口并添加到列表中
            foreach (string port in portnames)
            {
                ListBoxItem item = new ListBoxItem();
                item.Content = port;
                Com_List.Items.Add(item);
            }
            //初始化线程
            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker2.DoWork += new DoWorkEventHandler(backgroundWorker2_DoWork);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
            backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
            backgroundWorker3.DoWork += new DoWorkEventHandler(backgroundWorker3_DoWork);
            backgroundWorker4.DoWork += new DoWorkEventHandler(backgroundWorker4_DoWork);
            backgroundWorker4.RunWorkerCompleted+=new RunWorkerCompletedEventHandler(backgroundWorker4_RunWorkerCompleted);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Is_Cannceled = true;
            this.Close();
        }

        private void Connect_Click(object sender, RoutedEventArgs e)
        {
            // With no port selected, the click does nothing.
            if (Com_List.SelectedItem != null)
            {
                // A port left from an earlier attempt is closed first, so the new SerialPort can
                // open the same name.
                if (_serialPort != null)
                {
                    if (_serialPort.IsOpen)
                        _serialPort.DiscardInBuffer();
                    _serialPort.Close();
                }
                ListBoxItem item = Com_List.SelectedItem as ListBoxItem;
                Serial_Name = item.Content as string;

                Connect_Label.Text = "Connecting...";
                Connect_Grid.Visibility = Visibility.Hidden;
                Connect_Progress_Grid.Visibility = Visibility.Visible;

                //设置默认串口参数
                _serialPort = new SerialPort();
                _serialPort.PortName = Serial_Name;
                _serialPort.BaudRate = 9600;
                _serialPort.Parity = Parity.None;
                _serialPort.DataBits = 8;
                _serialPort.StopBits = StopBits.One;
                _serialPort.Handshake = Handshake.None;
                _serialPort.DataReceived += new SerialDataReceivedEventHandler(_serialPort_DataReceived);
                // A single byte read may block up to 24 s; a timeout ends the reader loops through
                // their TimeoutException handlers.
                _serialPort.ReadTimeout = 24000;
                _serialPort.WriteTimeout = 12000;
                try
                {
                    _serialPort.Open();
                }
                catch (Exception ex) when (ex is UnauthorizedAccessException || ex is IOException || ex is InvalidOperationException || ex is ArgumentException)
                {
                    // Opening failed (port busy, missing or invalid), so the selection view
                    // returns and neither worker starts.
                    Connect_Label.Text = "请从端口列表中选择一个链接";
                    Connect_Progress_Grid.Visibility = Visibility.Hidden;
                    Connect_Grid.Visibility = Visibility.Visible;
                    return;
                }
                // Stale input is dropped, so the reader only sees bytes that arrive after the port
                // opened.
                _serialPort.DiscardInBuffer();
                _continue = true;

                //在_serialPort.Open()后开始进度条计时
                backgroundWorker2.RunWorkerAsync();
                backgroundWorker1.RunWorkerAsync();                

            }
        }

        void _serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {

        }

        private void backgroundWorker3_DoWork(object sender, DoWorkEventArgs e)
        { 
        //发送确认信息
            byte[] Send = { 253, 15 };
            // The two bytes go out as separate one-byte writes, 50 ms apart.
            _serialPort.Write(Send, 0, 1);
            Thread.Sleep(50);
            _serialPort.Write(Send, 1, 1);
        }

        private void backgroundWorker4_DoWork(object sender, DoWorkEventArgs e)
        {
            // Is_Connected is reset so it reflects only a 252 byte seen in this stage;
            // Complete_Button_Click later relies on it.
            _continue = true;
            int i4 = 0;
            Is_Connected = false;

            while (_continue)
            { 
                try
                {
                    message = _serialPort.ReadByte();
                    // Recording starts at the first 252 and includes it. Every later byte except
                    // 253 is stored in order.
                    if (message == 252) Is_Connected = true;
                    if (Is_Connected && message != 253)
                    {
                        PosData[i4] = message;
                        i4++;
                    }
                    // A 253 ends the stage and is written twice, at i4 and i4 + 1. Example: bytes
                    // 252, 10, 20, 253 give PosData 252, 10, 20, 253, 253.
                    if (message == 253)
                    {
                        PosData[i4] = 253;
                        i4++;
                        PosData[i4] = 253;
                        _continue = false;
                        Is_Completed = true;
                        _serialPort.DiscardInBuffer();
                    }
                }
                catch (TimeoutException )
                { _continue = false; Is_Completed = false; }
                catch (System.IO.IOException )
                { _continue = false; Is_Completed = false; }
                catch (InvalidOperationException )
                { _continue = false; Is_Completed = false; }
                // Each byte read is followed by a 100 ms pause, so a 30-byte frame takes at least
                // 3 s.
                Thread.Sleep(100);
            }
        }

        private void backgroundWorker4_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Data[0] is the 254 marker, followed by the 48 bytes from the first pass; everything
            // after the marker is copied into ProofPositions, at most 48 values.
            if (Is_Completed)
            {
                int count = 0;
                bool TempStart = false;
                bool TempEnd = false;
                for (int i = 0; i < Data.Length; i++)
                {
                    if (!TempEnd)
                    {
                        if (TempStart)
                        {
                            // When count reaches 48, TempEnd is set on the next index, and the
                            // rest of the loop does nothing.
                            if (count == 48)
                            {
                                TempEnd = true;
                            }
                            if (count < 48)
                            {
                                ProofPositions[count] = Data[i];
                                count++;
                            }
                        }
                        else if (Data[i] == 254)
                        { TempStart = true; }
                    }
                }
                bool CurDataStart = false;
                int count2 = 0;
                bool CurDataEnd = false;
                // Scans PosData for the stage-two frame by skipping one or two leading 252 bytes,
                // then copying until the first 253. Example: 252, 252, 7, 9, 253 starts copying at
                // index 2 and gives count2 = 2.
                for (int i = 0; i < PosData.Length; i++)
                {
                    // Only indices 0 to 74 are examined.
                    if (i > PosData.Length - 26)
                    { break; }
                    if (!CurDataStart)
                    {
                        if (PosData[i] == 252)
                        {
                            if (PosData[i + 1] == 252)
                            { i = i + 2; }
                            else
                            {
                                i = i + 1;
                            }
                            CurDataStart = true;
                        }
                    }
                    // This check runs in the same iteration as the skip, so the byte just past the
                    // 252 marker or markers is the first one copied.
                    if (CurDataStart && !CurDataEnd)
                    {
                        if (PosData[i] != 253 && PosData[i] != 253)
                        {
                            // count2 keeps counting past 24 even though only the first 24 values
                            // are stored, so an over-long frame also fails the check below.
                            if (count2 < CurrentPositions.Length)
                                CurrentPositions[count2] = PosData[i];
                            count2++;
                        }
                        else
                        {
                            CurDataEnd = true;
                        }
                    }
                }
                // Any count other than exactly 24 replaces CurrentPositions with the first 24
                // proof values.
                if (count2!=24)
                {
                    CurrentPositions = ProofPositions.Take(24).ToArray();
                }
                
                Connect_Label.Text = "Connect Successful";
                Connect_Progress_Grid.Visibility = Visibility.Hidden;
                Complete_Grid.Visibility = Visibility.Visible;
            }
            else if (!Is_Completed && !Is_Connect_Canceled)
            {
                Connect_Label.Text = "连接超时，请重新再试";
                Connect_Progress_Grid.Visibility = Visibility.Hidden;
                Connect_Grid.Visibility = Visibility.Visible;
                Connect_ProgressBar.Value = 0;
                Is_Connected = false;
            }
            else if (!Is_Completed && Is_Connect_Canceled)
            {
                Connect_Label.Text = "请从端口列表中选择一个链接";
                Connect_Progress_Grid.Visibility = Visibility.Hidden;
                Connect_Grid.Visibility = Visibility.Visible;
                Connect_ProgressBar.Value = 0;
                Is_Connected = false;
                Data = new double[100];
            }
        }

        //启动串口连接后，持续发送"S",请求接收
        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            Current_Thread2 = Thread.CurrentThread;
       
            // Sends at most 40 times, 50 ms apart, for about 2 s. The loop returns as soon as
            // _continue is false, and a write on a closed port ends it through the
            // InvalidOperationException handler.
            for (int i = 0; i < 40; i++)
            {
                if (_continue)
                {
                    try
                    {
                        _serialPort.Write("S");
                    }
                    catch (System.InvalidOperationException)
                    {
                        _continue = false;
                    }
                }
                else
                {
                    return;
                }
                 Thread.Sleep(50);
            }
            
        }
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (Is_Connected)
                Connect_Label.Text = "已连接，正在接收初始位置";
            // Progress is the number of stored bytes times 4. Example: the marker plus 24 bytes
            // (i1 = 25) reports 100, and the full 49 bytes report 196.
            Connect_ProgressBar.Value = e.ProgressPercentage;
        }
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Stage one has ended. Without completion, the dialog returns to port selection, with
            // the timeout message unless the user cancelled. On completion, the reply sender and
            // the stage-two reader start together.
            if (!Is_Completed && !Is_Connect_Canceled)
            {
                Connect_Label.Text = "连接超时，请重新再试";
                Connect_Progress_Grid.Visibility = Visibility.Hidden;
                Connect_Grid.Visibility = Visibility.Visible;
                Connect_ProgressBar.Value = 0;
                Is_Connected = false;
            }
            else if (!Is_Completed && Is_Connect_Canceled)
            {
                Connect_Label.Text = "请从端口列表中选择一个链接";
                Connect_Progress_Grid.Visibility = Visibility.Hidden;
                Connect_Grid.Visibility = Visibility.Visible;
                Connect_ProgressBar.Value = 0;
                Is_Connected = false;
                Data = new double[100];
            }
            else if (Is_Completed)
            {
                backgroundWorker3.RunWorkerAsync();
                backgroundWorker4.RunWorkerAsync();
            }
        }


        //循环接收24+24行数据，一旦接受后端发出的标志信号
        //即中断，并继续循环发送数据通讯的请求信号
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
           
            BackgroundWorker worker = sender as BackgroundWorker;
            // Set here rather than in the constructor, so the worker recreated by
            // Cancel_Connect_Click still reports progress.
            worker.WorkerReportsProgress = true;
            
            int i1 = 0;
            Is_Connected = false;
            Current_Thread = Thread.CurrentThread;
          
            while (_continue)
            {
                try
                {
                    // Bytes before the 254 start marker are thrown away; the marker itself becomes
                    // Data[0], and the 48 calibration bytes follow it.
                    message = _serialPort.ReadByte();

                    // A 254 byte switches recording on, and it stays on for the rest of the loop.
                    if (message == 254) Is_Connected = true;

                    if (Is_Connected && (i1 < 49))
                    {
                        Data[i1] = message;
                        i1++;
                        worker.ReportProgress(i1 * 4,i1);
                    }
                    // After the marker and 48 bytes the rest of the input is dropped, so the second
                    // pass starts on a fresh frame.
                    if (i1 == 49)
                    {
                        _continue = false;
                        Is_Completed = true;
                        _serialPort.DiscardInBuffer();
                    }
                }
                catch (TimeoutException)
                { _continue = false; Is_Completed = false; }
                catch (System.IO.IOException)
                { _continue = false; Is_Completed = false; }
                catch (InvalidOperationException)
                { _continue = false; Is_Completed = false; }
                // Same 100 ms pause per byte as stage two, so the marker plus 48 bytes take at
                // least 4.9 s.
                Thread.Sleep(100);
            }
        }

        private void Complete_Button_Click(object sender, RoutedEventArgs e)
        {

            // Is_Connected here comes from stage two seeing a 252 byte. Without it, the dialog
            // closes as cancelled and Com_Port stays unset.
            if (Is_Connected)
            {
                // The shorter 2 s read timeout applies to whoever uses Com_Port after the dialog
                // closes.
                _serialPort.ReadTimeout = 2000;
                Com_Port = _serialPort;
                Is_Cannceled = false;
              
            }
            else
                Is_Cannceled = true;

            Close();
        }

        private void Cancel_Connect_Click(object sender, RoutedEventArgs e)
        {
            // This flag makes the completion handlers show the selection message instead of the
            // timeout message.
            Is_Connect_Canceled = true;
            //根据是否在连接 的标志位判断是否需要执行取消连接…
            while (_continue)
            {
                // Waits on the UI thread in 30 ms steps until _continue drops. Once the reader's
                // thread is a background thread, it closes the port and aborts both worker
                // threads.
                if (Current_Thread .IsBackground)
                {
                    _serialPort.Close();
                    Current_Thread.Abort();
                    if (Current_Thread2.IsBackground)
                    {
                        Current_Thread2.Abort();
                        // The aborted workers are replaced by new instances wired to the same
                        // handlers, so Connect_Click can start them again.
                        backgroundWorker2 = new BackgroundWorker();
                        backgroundWorker2.DoWork += new DoWorkEventHandler(backgroundWorker2_DoWork);
                    }
                    backgroundWorker1 = new BackgroundWorker();
                    backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
                    backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
                    backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
                    _continue = false;
                    Connect_Label.Text = "请从端口列表中选择一个链接";
                    Connect_Progress_Grid.Visibility = Visibility.Hidden;
                    Connect_Grid.Visibility = Visibility.Visible;
                    Connect_ProgressBar.Value = 0;
                    Is_Connected = false;
                    Data = new double[100];
                }
                Thread.Sleep(30);
            }
        }


    }
}
